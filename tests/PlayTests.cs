/*
 * Plays levels as a player would, mostly through the look-ahead Player, and checks the outcomes.
 * It covers jumping by key and touch, winning and losing, colour switchers, colour swap, reverse
 * mode, saved progress and where restart leads, pausing, arcade obstacle recycling with its best
 * height, and stars turned into score and shop currency.
 */
using Host;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// The dot's world height.
	/// </summary>
	private static float Height { get { return Dot.transform.position.y; } }

	[Fact]
	public void SpaceAndTouchMakeTheDotJump()
	{
		OpenLevel("1.BtnChallenge");
		float start = Height;
		Wait(1f);
		// Before the first input the dot stays where it is.
		Assert.Equal(start, Height);
		Commands.Key(KeyCode.Space);
		Wait(0.2f);
		Assert.True(Height > start + 0.5f);
		float high = Height;
		// A touch while the dot is in the air lifts it again, just as Space does.
		Commands.Execute("touch", System.Console.Out);
		Wait(0.2f);
		Assert.True(Height > high + 0.5f);
	}

	[Fact]
	public void ChallengeLevelIsWonAtTheFinish()
	{
		OpenLevel("1.BtnChallenge");
		Assert.NotNull(Child("GameContainer", "Finish"));
		PlayToEnd();
		Assert.Equal("Level complete", Text("SceneGameOver/Title"));
	}

	[Fact]
	public void SwitchersGiveTheDotANewColour()
	{
		OpenLevel("1.BtnChallenge");
		MeshRenderer switcher = Child("GameContainer", "swicher/0").GetComponentsInChildren<MeshRenderer>()[0];
		eColor before = Dot._eActualColor;
		// While the switcher is still enabled, each frame records the dot's colour. `before`
		// therefore ends up holding the colour from the frame just before the switch.
		Play(() => { if (!switcher.enabled) return true; before = Dot._eActualColor; return false; });
		Assert.False(switcher.enabled);
		Assert.NotEqual(before, Dot._eActualColor);
	}

	[Fact]
	public void FallingOffTheBottomLoses()
	{
		OpenLevel("1.BtnChallenge");
		// Stops the Player once the container has scrolled below −12. FallToEnd then lets the dot
		// drop without input.
		Play(() => GameObject.Find("GameContainer").transform.position.y < -12f);
		FallToEnd();
		Assert.Equal("Level failed", Text("SceneGameOver/Title"));
	}

	[Fact]
	public void TouchingAPartOfAnotherColourLoses()
	{
		OpenLevel("1.BtnChallenge");
		float highest = 0f;
		// Capped at 600 frames. Height is recorded only while the game is on, so the fall after
		// losing is not counted.
		for (int frame = 0; Current == AppController.eScenes._eSceneGame && frame < 600; frame++)
		{
			// A player tapping without looking.
			if (frame % 12 == 0)
				Engine.PressKey(KeyCode.Space);
			Engine.Step();
			if (Current == AppController.eScenes._eSceneGame)
				highest = Mathf.Max(highest, Height);
		}
		Wait(1.5f);
		Assert.Equal("Level failed", Text("SceneGameOver/Title"));
		// A peak above 5 shows the loss came after the dot had climbed into the obstacles and not
		// from a fall off the start.
		Assert.True(highest > 5f);
	}

	[Fact]
	public void ColourSwapHasNoSwitchersAndTheDotTakesTheAnnouncedColour()
	{
		OpenLevel("2.BtnSwap");
		Assert.Null(Child("GameContainer", "swicher/0"));
		SpriteRenderer side = Find<SpriteRenderer>("SideLeft");
		Wait(3.8f);
		Assert.Equal("activate", Find<Animator>("SideLeft").lastTrigger);
		// The announced colour is read from the side sprite. Any colour other than blue, green or
		// red is taken as yellow.
		eColor announced = side.color == Color.blue ? eColor._eBlue : side.color == Color.green ? eColor._eGreen
			: side.color == Color.red ? eColor._eRed : eColor._eYellow;
		Wait(2.8f);
		Assert.Equal(announced, Dot._eActualColor);
		PlayToEnd();
		Assert.Equal("Level complete", Text("SceneGameOver/Title"));
	}

	[Fact]
	public void ReverseLevelsLieBelowAndAreWonByFalling()
	{
		OpenLevel("3.BtnReverse");
		// In reverse mode the finish lies below the first obstacle. The border is at +10 and the
		// starting line has no collider.
		Assert.True(Child("GameContainer", "Finish").transform.position.y < Child("GameContainer", "Circle/obstacle/0").transform.position.y);
		Assert.Equal(10f, ChangeMode.instance.end_game_border.transform.position.y);
		Assert.False(Child("GameContainer", "startingLine").GetComponent<Collider>().enabled);
		PlayToEnd();
		Assert.Equal("Level complete", Text("SceneGameOver/Title"));
	}

	[Fact]
	public void AWonLevelIsSavedAndRestartGoesOnToTheNextOne()
	{
		OpenLevel("1.BtnChallenge");
		PlayToEnd();
		// Keys use the mode letters "ch" and the level number. A win completes this level, unlocks
		// the next and raises the mode's count to 1.
		Assert.Equal(SelectionData._COMPLETED, PlayerPrefs.GetInt("completed_ch1"));
		Assert.Equal(SelectionData._UNLOCKED, PlayerPrefs.GetInt("unlocked_ch2"));
		Assert.Equal(1, PlayerPrefs.GetInt("levels_ch"));
		// After a win, restart loads the next level, whose first part is a Square.
		Tap("SceneGameOver/BtnRestart");
		// Level 2 is [Square, Circle].
		Assert.NotNull(Child("GameContainer", "Square/obstacle/0"));
		Play(() => GameObject.Find("GameContainer").transform.position.y < -12f);
		FallToEnd();
		// After a loss, restart replays the same level 2.
		Tap("SceneGameOver/BtnRestart");
		Assert.NotNull(Child("GameContainer", "Square/obstacle/0"));
		Tap("BtnPause");
		Tap("BtnLevels");
		Assert.Equal(AppController.eScenes._eSceneSelectLevel, Current);
		Assert.True(Find<ButtonLevel>("1.Stage/1.Level").IsCompleted());
		Assert.Equal(Vector3.one, GameObject.Find("1.Stage/1.Level/Check").transform.localScale);
		Assert.True(Find<ButtonLevel>("1.Stage/2.Level").IsUnlocked());
		Assert.False(Find<ButtonLevel>("1.Stage/3.Level").IsUnlocked());
	}

	[Fact]
	public void TheGameOverBackButtonReturnsToTheLevels()
	{
		OpenLevel("1.BtnChallenge");
		// A Space press before Play starts the dot's fall. The failed run leaves the completed
		// count at 0.
		Commands.Key(KeyCode.Space);
		Play(() => GameObject.Find("GameContainer").transform.position.y < -12f);
		FallToEnd();
		Tap("SceneGameOver/BtnBack");
		Assert.Equal(AppController.eScenes._eSceneSelectLevel, Current);
		Assert.Equal(0, PlayerPrefs.GetInt("levels_ch"));
	}

	[Fact]
	public void PauseHoldsTheDotUntilAMomentAfterResume()
	{
		OpenLevel("1.BtnChallenge");
		DotController dot = Dot;
		Commands.Key(KeyCode.Space);
		Tap("BtnPause");
		Assert.Equal(AppController.eScenes._eSceneGamePause, Current);
		Assert.Equal("Pause", Text("SceneGamePause/Title"));
		float held = dot.transform.position.y;
		Commands.Tap("BtnResume");
		Wait(0.5f);
		Assert.Equal(AppController.eScenes._eSceneGame, Current);
		// For the first 0.5 s after resuming the dot has not moved. Within the next second it is
		// lower.
		Assert.Equal(held, dot.transform.position.y);
		Wait(1f);
		Assert.True(dot.transform.position.y < held);
		// The colour-swap sides stay hidden outside that mode.
		Assert.False(Find<SpriteRenderer>("SideLeft").enabled);
		Key(KeyCode.Escape);
		Assert.Equal(AppController.eScenes._eSceneGamePause, Current);
		Key(KeyCode.Escape);
		Assert.Equal(AppController.eScenes._eSceneGame, Current);
		// The "pause on" command pauses the game as Escape does. After a resume, "focus on" leaves
		// the game on the pause scene.
		Commands.Execute("pause on", System.Console.Out);
		Wait(1.5f);
		Assert.Equal(AppController.eScenes._eSceneGamePause, Current);
		Tap("BtnResume");
		Commands.Execute("focus on", System.Console.Out);
		Wait(1.5f);
		Assert.Equal(AppController.eScenes._eSceneGamePause, Current);
	}

	[Fact]
	public void ArcadeRecyclesObstaclesAndShowsTheBestHeightNextRun()
	{
		Tap("1.BtnPlay");
		ArcadeModeSpawner spawner = App._spawner;
		Assert.Equal(4, spawner._iindex);
		// Arcade starts with six objects at these heights and the spawner index at 4.
		float[] placed = spawner.activeObjects.ConvertAll(o => o.transform.localPosition.y).ToArray();
		System.Array.Sort(placed);
		Assert.Equal(new[] { 8f, 15f, 25f, 32f, 39f, 46f }, placed);
		// Gives up after 60 s. The equality check after it shows the index stopped exactly at 9.
		Play(() => spawner._iindex >= 9, 60f);
		Assert.Equal(9, spawner._iindex);
		Assert.Equal(24, spawner.ObjectPool.Count);
		System.Collections.Generic.HashSet<float> heights = new System.Collections.Generic.HashSet<float>();
		foreach (GameObject o in spawner.activeObjects)
		{
			Assert.Same(spawner.gameContainer.transform, o.transform.parent);
			// HashSet.Add returns false on a repeat, so no two active objects share a height.
			Assert.True(heights.Add(o.transform.localPosition.y));
		}
		// Exactly three of the active objects are obstacles, both before and after a restart.
		Assert.Equal(3, spawner.activeObjects.FindAll(o => o.GetComponent<Obstacle>() != null).Count);
		float best = PlayerPrefs.GetFloat("Arcade_TOP");
		// The best height is already saved during the run, before the game is lost.
		Assert.True(best > 0f);
		FallToEnd();
		Assert.Equal("Game over", Text("SceneGameOver/Title"));
		Tap("SceneGameOver/BtnRestart");
		Assert.Equal(AppController.eScenes._eSceneGame, Current);
		Assert.Equal(3, spawner.activeObjects.FindAll(o => o.GetComponent<Obstacle>() != null).Count);
		Play(() => GameObject.Find("GameContainer").transform.position.y < -12f);
		FallToEnd();
		Tap("SceneGameOver/BtnBack");
		Assert.Equal(AppController.eScenes._eSceneMenu, Current);
		Tap("1.BtnPlay");
		// On the next arcade run the top-score line is placed at the saved best height.
		Assert.Equal(best, Child("GameContainer", "TopScoreLine").transform.localPosition.y);
	}

	[Fact]
	public void StarsTakenMakeTheScoreAndArePaidIntoTheShop()
	{
		OpenLevel("1.BtnChallenge");
		PlayToEnd();
		int score = int.Parse(Text("SceneGameOver/Score")), taken = 0;
		// A small star counts 1, a big one 5.
		foreach (Star star in App._gameScenes._goSceneGame.GetComponentsInChildren<Star>(true))
			if (!star.gameObject.activeSelf)
				taken += star.GetComponentsInChildren<tk2dSprite>(true)[0].spriteName == "star_big" ? 5 : 1;
		// The score equals the sum of the taken stars' values, for example 7 for two small and one
		// big, and is stored as earned stars.
		Assert.True(taken >= 2);
		Assert.Equal(taken, score);
		Assert.Equal(score, SelectionData.LoadEarnedStas());
		Tap("SceneGameOver/BtnBack");
		// Two Escapes lead from level selection through the game modes to the menu.
		Key(KeyCode.Escape);
		Key(KeyCode.Escape);
		Tap("4.BtnShop");
		Assert.Equal(score.ToString(), Text("EarnedStars"));
	}
}
