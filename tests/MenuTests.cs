/*
 * Checks the menus through the same taps and keys a player would use. It covers the start-up
 * screen and its music, the choice of camera by screen width, walking back with the back buttons
 * and Escape, a music setting kept across restarts, the instructions, per-mode completion counts,
 * locked levels, language-dependent texts and cycling modes with M. The assembly attribute runs
 * all test classes one at a time. They share the engine's global scene, the static PlayerPrefs and
 * the UI culture.
 */
using System.Globalization;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests : GameTest
{
	[Fact]
	public void StartUpShowsTheMenuWithItsMusic()
	{
		Assert.Equal(AppController.eScenes._eSceneMenu, Current);
		// GameObject.Find ignores inactive objects, so each of these scenes must be inactive or
		// absent at start-up.
		foreach (string hidden in new[] { "SceneGameModes", "SceneLevels", "SceneShop", "SceneInstructions", "4.SceneGame", "SceneGamePause", "SceneGameOver" })
			Assert.Null(GameObject.Find(hidden));
		Assert.Equal("Game modes", Text("5.BtnGameModes/Label"));
		// Matches the size suffix stored with the English text, "Game modes~52".
		Assert.Equal(52f, Find<EasyFontTextMesh>("5.BtnGameModes/Label").Size);
		Assert.Equal(2, App.GetConfigGame()._iMultiplicator);
		Assert.NotNull(GameObject.Find("MainCamera"));
		Assert.Null(GameObject.Find("MainCameraSecond"));
		AudioSource music = App.GetComponent<AudioSource>();
		Assert.Equal("menu", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void WideScreensUseTheSecondCameraAndItsMessageWindow()
	{
		// Set before Start because the camera is chosen at start-up. The base constructor used
		// 1280.
		UnityEngine.Screen.width = 1536;
		Start();
		Assert.Null(GameObject.Find("MainCamera"));
		Assert.Same(GameObject.Find("MainCameraSecond").GetComponent<Camera>(), Find<tk2dUIManager>("UIManager").UICamera);
		// Only the window in use was initialised, which hides it until a message comes.
		Assert.Null(GameObject.Find("WinMessageSecond"));
		Assert.NotNull(GameObject.Find("WinMessage"));
	}

	[Fact]
	public void BackAndEscapeWalkBackToTheMenuAndQuitFromIt()
	{
		Wait(1f);
		// Escape arrives in the same instant as the tap that opens the game modes. After 1.5 s the
		// scene is still the game modes and not the menu.
		Commands.Tap("5.BtnGameModes");
		Commands.Key(KeyCode.Escape);
		Wait(1.5f);
		Assert.Equal(AppController.eScenes._eSceneGameModes, Current);
		Tap("1.BtnChallenge");
		Assert.Equal(AppController.eScenes._eSceneSelectLevel, Current);
		Key(KeyCode.Escape);
		Assert.Equal(AppController.eScenes._eSceneGameModes, Current);
		Tap("SceneGameModes/BtnBack");
		Tap("3.BtnInstructions");
		Key(KeyCode.Escape);
		Tap("4.BtnShop");
		Tap("SceneShop/BtnBack");
		Assert.Equal(AppController.eScenes._eSceneMenu, Current);
		// Escape on inner screens only walks back. A quit is requested only from the menu.
		Assert.False(Engine.quitRequested);
		Key(KeyCode.Escape);
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void MusicSwitchedOffStaysOffAfterARestart()
	{
		Tap("2.BtnSounds");
		Assert.False(App.GetComponent<AudioSource>().isPlaying);
		// The restart reads the setting back from the same preferences file. Icon 1 shows music
		// off and icon 0 shows music on.
		Start();
		Assert.False(App.IsEnableMusic());
		Assert.False(App.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("icons/1", Find<tk2dSprite>("2.BtnSounds/Sprite").spriteName);
		Tap("2.BtnSounds");
		Assert.True(App.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("icons/0", Find<tk2dSprite>("2.BtnSounds/Sprite").spriteName);
	}

	[Fact]
	public void InstructionsShowTheRulesAndControls()
	{
		Tap("3.BtnInstructions");
		Assert.Equal(AppController.eScenes._eSceneInstructions, Current);
		Assert.Equal("Instructions", Text("SceneInstructions/Title"));
		Assert.StartsWith("Pass only through the parts of your own colour", Text("SceneInstructions/Rules"));
		Assert.Equal("Tap the screen to jump", Text("SceneInstructions/Controls"));
	}

	[Fact]
	public void GameModesShowTheCompletedLevelsOfEachMode()
	{
		// Saved before Start so that the restarted menu reads them.
		PlayerPrefs.SetInt("levels_ch", 2);
		PlayerPrefs.SetInt("levels_swap", 1);
		PlayerPrefs.Save();
		Start();
		Tap("5.BtnGameModes");
		Assert.Equal(new[] { "Challenges", "Color swap", "Reverse" },
			new[] { Text("1.BtnChallenge/Label"), Text("2.BtnSwap/Label"), Text("3.BtnReverse/Label") });
		Assert.Equal("Total", Text("TotalLabel"));
		// Each mode shows completed levels out of 100, and the total adds them up: 2 + 1 + 0 = 3
		// out of 300.
		Assert.Equal(new[] { "2/ 100", "1/ 100", "0/ 100", "TOTAL: 3/ 300" },
			new[] { Text("CountChallenge"), Text("CountSwap"), Text("CountReverse"), Text("CountTotal") });
	}

	[Theory]
	[InlineData("1.BtnChallenge")]
	[InlineData("2.BtnSwap")]
	[InlineData("3.BtnReverse")]
	public void LevelOneIsOpenAndLevelTwoLockedInEveryMode(string mode)
	{
		Tap("5.BtnGameModes");
		Tap(mode);
		Assert.True(Find<ButtonLevel>("1.Stage/1.Level").IsUnlocked());
		Assert.False(Find<ButtonLevel>("1.Stage/2.Level").IsUnlocked());
		Assert.NotNull(GameObject.Find("1.Stage/2.Level/Lock"));
		Assert.Equal(Vector3.zero, GameObject.Find("1.Stage/2.Level/Check").transform.localScale);
		// Uses Commands directly and waits only 0.2 s, so the message can be checked without Tap's
		// 1.5 s wait. The scene stays on level selection.
		Commands.Tap("1.Stage/2.Level");
		Wait(0.2f);
		Assert.Equal(AppController.eScenes._eSceneSelectLevel, Current);
		Assert.Equal("Level locked", Text("WinMessage/Text"));
		Tap("1.Stage/1.Level");
		Assert.Equal(AppController.eScenes._eSceneGame, Current);
	}

	[Fact]
	public void TextsFollowTheDeviceLanguage()
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		try
		{
			// The culture must be changed before Start for the texts to follow it. It is restored
			// even on failure so that later tests see the original culture.
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			Start();
			Assert.Equal("Spielmodi", Text("5.BtnGameModes/Label"));
			Tap("5.BtnGameModes");
			Assert.Equal("Herausforderungen", Text("1.BtnChallenge/Label"));
			// The German label has its own size, 36, where the English one has 52.
			Assert.Equal(36f, Find<EasyFontTextMesh>("1.BtnChallenge/Label").Size);
		}
		finally
		{
			CultureInfo.CurrentUICulture = before;
		}
	}

	[Fact]
	public void TheMKeyCyclesTheModesAndMovesTheBorder()
	{
		Transform border = ChangeMode.instance.end_game_border.transform;
		ChangeMode.mode[] expected = { ChangeMode.mode.challenge, ChangeMode.mode.reverse, ChangeMode.mode.swap, ChangeMode.mode.arcade, ChangeMode.mode.challenge };
		foreach (ChangeMode.mode mode in expected)
		{
			Commands.Key(KeyCode.M);
			Assert.Equal(mode, ChangeMode.instance._emode);
			// The end-game border sits at +10 in reverse mode and at −10 in every other mode.
			Assert.Equal(new Vector3(0f, mode == ChangeMode.mode.reverse ? 10f : -10f, 0f), border.position);
		}
	}
}
