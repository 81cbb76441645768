using UnityEngine;

[System.Serializable]
public class SceneLevelComponents {
	[Header("Scene GameObj")]
	public GameObject _goBtnBack;
	public GameObject _goTopPanel;
	public GameObject _goLineEffect;
}

/// <summary>
/// Level select screen: stages "1." to "5." of twenty ButtonLevel each. When shown, the current
/// mode's unlocked count comes from the saved unlocks, so AppController refuses the levels above it.
/// </summary>
public class SceneLevel : Scene {

	[Header("Scene Level Globals")]
	public SceneLevelComponents _components;

	public int _iUnlockedLevelsCHALLENGE;
	public int _iUnlockedLevelsSWAP;
	public int _iUnlockedLevelsREVERSE;

	private ButtonNavigation _scrBtnBack;
	private TopPanel _scrTopPanel;
	private ButtonLevel[] _scrBtnLevels;

	// The premium build unlocks nothing more here.
	public void Init(AppController _controller, bool _bPremiumBuild) {
		base.Init(_controller);
		_bReverseAnimation = true;
		initComponents();
		initScripts();
	}

	private void initComponents() {
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonNavigation>();
		_scrTopPanel = _components._goTopPanel.GetComponent<TopPanel>();
		_scrBtnLevels = GetComponentsInChildren<ButtonLevel>();
	}

	private void initScripts() {
		_scrBtnBack.Init();
		_scrTopPanel.Init();
		foreach(ButtonLevel _scrBtnLevel in _scrBtnLevels) {
			_scrBtnLevel.Init();
		}
		_components._goLineEffect.GetComponent<SceneLevelsPackLineEff>().Init();

		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrTopPanel);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(_bReverseAnimation);
	}

	private void loadUnlockedLevels() {
		int _iUnlocked = 0;
		while(SelectionData.LoadLevelUnlocked(_iUnlocked + 1)) {
			_iUnlocked++;
		}

		if(ChangeMode.instance._emode == ChangeMode.mode.challenge)
			_iUnlockedLevelsCHALLENGE = _iUnlocked;
		else if(ChangeMode.instance._emode == ChangeMode.mode.swap)
			_iUnlockedLevelsSWAP = _iUnlocked;
		else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
			_iUnlockedLevelsREVERSE = _iUnlocked;
	}

	public override void Show() {
		// Levels won since the last visit show as completed and unlocked.
		foreach(ButtonLevel _scrBtnLevel in _scrBtnLevels) {
			_scrBtnLevel.ReloadProperty();
		}
		loadUnlockedLevels();

		Activate();
		base.Show();
		ShowAllElements();
	}

	public override void Hide() {
		HideAllElements();
		base.Hide();
	}
}
