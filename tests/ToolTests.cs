/*
 * Tests cover the game's exporters, encrypted preference storage, saved-world loading, the
 * SimpleJSON node tree and level grid layout. Exporter tests go through Export, which captures
 * console output while one engine step runs after setting an export flag. The other tests call the
 * data classes directly. Level tests first press M through Commands.Key.
 */
using System;
using System.IO;
using System.Text.Json;
using Host;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
	// Switches an export on, as the inspector does, and returns what it logged.
	private static string Export(string component, string flag)
	{
		StringWriter log = new StringWriter();
		// The current writer is kept so the finally block can put it back; otherwise later output
		// would keep going into this test's StringWriter.
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try
		{
			Commands.Set("Exporters", component, flag, "true");
			// The exporter's output is expected from this single step; everything it prints is
			// captured by the redirect.
			Engine.Step();
		}
		finally
		{
			Console.SetOut(console);
		}
		return log.ToString();
	}

	[Fact]
	public void ExportLevelsLogsTheModesLevelsAsOneArrayEveryTime()
	{
		Commands.Key(KeyCode.M);
		string first = Export("ExportLevels", "_bExport"), second = Export("ExportLevels", "_bExport");
		Assert.Contains("path: 10/levelc200", first);
		// Output before the first "[[" holds the path line, so the array is cut out from there;
		// Trim drops the trailing newline so both runs compare exactly.
		string array = first.Substring(first.IndexOf("[[")).Trim();
		using (JsonDocument levels = JsonDocument.Parse(array))
		{
			Assert.Equal(200, levels.RootElement.GetArrayLength());
			Assert.Equal("[ 0, 1]", levels.RootElement[0].GetRawText());
		}
		// A second export of the same mode must print an identical array.
		Assert.Equal(array, second.Substring(second.IndexOf("[[")).Trim());
	}

	[Fact]
	public void JavaExporterLogsTheTextsAndTheJ2meLevels()
	{
		string texts = Export("JavaExporter", "_bExportTexts");
		// Splitting on the tag gives one more piece than there are tags, so 24 pieces mean 23
		// string entries.
		Assert.Equal(23, texts.Split("<string id").Length - 1);
		Assert.Contains("<en>Restart</en>", texts);
		Assert.Contains("<de>Spielmodi</de>", texts);
		Assert.DoesNotContain("<sk>", texts);
		// Trim removes the final newline before splitting, so no empty last row is counted; rows 0
		// to 13 end with commas and row 14 closes the array.
		string[] rows = Export("JavaExporter", "_bExportLevels").Trim().Split('\n');
		Assert.Equal(15, rows.Length);
		Assert.Equal("[ 0, 1],", rows[0]);
		Assert.EndsWith("]", rows[14]);
	}

	[Fact]
	public void EncryptedTextsComeBackWholeFromThePreferences()
	{
		string plain = "Level 7: tiles 0,1,2,3,4,5,6,7,8,9 - score 1234 - stars 56 - character 3 - modes ch/swap/reverse!!!!";
		Assert.Equal(100, plain.Length);
		string cipher = SelectionData.Encrypt(plain, "dot-secret", "0123456789abcdef", 32, 0);
		Assert.NotEqual(plain, cipher);
		SelectionData.SaveLevel(SelectionData._LEVEL_CLASSIC + 7, cipher);
		SelectionData.SaveWarrior("warrior_3", 4);
		// Start runs between saving and loading, so both values must survive it.
		Start();
		Assert.Equal(plain, SelectionData.Decrypt(SelectionData.LoadLevel(SelectionData._LEVEL_CLASSIC + 7), "dot-secret", "0123456789abcdef", 32, 0));
		Assert.Equal(4, SelectionData.LoadWarrior("warrior_3"));
	}

	[Fact]
	public void ASavedWorldIsReadBackOnlyWithItsTilesAndScore()
	{
		Assert.True(TmpData.createLoadedWorld("{\"tiles\":[1,2,3],\"score\":5}"));
		Assert.Equal(new[] { 1, 2, 3 }, TmpData._iGameObj);
		Assert.Equal(5, TmpData._iScore);
		// The world loads only when both "tiles" and "score" are present; either one alone gives
		// false.
		Assert.False(TmpData.createLoadedWorld("{\"tiles\":[4]}"));
		Assert.False(TmpData.createLoadedWorld("{\"score\":5}"));
	}

	[Fact]
	public void JsonClassesAndArraysGiveNullForWhatTheyLack()
	{
		JSONNode node = JSONNode.Parse("{\"a\":{\"b\":[true,\"x\\\"y\"]},\"n\":-2}");
		Assert.Equal(2, node.Count);
		Assert.Equal(-2, node["n"].AsInt);
		Assert.Equal("x\"y", node["a"]["b"][1].Value);
		// These use == rather than Assert.Null, so they pass whenever the node's == operator
		// treats the result as null, while indexing the object by number at 93 must give a real
		// null reference.
		Assert.True(node["a"]["b"][5] == null);
		Assert.True(node["a"]["c"] == null);
		Assert.True(node["a"]["b"]["key"] == null);
		Assert.Null(node[7]);
		// Serialising, reparsing and serialising again must give the same text.
		Assert.Equal(node.ToString(), JSONNode.Parse(node.ToString()).ToString());
		// Remove returns the node it took out.
		Assert.Equal("-2", node.Remove("n").Value);
		Assert.Equal(1, node.Count);
	}

	[Theory]
	[InlineData("01/levelc11", 3, -1.2f)]
	[InlineData("01/levelc1", 2, -0.6f)]
	public void ALevelLaysOutItsGridAndBuildsItsStaticLayers(string path, int rows, float firstY)
	{
		Commands.Key(KeyCode.M);
		LevelConfig level = App.GetConfigManager().loadLevelWithPath(path, false);
		Assert.Equal(rows, level._iTOTAL_ROWS);
		// Scale is 5 divided by the row count, so 3 rows give about 1.667 on x and y.
		Assert.Equal(new Vector3(5f / rows, 5f / rows, 1f), level.getScaledVector());
		level._v3ScalePortrait = Vector3.one;
		GameObject tiles = new GameObject("Tiles"), shadows = new GameObject("Shadows"), blocks = new GameObject("Blocks");
		tiles.AddComponent<tk2dStaticSpriteBatcher>();
		shadows.AddComponent<tk2dStaticSpriteBatcher>();
		blocks.AddComponent<tk2dStaticSpriteBatcher>();
		tk2dSpriteCollectionData sprites = new GameObject("Sprites").AddComponent<tk2dSpriteCollectionData>();
		level.initLevelWithShadows(tiles, shadows, sprites);
		// Game objects sit at z -2 and static objects at z -1, mirrored in y: with 3 rows the
		// first game object is at -1.2 and the last static object at 1.2.
		Assert.Equal(new Vector3(0f, firstY, -2f), level._v3AllGameObjectPosition[0, 0]);
		Assert.Equal(new Vector3(0f, -firstY, -1f), level._v3AllStaticObjectPosition[0, rows - 1]);
		level.createLevel(true);
		Assert.Equal(new Vector3(0f, 0f, -1f), tiles.transform.position);
		Assert.Equal(Vector3.zero, shadows.transform.position);
		// Each case batches one tile sprite per row.
		Assert.Equal(rows, tiles.GetComponent<tk2dStaticSpriteBatcher>().batchedSprites.Length);
		Assert.Equal(tk2dStaticSpriteBatcher.Flags.None, shadows.GetComponent<tk2dStaticSpriteBatcher>().flags);
		level.createLevelBlocksLayer(blocks, sprites);
		Assert.Equal(rows, blocks.GetComponent<tk2dStaticSpriteBatcher>().batchedSprites.Length);
		Assert.Equal(new Vector3(0f, 0f, -1f), blocks.transform.position);
	}
}
