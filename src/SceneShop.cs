/*
 * The shop screen scene. Init runs the base setup, then caches its panels and initializes the back
 * button, the top panel, the scroll list and one ButtonCharacter for each configured object. It
 * registers the three animated elements with the inherited element system and sets the localized
 * title. Show refreshes the star count and the character buttons, activates the scene and shows
 * its elements; the bottom panel's animator is triggered in a coroutine at frame end. Hide first
 * triggers the bottom panel's hide, then hides the elements and calls the base hide with a 0.5 s
 * delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SceneShopComponents {
    [Header("Scene GameObj")]
    public GameObject _goBtnBack;
    public GameObject _goTopPanel;
    public GameObject _goScrollContent;
    /// <summary>
    /// Each object in this array must carry a ButtonCharacter, because initScripts reads it with
    /// GetComponent.
    /// </summary>
    public GameObject[] _goBtnCharacters;
    public GameObject _bottomPanel;
    public GameObject _goFntPageTitle;
    public GameObject _goFntEarnedStars;
}

public class SceneShop : Scene {

    [Header("Scene Shop Globals")]
    public SceneShopComponents _components;

    private bool _bUpdateStars;
    private int _iEarnedStars;
    private int _iTmpStars;

    private ButtonNavigation _scrBtnBack;
    private ButtonCharacter[] _sprBtnChars;

    private TopPanel _scrTopPanel;
    private ScrollContent _scrScrollContent;

    private EasyFontTextMesh _fntTitle;
    private EasyFontTextMesh _fntEarnedStars;

    private GameObject _gbottomPanel;
    private Animator _abottomPanelAnimator;

    public override void Init(AppController _controller) {
        // base.Init runs first; setLocalizedTexts later uses the inherited _appController.
        base.Init(_controller);
        initVars();
        initComponents();
        initScripts();
        setLocalizedTexts();
    }

    private void initVars() {
        // _bReverseAnimation is inherited. It is passed to AutoSetHideElementsDelay in
        // initScripts.
        _bReverseAnimation = true;
    }

    private void initComponents() {
        _scrBtnBack = _components._goBtnBack.GetComponent<ButtonNavigation>();
        _scrTopPanel = _components._goTopPanel.GetComponent<TopPanel>();
        _scrScrollContent = _components._goScrollContent.GetComponent<ScrollContent>();
        _fntTitle = _components._goFntPageTitle.GetComponent<EasyFontTextMesh>();
        _fntEarnedStars = _components._goFntEarnedStars.GetComponent<EasyFontTextMesh>();
        _gbottomPanel = _components._bottomPanel;
        _abottomPanelAnimator = _components._bottomPanel.GetComponent<Animator>();
    }

    private void initScripts() {
        _scrBtnBack.Init();
        _scrTopPanel.Init();
        _scrScrollContent.Init();
        
        // The array has one entry for each configured object, and each button's Init runs
        // immediately.
        _sprBtnChars = new ButtonCharacter[_components._goBtnCharacters.Length];
        for(int i = 0; i < _components._goBtnCharacters.Length; i++){
            _sprBtnChars[i] =  _components._goBtnCharacters[i].GetComponent<ButtonCharacter>();
            _sprBtnChars[i].Init();
        }

        // Only these three are registered. The character buttons are not, and they are refreshed
        // through ReloadCharactersButtons instead.
        RegisterAnimationElement(_scrBtnBack);
        RegisterAnimationElement(_scrTopPanel);
        RegisterAnimationElement(_scrScrollContent);

        AutoSetShowElementsDelay();
        AutoSetHideElementsDelay(_bReverseAnimation);
    }

    private void setLocalizedTexts() {
        // A missing title is only logged, and the rest of Init has already run by then.
        if(_fntTitle == null){
            Debug.Log("_fntTitle is null");
            return;
        }
        _appController.SetLocalizedText(_fntTitle, TextConfig._TEXT_SHOP);
    
    }

    public void ReloadCharactersButtons() {
        for(int i = 0; i < _sprBtnChars.Length; i++){
            _sprBtnChars[i].ReloadButton();
        }
    }

    public void ReloadEarnedStars() {
        // The count is read again from storage on each call, so stars saved elsewhere show up the
        // next time the scene is shown.
        _iEarnedStars = SelectionData.LoadEarnedStas();
        _fntEarnedStars.Text = string.Empty + _iEarnedStars;
    }

    /// <summary>
    /// Besides the base delayed show, this refreshes the stars and starts the bottom panel's show
    /// coroutine.
    /// </summary>
    public override void ShowWithDealey(float _fDelay) {
        base.ShowWithDealey(_fDelay);
        
        ReloadEarnedStars();
        StartCoroutine(ShowBottomPanel());
    }

    IEnumerator HideBottomPanel() {
        // The "hide" trigger waits until the end of the current frame, and only after that are the
        // elements hidden.
        yield return new WaitForEndOfFrame();

        _abottomPanelAnimator.SetTrigger("hide");
        HideAfterPause();
        
    }

    IEnumerator ShowBottomPanel() {
        yield return new WaitForEndOfFrame();

        // The character buttons are reloaded again at frame end, after the reload Show already
        // did.
        ReloadCharactersButtons();
        _gbottomPanel.GetComponent<Animator>().SetTrigger("show");
    }

    public override void HideAndDeactivate() {
        base.HideAndDeactivate();
    }

    public override void Show() {
        ReloadEarnedStars();
        StartCoroutine(ShowBottomPanel());
        ReloadCharactersButtons();

        Activate();
        base.Show();
        ShowAllElements();
    }

    public void HideAfterPause() {
        HideAllElements();
        base.HideWithDealey(0.5f);
    }

    /// <summary>
    /// Hide does not call the base Hide directly. The base hide happens only after the coroutine
    /// runs HideAfterPause.
    /// </summary>
    public override void Hide() {
        StartCoroutine(HideBottomPanel());
    }

    public int GetEarnedStars() {
        return _iEarnedStars;
    }

    public void SetEarnedStars(int _iStars) {
        // Saves the count first and then reloads it, so the text shows the stored value.
        _iEarnedStars = _iStars;
        SelectionData.SaveEarnedStars(_iStars);
        ReloadEarnedStars();
    }

    private void updateStars() {
        if(_iEarnedStars > _iTmpStars) {
        }
    }

    public void ShowEnoughtMoney() {
    }

}
