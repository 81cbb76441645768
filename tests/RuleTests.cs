/*
 * Tests game rules directly, mostly by calling game objects and components without the menus. It
 * covers the text table's languages and sizes, per-mode progress keys, level file paths with a
 * check that all 200 levels of each mode load, where obstacles and switchers are placed in each
 * mode, the shared fade of pulsing sprites, the camera shake, and sliding parts wrapping at their
 * bounds.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	/// <summary>
	/// The game scene's Game component, found even while inactive. Inside this class the name Play
	/// means this property and hides the base Play method.
	/// </summary>
	private static Game Play { get { return App._gameScenes._goSceneGame.GetComponentsInChildren<Game>(true)[0]; } }

	/// <summary>
	/// World heights of every transform, active or not, whose name starts with the prefix, in
	/// hierarchy order.
	/// </summary>
	private static float[] Heights(string prefix)
	{
		System.Collections.Generic.List<float> found = new System.Collections.Generic.List<float>();
		foreach (Transform t in App._gameScenes._goSceneGame.GetComponentsInChildren<Transform>(true))
			if (t.name.StartsWith(prefix))
				found.Add(t.position.y);
		return found.ToArray();
	}

	[Fact]
	public void TextsAreLookedUpByLanguageWithTheirSizes()
	{
		TextConfig texts = App.GetConfigTexts();
		Assert.Equal("Pauza", texts.getString(TextConfig._TEXT_PAUSE, TextConfig._LANG_SK));
		// The full string carries the size after a tilde. getTextHeight gives the size alone.
		Assert.Equal("Game modes~52", texts.getFullString(TextConfig._TEXT_GAMEMODES));
		Assert.Equal(24f, texts.getTextHeight(TextConfig._TEXT_RULES));
		// An id past the last text yields "NaN".
		Assert.Equal("NaN", texts.getString(TextConfig._TEXT_TOTAL + 1));
		// No text is kept for this id.
		Assert.Equal("NaN", texts.getString(TextConfig._TEXT_ATCHIEVEMENT_ALL));
		Assert.Equal("NaN", texts.getString(TextConfig._TEXT_ATCHIEVEMENT_ALL, TextConfig._LANG_DE));
		Assert.Equal("NaN", texts.getFullString(TextConfig._TEXT_ATCHIEVEMENT_ALL));
		CultureInfo before = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("nl-NL");
			Start();
			// A Dutch device gets the German text. A Slovak device gets the English one, although
			// a Slovak text exists for the pause label.
			Assert.Equal("Spielmodi", App.GetConfigTexts().getString(TextConfig._TEXT_GAMEMODES));
			CultureInfo.CurrentUICulture = new CultureInfo("sk-SK");
			Start();
			Assert.Equal("Game modes", App.GetConfigTexts().getString(TextConfig._TEXT_GAMEMODES));
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
	}

	[Fact]
	public void EachModeKeepsItsOwnProgressAndMusicIsOnByDefault()
	{
		Assert.True(SelectionData.LoadMusicSettings());
		string[] keys = { "ch", "rev", "swap", "Arcade" };
		ChangeMode.mode[] modes = { ChangeMode.mode.challenge, ChangeMode.mode.reverse, ChangeMode.mode.swap, ChangeMode.mode.arcade };
		for (int i = 0; i < modes.Length; i++)
		{
			ChangeMode.instance._emode = modes[i];
			// Levels 5 to 8 are used, one per mode, so each check starts from a level no other
			// mode touched.
			Assert.False(SelectionData.LoadLevelUnlocked(5 + i));
			SelectionData.SaveLevelUnlocked(5 + i);
			// Progress is stored under "unlocked_" plus the mode's key and the level number. For
			// example, challenge level 5 uses unlocked_ch5.
			Assert.Equal(SelectionData._UNLOCKED, PlayerPrefs.GetInt("unlocked_" + keys[i] + (5 + i)));
			Assert.False(SelectionData.LoadLevelCompleted(5 + i));
			SelectionData.SaveLevelCompleted(5 + i);
			Assert.True(SelectionData.LoadLevelCompleted(5 + i));
			// Saving a level as completed also makes it read as unlocked.
			Assert.True(SelectionData.LoadLevelUnlocked(5 + i));
		}
		ChangeMode.instance._emode = ChangeMode.mode.challenge;
		// Level 6 was unlocked only under reverse, so challenge does not see it.
		Assert.False(SelectionData.LoadLevelUnlocked(6));
	}

	[Fact]
	public void LevelPathsFollowTheModeAndStageAndAllLevelsLoad()
	{
		ButtonLevel button = null;
		foreach (ButtonLevel b in App._gameScenes._goSceneSelectLevel.GetComponentsInChildren<ButtonLevel>(true))
			if (b.name == "5.Level" && b.transform.parent.name == "3.Stage")
				button = b;
		// Stage 3, button 5 stands for level 45.
		Assert.Equal(45, button.GetLevelNum());
		string[] letters = { "c", "s", "r" };
		ChangeMode.mode[] modes = { ChangeMode.mode.challenge, ChangeMode.mode.swap, ChangeMode.mode.reverse };
		for (int m = 0; m < modes.Length; m++)
		{
			ChangeMode.instance._emode = modes[m];
			Assert.Equal("03/level" + letters[m] + "45", button.GetLevelPath());
			// GenerateLevelPath takes a zero-based index, so index 20 names level 21 in folder 02.
			// The letter after "level" follows the mode.
			Assert.Equal("02/level" + letters[m] + "21", App.GenerateLevelPath(20));
			Assert.Equal("10/level" + letters[m] + "200", App.GenerateLevelPath(199));
			for (int level = 0; level < 200; level++)
				Assert.NotNull(App.GetConfigManager().loadLevelWithPath(App.GenerateLevelPath(level), false));
		}
		ChangeMode.instance._emode = ChangeMode.mode.arcade;
		// Arcade has no level files, so both paths are empty.
		Assert.Equal(string.Empty, App.GenerateLevelPath(0));
		Assert.Equal(string.Empty, button.GetLevelPath());
	}

	[Theory]
	[InlineData(ChangeMode.mode.challenge, new[] { 12.75f, 37.6f, 57.35f, 80.65f, 100.4f }, 3)]
	[InlineData(ChangeMode.mode.reverse, new[] { -27.75f, -43.4f, -64.15f, -88.9f, -109.65f }, 3)]
	[InlineData(ChangeMode.mode.swap, new[] { 12.75f, 37.6f, 57.35f, 80.65f, 100.4f }, 0)]
	public void ObstaclesAndSwitchersArePlacedByModeAndKind(ChangeMode.mode mode, float[] heights, int switchers)
	{
		ChangeMode.instance._emode = mode;
		LevelConfig level = App.GetConfigLevel();
		// A line followed by three dotted shapes, so placement can be checked for each kind.
		level._eElements = new[] { eElementEditor._eLine, eElementEditor._eCircleDotDouble, eElementEditor._eSquareDots, eElementEditor._eCircleDotTripple };
		// One frame is stepped after starting so the placed objects have their positions.
		Play.StartGame(level);
		Engine.Step();
		float[] found = new float[5];
		for (int i = 0; i < 4; i++)
			found[i] = Heights(((eElementEditor)level._eElements[i]).ToString().Substring(2) + "/obstacle/" + i)[0];
		found[4] = Heights("Finish")[0];
		for (int i = 0; i < 5; i++)
			Assert.Equal(heights[i], found[i], 3);
		float[] placed = Heights("swicher/");
		Assert.Equal(switchers, placed.Length);
		for (int i = 0; i < switchers; i++)
			Assert.Equal(heights[i] + 7f, placed[i], 3);
	}

	[Fact]
	public void PulsingSpritesEachFadeInAndOutAlike()
	{
		tk2dSprite[] sprites = new tk2dSprite[2];
		for (int i = 0; i < sprites.Length; i++)
		{
			GameObject go = new GameObject("Pulsing" + i);
			sprites[i] = go.AddComponent<tk2dSprite>();
			go.AddComponent<AlphaPulsing>();
		}
		Engine.Run(1.5f);
		// Up from 0.3 to 1 in the first second, then back down.
		Assert.Equal(sprites[0].color.a, sprites[1].color.a);
		Assert.InRange(sprites[0].color.a, 0.6f, 0.7f);
	}

	[Fact]
	public void TheDeathShakeJittersAroundTheCamerasOwnPlace()
	{
		GameObject camera = new GameObject("ShakenCamera");
		camera.transform.position = new Vector3(3f, 5f, -10f);
		ShakeCamera shake = camera.AddComponent<ShakeCamera>();
		// One frame runs before the shake starts, so the camera's resting place is known when
		// shaking begins.
		Engine.Step();
		shake.StartShake();
		Engine.Step();
		// After one shaken frame the camera is offset by at most 0.05 upward on x and y from where
		// it was placed.
		Assert.InRange(camera.transform.position.x, 3f, 3.05f);
		Assert.InRange(camera.transform.position.y, 5f, 5.05f);
	}

	[Theory]
	[InlineData(eBehavior._eMoveRight, 1f)]
	[InlineData(eBehavior._eMoveLeft, -1f)]
	public void SlidingPartsWrapWithinTheirBounds(eBehavior behaviour, float direction)
	{
		GameObject copy = Object.Instantiate(Play._components._goLine, Vector3.zero, Quaternion.identity);
		Obstacle obstacle = copy.GetComponent<Obstacle>();
		// Only the first part's behaviour and speed are set, before Init reads them.
		obstacle._components._eBrhavior[0] = behaviour;
		obstacle._components._eBevSpeed[0] = eBevSpeed._eHigh;
		obstacle.Init(Play);
		Transform part = obstacle._components._goObstacles[0].transform;
		int wraps = 0;
		for (int frame = 0; frame < 120; frame++)
		{
			float x = part.position.x;
			Engine.Step();
			// The part must never leave −14.5..0.
			Assert.InRange(part.position.x, -14.5f, 0f);
			// A step against the sliding direction is counted as one wrap back to the other bound.
			// At high speed 120 frames give 3 to 5 wraps.
			if ((part.position.x - x) * direction < 0f)
				wraps++;
		}
		Assert.InRange(wraps, 3, 5);
	}
}
