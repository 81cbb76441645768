/*
 * Sets up the pause screen in Init. Its three buttons are started and registered for the show and
 * hide animation, the animation delays are derived, and the title gets its localized pause text.
 */
using UnityEngine;

[System.Serializable]
public class SceneGamePauseComponents {
	[Header("Scene GameObj")]
	public GameObject _goBtnResume;
	public GameObject _goBtnRestart;
	public GameObject _goBtnLevels;
	public GameObject _goFntTitle;
}

/// <summary>
/// Pause screen: resume (AppController.buttonBack), restart and back to the levels.
/// </summary>
public class SceneGamePause : Scene {

	[Header("Scene Pause Globals")]
	public SceneGamePauseComponents _components;

	public override void Init(AppController _controller) {
		base.Init(_controller);
		foreach(GameObject _goBtn in new GameObject[] { _components._goBtnResume, _components._goBtnRestart, _components._goBtnLevels }) {
			ButtonNavigation _scrBtn = _goBtn.GetComponent<ButtonNavigation>();
			_scrBtn.Init();
			RegisterAnimationElement(_scrBtn);
		}
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(_bReverseAnimation);

		_appController.SetLocalizedText(_components._goFntTitle.GetComponent<EasyFontTextMesh>(), TextConfig._TEXT_PAUSE);
	}

	/// <summary>
	/// Activate comes first, then the base show, then the buttons animate in; Hide runs in the
	/// reverse order.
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
