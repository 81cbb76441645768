/*
 * Main menu screen. MenuComponents holds its GameObjects, and SceneMenu caches their
 * ButtonNavigation and logo scripts, initialises them and registers them with the base Scene for
 * show and hide animation. Init must run first. initDone keeps RefreshTexts in Show and OnEnable
 * from running before Init fills the text script array. Showing the menu also sets the global mode
 * to menu.
 */
using UnityEngine;

[System.Serializable]
public class MenuComponents {
    [Header("Scene GameObj")]
    public GameObject _goBtnPlay;
    public GameObject _goBtnSounds;
    public GameObject _goBtnInstruction;
    public GameObject _goBtnShop;
    public GameObject _goLogo;
    public GameObject _goGameModes;
}

public class SceneMenu : Scene {

    [Header("Scene Menu Globals")]
    public MenuComponents _components;
    public GameModesTextScript[] textscripts;

    private ButtonNavigation _scrBtnPlay;
    private ButtonNavigation _scrBtnSounds;
    private ButtonNavigation _scrBtnInstruction;
    private ButtonNavigation _scrBtnShop;
    private ButtonNavigation _scrGameModes;
    private UniveralComponents _scrUnvLogo;
    private bool initDone = false;

    public override void Init(AppController _controller) {
        base.Init(_controller);
        initVars();
        initComponents();
        initScripts();
    }

    private void initVars() {
        // Set before initScripts, which passes it to AutoSetHideElementsDelay.
        _bReverseAnimation = false;
    }


    private void initComponents() {
        _scrBtnPlay = _components._goBtnPlay.GetComponent<ButtonNavigation>();
        _scrBtnSounds = _components._goBtnSounds.GetComponent<ButtonNavigation>();
        _scrBtnInstruction = _components._goBtnInstruction.GetComponent<ButtonNavigation>();
        _scrBtnShop = _components._goBtnShop.GetComponent<ButtonNavigation>();
        _scrGameModes = _components._goGameModes.GetComponent<ButtonNavigation>();
        _scrUnvLogo = _components._goLogo.GetComponent<UniveralComponents>();
        // Overwrites whatever array was assigned in the inspector with every active
        // GameModesTextScript found under this object.
        textscripts = GetComponentsInChildren<GameModesTextScript>();
      
       

    }

    private void initScripts() {

        _scrUnvLogo.Init();

        _scrBtnPlay.Init();
        _scrBtnSounds.Init();
        _scrBtnInstruction.Init();
        _scrBtnShop.Init();
        _scrGameModes.Init();

        // All six elements are registered before the Auto*Delay calls below, so those calls cover
        // every one.
        RegisterAnimationElement(_scrBtnInstruction); 
        RegisterAnimationElement(_scrUnvLogo);
        RegisterAnimationElement(_scrBtnPlay);
        RegisterAnimationElement(_scrBtnShop);
        RegisterAnimationElement(_scrBtnSounds);
        RegisterAnimationElement(_scrGameModes);

        RefreshTexts();

        initDone = true;
        AutoSetShowElementsDelay();
        AutoSetHideElementsDelay(_bReverseAnimation);
    }

    public void RefreshTexts() {
        foreach (GameModesTextScript _textscript in textscripts) {
            _textscript.Refresh();
        }
    }

    public override void Show() {
        // With the mode set to menu, buttonShowLevels opens level select and GenerateLevelPath
        // returns an empty string until a mode button changes the mode.
        ChangeMode.instance._emode = ChangeMode.mode.menu;

        Activate();
        base.Show();
        ShowAllElements();
        if(initDone){
            RefreshTexts();
        }
    }

    /// <summary>
    /// Unity can call OnEnable before Init, and the initDone check skips the refresh in that case.
    /// </summary>
    public void OnEnable() {
        if(initDone){
            RefreshTexts();
        }
    }

    public override void Hide() {
        HideAllElements();
        base.Hide();
    }
}
