/*
 * Binds the play screen to its Game script, start effect, pause button and score label, all
 * fetched from the serialised references in Init, so Init must run before any other method here.
 * StartGame loads a level file by path through the config manager and plays the start effect.
 * StartArcadeGame starts without a level file or effect. Both clear the run score. The Game
 * receives this scene in Init, and UpdateScore, UpdateBigScore and GameOver are the calls that
 * report a run's progress and end. Every star also goes straight into the saved earned-star total.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SceneGameComponents {
	[Header("Scene GameObj")]
	public GameObject _goGame;
	public GameObject _goStartEffect;
	public GameObject _goBtnPause;
	public GameObject _goFntScore;
}

/// <summary>
/// Play screen: starts, restarts and pauses the Game, counts the run's stars and hands the end of
/// a run to AppController. Arcade runs count as level 0.
/// </summary>
public class SceneGame : Scene {

	[Header("Scene Game Globals")]
	public SceneGameComponents _components;
	public float _fPauseWait = 1.0f;

	private Game _game;
	private StartEffect _scrStartEffect;
	private ButtonNavigation _scrBtnPause;
	private EasyFontTextMesh _fntScore;

	/// <summary>
	/// Set only by StartGame and StartArcadeGame and kept through Restart2, so a restarted run
	/// reports the same level to GameOver.
	/// </summary>
	private int _iLevel;
	private int _iScore;

	public override void Init(AppController _controller) {
		base.Init(_controller);
		initComponents();
		initScripts();
	}

	private void initComponents() {
		_game = _components._goGame.GetComponent<Game>();
		_scrStartEffect = _components._goStartEffect.GetComponent<StartEffect>();
		_scrBtnPause = _components._goBtnPause.GetComponent<ButtonNavigation>();
		_fntScore = _components._goFntScore.GetComponent<EasyFontTextMesh>();
	}

	private void initScripts() {
		_game.Init(this);
		_scrStartEffect.Init();
		_scrBtnPause.Init();

		// Only the pause button joins the show and hide animation; the game, start effect and
		// score label are not registered.
		RegisterAnimationElement(_scrBtnPause);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(_bReverseAnimation);
	}

	public void StartGame(string _sPath, int _iLvl) {
		_iLevel = _iLvl;
		_game.StartGame(_appController.GetConfigManager().loadLevelWithPath(_sPath, false));
		resetScore();
		// Only level runs play the start effect; an arcade run starts at once.
		_scrStartEffect.StartEffet();
	}

	public void StartArcadeGame() {
		_iLevel = 0;
		resetScore();
		_game.StartArcadeGame();
	}

	public void Restart2() {
		resetScore();
		_game.RestartGame();
	}

	public void Free() {
		_game.Free();
	}

	public void FreeGame() {
		_game.Free();
	}

	public void Pause() {
		_game.Pause();
	}

	// After the pause screen closes, the game stays still a moment before it goes on.
	public void PauseForSeconds() {
		// Each call starts its own coroutine, so two calls within _fPauseWait unpause the Game
		// twice.
		StartCoroutine(unPauseAfterWait());
	}

	IEnumerator unPauseAfterWait() {
		yield return new WaitForSeconds(_fPauseWait);
		_game.UnPause();
	}

	public int GetCharacterID() {
		return SelectionData.LoadSelectedCharacter();
	}

	public void SetCharacterID(int _iCharacterID) {
		_game.SetCharacterID(_iCharacterID);
	}

	public bool UseSecondCamera() {
		return _appController.UseSecondCamera();
	}

	public bool IsEnableMusic() {
		return _appController.IsEnableMusic();
	}

	/// <summary>
	/// Sends the level stored at start, which is 0 for an arcade run.
	/// </summary>
	public void GameOver(bool _bWin) {
		_appController.GameOver(_iLevel, _bWin);
	}

	public void UpdateScore() {
		addStars(1);
	}

	public void UpdateBigScore() {
		// A big pickup counts as 5 stars, a normal one as 1.
		addStars(5);
	}

	public int GetScore() {
		return _iScore;
	}

	// Stars taken also join the earned stars that the shop spends.
	private void addStars(int _iStars) {
		// Example: with a score of 3, a big pickup makes _iScore 8 and the label "8", and a saved
		// total of 20 becomes 25.
		_iScore += _iStars;
		_fntScore.Text = string.Empty + _iScore;
		// Reads the saved total on every call and writes it back plus the new stars; the run score
		// itself is not saved here.
		SelectionData.SaveEarnedStars(SelectionData.LoadEarnedStas() + _iStars);
	}

	private void resetScore() {
		_iScore = 0;
		_fntScore.Text = string.Empty + _iScore;
	}

	/// <summary>
	/// Activate comes first, then the base show, then the registered pause button animates in; Hide
	/// runs in the reverse order.
	/// </summary>
	public override void Show() {
		Activate();
		base.Show();
		ShowAllElements();
	}

	public override void Hide() {
		HideAllElements();
		base.Hide();
	}
}
