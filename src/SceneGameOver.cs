/*
 * Fills the game-over screen through ReloadProperty, which takes a finished run's level and win
 * flag and must follow Init, because it writes to labels fetched there. The score shown is read
 * from the SceneGame held by AppController, so it is the last run's score until that scene resets
 * it. In arcade mode the title is always game over, and the saved best score is compared and
 * raised. In the other modes a win saves and unlocks levels, and a loss only sets the title.
 * IsSuccessfullLevel and GetLastPlayedLevel return what the last ReloadProperty stored.
 */
using UnityEngine;

[System.Serializable]
public class SceneGameOverComponents {
	[Header("Scene GameObj")]
	public GameObject _goBtnRestart;
	public GameObject _goBtnBack;
	public GameObject _goFntTitle;
	public GameObject _goFntScore;
	public GameObject _goFntBestScore;
	public GameObject _goFntNewRecord;
}

/// <summary>
/// Game over screen: saves a won level for the current mode and shows the run's result; in arcade
/// also the best score.
/// </summary>
public class SceneGameOver : Scene {

	[Header("Scene Game Over Globals")]
	public SceneGameOverComponents _components;

	/// <summary>
	/// SelectionData keeps the arcade best under this key, stored the same way as a level's score.
	/// </summary>
	private const string _sBestScoreKey = "arcade_best";

	private int _iLastLevel;
	private bool _bSuccessfull;

	private EasyFontTextMesh _fntTitle;
	private EasyFontTextMesh _fntScore;
	private EasyFontTextMesh _fntBestScore;

	public override void Init(AppController _controller) {
		base.Init(_controller);
		initComponents();
		initScripts();
	}

	private void initComponents() {
		_fntTitle = _components._goFntTitle.GetComponent<EasyFontTextMesh>();
		_fntScore = _components._goFntScore.GetComponent<EasyFontTextMesh>();
		_fntBestScore = _components._goFntBestScore.GetComponent<EasyFontTextMesh>();
	}

	private void initScripts() {
		foreach(GameObject _goBtn in new GameObject[] { _components._goBtnRestart, _components._goBtnBack }) {
			ButtonNavigation _scrBtn = _goBtn.GetComponent<ButtonNavigation>();
			_scrBtn.Init();
			RegisterAnimationElement(_scrBtn);
		}
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(_bReverseAnimation);
		// The new-record text is set once here; ReloadProperty only shows or hides the label.
		_appController.SetLocalizedText(_components._goFntNewRecord.GetComponent<EasyFontTextMesh>(), TextConfig._TEXT_NEW_RECORD);
	}

	public void ReloadProperty(int _iLevel, bool _bWin) {
		_iLastLevel = _iLevel;
		_bSuccessfull = _bWin;

		int _iScore = _appController._gameScenes._goSceneGame.GetComponent<SceneGame>().GetScore();
		_fntScore.Text = string.Empty + _iScore;

		bool _bArcade = ChangeMode.instance._emode == ChangeMode.mode.arcade;
		bool _bNewRecord = false;
		if(_bArcade) {
			_appController.SetLocalizedText(_fntTitle, TextConfig._TEXT_GAME_OVER);
			int _iBest = SelectionData.LoadLevelScore(_sBestScoreKey);
			// Strictly greater, so equalling the best is no record. With a best of 12, a score of
			// 15 saves 15 and shows the label; a score of 12 keeps 12 and hides it.
			_bNewRecord = _iScore > _iBest;
			if(_bNewRecord) {
				_iBest = _iScore;
				SelectionData.SaveLevelScore(_sBestScoreKey, _iBest);
			}
			_appController.SetLocalizedText(_fntBestScore, TextConfig._TEXT_BEST_SCORE);
			// The number goes after the localized label text, for example ": 15" for a best of 15.
			_fntBestScore.Text += ": " + _iBest;
		}
		else if(_bWin) {
			_appController.SetLocalizedText(_fntTitle, TextConfig._TEXT_WIN);
			saveWonLevel();
		}
		else {
			_appController.SetLocalizedText(_fntTitle, TextConfig._TEXT_LOSE);
		}

		// _bNewRecord stays false outside arcade, so the record label can show only with the
		// arcade best-score label.
		_components._goFntBestScore.SetActive(_bArcade);
		_components._goFntNewRecord.SetActive(_bNewRecord);
	}

	// The mode's completed count (RefreshLevels) grows only the first time a level is won.
	private void saveWonLevel() {
		if(!SelectionData.LoadLevelCompleted(_iLastLevel)) {
			// Challenge is the key for every mode other than swap and reverse.
			string _sKey = "levels_ch";
			if(ChangeMode.instance._emode == ChangeMode.mode.swap)
				_sKey = "levels_swap";
			else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
				_sKey = "levels_rev";
			// PlayerPrefs.GetInt gives 0 for a missing key, so the first counted win stores 1.
			PlayerPrefs.SetInt(_sKey, PlayerPrefs.GetInt(_sKey) + 1);
		}
		// Saved only after the check above, so winning the same level again finds it completed and
		// leaves the count alone. The next level is unlocked on every win.
		SelectionData.SaveLevelCompleted(_iLastLevel);
		SelectionData.SaveLevelUnlocked(_iLastLevel + 1);
	}

	public bool IsSuccessfullLevel() {
		return _bSuccessfull;
	}

	public int GetLastPlayedLevel() {
		return _iLastLevel;
	}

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
