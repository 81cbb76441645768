/*
 * Sets up the instructions screen once in Init. The back button is started and is the only element
 * of the show and hide animation. The title, rules and controls labels get localized text, and the
 * controls always use the touch text.
 */
using UnityEngine;

[System.Serializable]
public class SceneInstructionComponents {
	[Header("Scene GameObj")]
	public GameObject _goBtnBack;
	public GameObject _goFntTitle;
	public GameObject _goFntRules;
	public GameObject _goFntControls;
}

/// <summary>
/// Instructions screen: the rules and the touch controls, and a back button.
/// </summary>
public class SceneInstruction : Scene {

	[Header("Scene Instruction Globals")]
	public SceneInstructionComponents _components;

	private ButtonNavigation _scrBtnBack;

	public override void Init(AppController _controller) {
		base.Init(_controller);
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonNavigation>();
		_scrBtnBack.Init();

		RegisterAnimationElement(_scrBtnBack);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(_bReverseAnimation);
		// The texts are set only here, so Show does not refresh them.
		setLocalizedTexts();
	}

	private void setLocalizedTexts() {
		_appController.SetLocalizedText(_components._goFntTitle.GetComponent<EasyFontTextMesh>(), TextConfig._TEXT_INSTRUCTIONS);
		_appController.SetLocalizedText(_components._goFntRules.GetComponent<EasyFontTextMesh>(), TextConfig._TEXT_RULES);
		_appController.SetLocalizedText(_components._goFntControls.GetComponent<EasyFontTextMesh>(), TextConfig._TEXT_CONTROLS_TOUCH);
	}

	/// <summary>
	/// Activate comes first, then the base show, then the back button animates in; Hide runs in the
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
