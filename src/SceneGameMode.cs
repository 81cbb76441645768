/*
 * Drives the game-mode selection screen. Init caches the back button, top panel and scroll
 * content, initialises them and the character buttons, and refreshes each mode text. It then
 * registers those three elements for show and hide animation, with the hide order reversed. Each
 * time the screen is enabled or shown, the RefreshLevels component on the scroll content is
 * refreshed, so the level counts match the saved progress.
 */
using UnityEngine;

[System.Serializable]
public class SceneGameModeComponents{

	[Header("Scene GameObj")]
	public GameObject _goBtnBack;
	public GameObject _goTopPanel;
	public GameObject _goScrollContent;

}

public class SceneGameMode : Scene {

	[Header("Scene Shop Globals")]
	public SceneShopComponents _components;

	public GameModesTextScript[] textscripts;

	//button scripts
	private ButtonNavigation _scrBtnBack;
	private ButtonNavigation[] _sprBtnChars;
	private TopPanel _scrTopPanel;
	private ScrollContent _scrScrollContent;

	private EasyFontTextMesh _fntTitle;
	private EasyFontTextMesh _fntEarnedStars;

	// Initialization
	public override void Init(AppController _controller)	{
		// Base Init runs first. The order after it matters because initScripts uses the references
		// that initComponents caches.
		base.Init( _controller );
		
		initVars();
		initComponents();
		initScripts();

		setLocalizedTexts();
	}

	private void initVars()	{
		_bReverseAnimation = true;
	}

	private void initComponents()	{
		_scrBtnBack = _components._goBtnBack.GetComponent<ButtonNavigation>();
		_scrTopPanel = _components._goTopPanel.GetComponent<TopPanel>();
		_scrScrollContent = _components._goScrollContent.GetComponent<ScrollContent>();

		// Collects every GameModesTextScript under this object and replaces any array set in the
		// Inspector.
		textscripts = GetComponentsInChildren<GameModesTextScript>();
	}
	
	private void initScripts()	{
		_scrBtnBack.Init();
		_scrTopPanel.Init();
		_scrScrollContent.Init();

		foreach(GameModesTextScript textscript in textscripts) {
			textscript.Refresh();
		}

		_sprBtnChars = new ButtonNavigation[_components._goBtnCharacters.Length];
		for( int i=0; i<_components._goBtnCharacters.Length; i++ ){
			_sprBtnChars[i] = _components._goBtnCharacters[i].GetComponent<ButtonNavigation>();
			_sprBtnChars[i].Init();
		}

		
		// Only these three are animated. The character buttons are initialised but not registered.
		RegisterAnimationElement(_scrBtnBack);
		RegisterAnimationElement(_scrTopPanel);
		RegisterAnimationElement(_scrScrollContent);
		AutoSetShowElementsDelay();
		AutoSetHideElementsDelay(_bReverseAnimation);
	}

	private void setLocalizedTexts(){
		if(_fntTitle==null) {
			Debug.Log("_fntTitle is null");
			return;
		}

	}

	private void OnEnable() {
		// Skips the refresh while Init has not yet cached the scroll content.
		if(_scrScrollContent!=null && _scrScrollContent.GetComponent<RefreshLevels>() != null) {
			_scrScrollContent.GetComponent<RefreshLevels>().Refresh();
		}
	}

	public void ReloadEarnedStars(){

	}

	public override void ShowWithDealey(float _fDelay){
		if(_scrScrollContent!=null && _scrScrollContent.GetComponent<RefreshLevels>() != null) {
			_scrScrollContent.GetComponent<RefreshLevels>().Refresh();
		}

		base.ShowWithDealey(_fDelay);
	}

	public override void Show(){
		Activate();
		base.Show();
		ShowAllElements();

		//refresh levels
		_scrScrollContent.GetComponent<RefreshLevels>().Refresh();
	}

	
	public override void Hide(){
		HideAllElements();
		base.Hide();
	}
}
