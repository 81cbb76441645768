/*
 * Drives the whole app. Awake caches a script for every screen in Scenes, initialises them,
 * deactivates them and shows the menu. Every later screen change goes through the private
 * setActualScene: it hides the old screen, shows the new one after the old one's hide time, and
 * turns input off until both animations end. Escape, app pause and regained focus all go through
 * butttonBack, which sends each screen to its parent. Public UI handlers do the forward moves,
 * level selection with unlock checks per mode, character purchase, music toggling and restarts.
 * The file also provides localized text helpers and menu/game music switching, and picks a camera
 * by screen width.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;

//	Trieda zoskupujuca herne obrazovky
[Serializable]
public class Scenes
{
	/// <summary>
	/// Two cameras. init turns both off and then turns on exactly one of them, chosen by screen
	/// width, and gives it to the tk2d UI manager.
	/// </summary>
	[Header("Camera")]
	public GameObject _goCamera;
	public GameObject _goCameraSecond;
	
	[Header("Application Manager")]
	public GameObject _goManager;
	public GameObject _goManagerUi;
	
	[Header("Game Scenes")]
	public GameObject _goSceneMenu;
	public GameObject _goSceneSelectLevel;
	public GameObject _goSceneGame;
	public GameObject _goSceneGamePause;
	public GameObject _goSceneGameOver;
	public GameObject _goSceneShop;
	public GameObject _goSceneInstructions;
	public GameObject _goSceneGameModes;

	[Header("Pop-up Window")]
	public GameObject _goWinMessage;
	public GameObject _goWinMessageSecond;

	[Header("Application Effects")]
	public GameObject	_goLoseEffect;
	
	
	[Header("App Musis")]
	public AudioClip		_auxMenu;
	public AudioClip		_auxGame;
}

//	Hlavna trieda programu
public class AppController : MonoBehaviour 
{
	//Cas pre ktoru nie je mozny prechod caompo ID
	public static bool cannotPause = false;
	//	Enumeracie posledne nazvy scen v ktorych aplikacia bola
	public enum eScenes
	{
		_eSceneMenu				= 0,
		_eSceneSelectLevel		= 1,
		_eSceneGame				= 2,
		_eSceneGamePause		= 3,
		_eSceneGameOver			= 4,
		_eSceneInstructions		= 5,
		_eSceneShop				= 6,
		_eSceneGameModes		= 7,
	}
	/// <summary>
	/// butttonBack branches on this value. The private setActualScene updates it together with
	/// _scrActualScene, but the public overload changes only this value.
	/// </summary>
	public eScenes _eActualScene;
	public Scenes _gameScenes;
	/// <summary>
	/// Blocks repeated starts in buttonPlayArcade. It is set when arcade starts, and the wait
	/// coroutine clears it two seconds later.
	/// </summary>
	public bool clicked=false;
	// premenne pre vrstvy/kamery
	private tk2dCamera			_tk2dCamera;
	// odkaz na texty
	private ConfigManager		_configManager;
	
	//	Premenne pre vykresovanie/manazerovanie textur pouzitych v hre
	private bool _bEnableMusic;
	private bool _bEnableSounds;
	private bool _bEnablePremiumBuild;
	/// <summary>
	/// Gates Escape handling and the button callbacks. PauseInput clears it for the length of each
	/// scene transition.
	/// </summary>
	public bool _bEnableInput;
	
	private AudioSource				_audioSource;
	
	/// <summary>
	/// The scene script currently shown. It is compared by reference with the cached scene scripts,
	/// for example in the pause and focus handlers.
	/// </summary>
	public Scene _scrActualScene;
	private SceneMenu				_scrSceneMenu;
	private SceneLevel				_scrSceneLevel;
	private SceneGame				_scrSceneGame;
	private SceneGamePause			_scrSceneGamePause;
	private SceneGameOver			_scrSceneGameOver;
	private SceneShop				_scrSceneShop;
	private SceneInstruction		_scrSceneInstructions;
	private SceneGameMode			_scrSceneGameModes;
	private MessageController		_scrMesComponent;
	/// <summary>
	/// Assigned in the inspector. Leaving arcade play calls PoolAllObjectsFromScene on it before
	/// the scene changes.
	/// </summary>
	public ArcadeModeSpawner		_spawner;

	
	private LoseEffect				_scrLoseEffect;
	
	//// FUNKCIE HROMADNEHO DEAKTIVOVANIA A AKTIVOVANIA OBJEKTOV
	public void Deactivatecoponents()
	{
		// Calls only Deactivate on each scene. _eActualScene and _scrActualScene keep their
		// values.
		deactivateAllComponents();
	}
	
	//// FUNKCIE PRE OVLADANIE KOMPONENTOV ////////////////////////////////
	
	//	Funkcia inicializujuca komponenty
	private void Awake()
	{
		init();
	}
	
	//	Funkcia pre update okienok
	private void Update()
	{
		udpateBackBtn();
	}
	
	//	Funkcia pre inicializaciu odkazov komponenty a sceny
	private void init()
	{
		// Both cameras start off so that exactly one is turned on below.
		_gameScenes._goCamera.SetActive(false);
		_gameScenes._goCameraSecond.SetActive(false);
		
		Util._bEnableLogging = false;
		
		_bEnableInput		= true;
		_bEnablePremiumBuild = false;
		
		// Uses the same 1536-pixel threshold as UseSecondCamera, so the camera chosen here matches
		// the message window chosen below. For example, a 2048-wide screen uses the second camera
		// and a 1280-wide screen uses the first.
		if(Screen.width >= 1536)
		{
			_gameScenes._goCameraSecond.SetActive(true);
			_gameScenes._goManagerUi.GetComponent<tk2dUIManager>().UICamera = _gameScenes._goCameraSecond.GetComponent<Camera>();
		}
		else
		{
			_gameScenes._goCamera.SetActive(true);
			_gameScenes._goManagerUi.GetComponent<tk2dUIManager>().UICamera = _gameScenes._goCamera.GetComponent<Camera>();
		}
		
		// initManager runs before any scene Init, so _configManager is ready for SetLocalizedText
		// and the GetConfig getters.
		initManager();
		_audioSource					= GetComponent<AudioSource>();
		
		// Each scene GameObject must carry the matching script. Otherwise GetComponent returns
		// null and the Init calls below throw.
		_scrSceneMenu					= _gameScenes._goSceneMenu.GetComponent<SceneMenu>();
		_scrSceneLevel					= _gameScenes._goSceneSelectLevel.GetComponent<SceneLevel>();
		_scrSceneGame					= _gameScenes._goSceneGame.GetComponent<SceneGame>();
		_scrSceneGamePause				= _gameScenes._goSceneGamePause.GetComponent<SceneGamePause>();
		_scrSceneGameOver				= _gameScenes._goSceneGameOver.GetComponent<SceneGameOver>();
		_scrSceneShop					= _gameScenes._goSceneShop.GetComponent<SceneShop>();
		_scrSceneInstructions			= _gameScenes._goSceneInstructions.GetComponent<SceneInstruction>();
		_scrSceneGameModes				= _gameScenes._goSceneGameModes.GetComponent<SceneGameMode>();
		
		if(!UseSecondCamera())
		{
			_scrMesComponent				= _gameScenes._goWinMessage.GetComponent<MessageController>();
			_scrMesComponent.Init(this);
		}
		else
		{
			_scrMesComponent				= _gameScenes._goWinMessageSecond.GetComponent<MessageController>();
			_scrMesComponent.Init(this);
		}
		
		_scrLoseEffect					= _gameScenes._goLoseEffect.GetComponent<LoseEffect>();
		_scrLoseEffect.Init(this);
		
		// Order matters. Scenes are initialised, then all deactivated, and then only the menu is
		// shown, with no previous scene, so it appears at once through Show.
		initScenes();
		deactivateAllComponents();
		
		setActualScene(eScenes._eSceneMenu, _scrSceneMenu, null);
		
		// Saved settings are loaded last, and menu music starts only if it is enabled.
		loadData();
	}
	
	//	Funkcia pre inicializaciu pomocnych skriptov
	private void initManager()
	{			
		_configManager			= _gameScenes._goManager.GetComponent<ConfigManager>();
		_configManager.Init();
	}
	
	//	Funkcia pre inicializaciu scen
	private void initScenes()
	{
		_scrSceneMenu.Init(this);
		_scrSceneShop.Init(this);
		
		_scrSceneLevel.Init(this, _bEnablePremiumBuild);
			
		_scrSceneGame.Init(this);
		_scrSceneGamePause.Init(this);
		_scrSceneGameOver.Init(this);
		_scrSceneInstructions.Init(this);
		_scrSceneGameModes.Init(this);
	}

	/// <summary>
	/// Used at startup so that only the menu, shown next, is active.
	/// </summary>
	private void deactivateAllComponents()
	{
		_scrSceneMenu.Deactivate();
		_scrSceneLevel.Deactivate();
		_scrSceneGame.Deactivate();
		_scrSceneShop.Deactivate();
		_scrSceneGamePause.Deactivate();
		_scrSceneGameOver.Deactivate();
		_scrSceneGameOver.Deactivate();
		_scrSceneInstructions.Deactivate();
		_scrSceneGameModes.Deactivate();
	}
	
	//// METODY PRE VSEOBECNE OVLADANIE APLIKACIE ////////////////////////////////////
	//	Funkcia pre nahratie hernych udajou
	private void loadData()
	{			
		_bEnableMusic			= SelectionData.LoadMusicSettings();
		_bEnableSounds			= SelectionData.LoadSoundsSettings();
		
		if(_bEnableMusic)
			playAudioClip(_gameScenes._auxMenu);
	}
	
	//	Funkcia pre obsluhu tlacidla back/esc
	private void udpateBackBtn()
	{
		// Escape is ignored while a transition holds input off.
		if(!_bEnableInput)
			return;

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			butttonBack();
		}
	}
	
	/// <summary>
	/// When the app goes to the background during gameplay, butttonBack pauses the game and opens
	/// the pause screen.
	/// </summary>
	private void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			if(_scrActualScene == _scrSceneGame)
			{
				butttonBack();
			}
		}
	}
	
	/// <summary>
	/// On regaining focus during gameplay, the same back handling opens pause. If pause already
	/// switched screens, _scrActualScene is no longer the game scene, so this does not fire a
	/// second time.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
		if(focusStatus && _scrActualScene == _scrSceneGame)
		{
			butttonBack();
		}
	}
	
	// spracovanie stlacenie back/esc v applikacii , prechody medzi scenami
	private void butttonBack()
	{
		// Back targets: menu quits the app. Instructions, shop and game modes go to the menu.
		// Level select goes to game modes. Game opens pause. Pause resumes the game. Game over
		// frees the game and goes to the menu in arcade mode, or to level select in the other
		// modes.
		if(_eActualScene == eScenes._eSceneMenu)
		{
			quitApplication();	
		}
		else if(_eActualScene == eScenes._eSceneInstructions)
		{
			setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);	
		}
		else if(_eActualScene == eScenes._eSceneSelectLevel)
		{
			setActualScene(eScenes._eSceneGameModes, _scrSceneGameModes, _scrActualScene);	
		}
		else if(_eActualScene == eScenes._eSceneShop)
		{
			// The shop gets an extra Hide call before the usual transition.
			_scrSceneShop.Hide();
			setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);	
		}
		else if(_eActualScene == eScenes._eSceneInstructions)
		{
			setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);
		}
		else if(_eActualScene == eScenes._eSceneGame)
		{
			// Both branches pause the game and open the pause screen, so the mode does not change
			// the result.
			if(ChangeMode.instance._emode == ChangeMode.mode.arcade){
				_scrSceneGame.Pause();
				setActualScene(eScenes._eSceneGamePause, _scrSceneGamePause, _scrActualScene);	
			}
			else{
				_scrSceneGame.Pause();	
				setActualScene(eScenes._eSceneGamePause, _scrSceneGamePause, _scrActualScene);	
			}			
		}
		else if(_eActualScene == eScenes._eSceneGamePause)
		{
			// The screen switch happens first, then PauseForSeconds is called on the game scene.
			setActualScene(eScenes._eSceneGame, _scrSceneGame, _scrActualScene);		
			_scrSceneGame.PauseForSeconds();
		}
		else if(_eActualScene == eScenes._eSceneGameOver)
		{
			if(ChangeMode.instance._emode == ChangeMode.mode.arcade)
			{
				// Arcade objects go back to the spawner pool before the game is freed and the menu
				// is shown.
				_spawner.PoolAllObjectsFromScene();
				_scrSceneGame.Free();
				
				setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);	
			}
			else
			{
				_scrSceneGame.Free();
				
				setActualScene(eScenes._eSceneSelectLevel, _scrSceneLevel, _scrActualScene);	
			}
		}
		else if(_eActualScene == eScenes._eSceneGameModes)
		{
			setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);	
		}
	}
	
	//	Funkcia ukoncujuca aplikaciu
	private void quitApplication()
	{
		// Application.Quit has no effect in the Unity editor.
		Application.Quit();
	}
	
	/// <summary>
	/// Arcade only records the mode. Reverse, swap and challenge also open level select through
	/// buttonShowLevels.
	/// </summary>
	private void buttonModeArcade(){
		ChangeMode.instance._emode = ChangeMode.mode.arcade;
	}
	
	private void buttonModeReverse(){
		ChangeMode.instance._emode = ChangeMode.mode.reverse;
		buttonShowLevels();
	}
	
	private void buttonModeSwap(){
		ChangeMode.instance._emode = ChangeMode.mode.swap;	
		buttonShowLevels();
	}
	
	private void buttonModeChallenge(){
		ChangeMode.instance._emode = ChangeMode.mode.challenge;
		buttonShowLevels();
	}
	
	//// METODY OVLADANIE SCEN ////////////////////////////////
	private void setActualScene(eScenes _eScene, Scene _scrNewScene, Scene _scrOldScene)
	{
		// The old scene's hide time becomes the delay before the new scene shows, and input stays
		// off for hide time plus show time. For example, with hide 0.5 s and show 0.3 s, the new
		// scene starts showing at 0.5 s and input returns at 0.8 s. With no old scene, the new one
		// shows at once and input waits only its show time.
		float _fHidePause	= 0.0f;
		// The enum is updated before the old scene hides, so getActualScene already returns the
		// new scene during the transition.
		_eActualScene			= _eScene;
		
		if(_scrOldScene!=null)
		{
			_fHidePause	= _scrOldScene.GetHideTime();
			_scrOldScene.HideAndDeactivate();		

			
		}
		
		_scrActualScene			= _scrNewScene;
		
		if(_scrOldScene!=null)
		{
			_scrActualScene.ShowWithDealey(_fHidePause);
			StartCoroutine(PauseInput(_fHidePause + _scrActualScene.GetShowTime()));
		}
		else
		{
			_scrActualScene.Show();
			StartCoroutine(PauseInput(_scrActualScene.GetShowTime()));

		}
	}
	
	/// <summary>
	/// Each transition starts its own coroutine. When transitions overlap, the first one to finish
	/// turns input back on.
	/// </summary>
	private IEnumerator PauseInput(float _fDelay)
	{
		_bEnableInput = false;
		yield return new WaitForSeconds(_fDelay);
		_bEnableInput = true;
	}

	/*
	 * Funkcie pre spracovanie tlacidiel
	 */
	private void buttonPressed(tk2dUIItem _item)
	{
		
		// tk2d UI callbacks pass the event to the Button component on the item, which must exist.
		// The music flag is passed along, and nothing happens while input is paused.
		if(!_bEnableInput)
			return;

		_item.gameObject.GetComponent<Button>().Pressed(_bEnableMusic);
	}
	
	private void buttonReleased(tk2dUIItem _item)
	{
		if(!_bEnableInput)
			return;

		_item.gameObject.GetComponent<Button>().Released(_bEnableMusic);
	}
	
	private void buttonClicked(tk2dUIItem _item)
	{
		
		if(!_bEnableInput)
			return;

		_item.gameObject.GetComponent<Button>().Clicked();
	}
	
	//// FUNKCIE PRE OVLADANIE TLACIDIEL //////////////////////////////////
	//	funkcia pre tlacidlo Naspat
	public void buttonBack()
	{
		// On-screen back button. It uses the same input gate and transitions as Escape.
		if(!_bEnableInput)
			return;

		butttonBack();
	}
	
	//	funkcia pre tlacidlo zobrazenie levelov
	public void buttonShowLevels()
	{
		// In arcade mode this pools spawned objects and goes to the menu. Every other mode opens
		// level select.
		if(ChangeMode.instance._emode == ChangeMode.mode.arcade)
		{
			_spawner.PoolAllObjectsFromScene();
			setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);	
		}
		else {
			setActualScene(eScenes._eSceneSelectLevel, _scrSceneLevel, _scrActualScene);
		}
	}
	
	//	funkcia pre tlacidlo zobrazenia menu
	public void buttonShowMenu()
	{
		setActualScene(eScenes._eSceneMenu, _scrSceneMenu, _scrActualScene);	
	}
	
	//	funkcia pre tlacidlo zobrazenia hernej scene
	public void buttonPlayArcade()
	{
		
		// clicked blocks a second start for two seconds. The mode is set and StartArcadeGame runs
		// before the scene switch.
		if(clicked != true)
		{
			
			
			ChangeMode.instance._emode = ChangeMode.mode.arcade;
			clicked=true;
			_scrSceneGame.StartArcadeGame();
			StartCoroutine (wait());
			setActualScene(eScenes._eSceneGame, _scrSceneGame, _scrActualScene);				
		}
	}
	
	private IEnumerator wait()
	{
		yield return new WaitForSeconds(2f);
		
		clicked=false;
	}
	
	//	funkcia pre tlacidlo zobrazenia hernej scene
	public void buttonShowCharacters()
	{
		setActualScene(eScenes._eSceneShop, _scrSceneShop, _scrActualScene);	
	}
	
	public void buttonShowInstructions()
	{
		setActualScene(eScenes._eSceneInstructions, _scrSceneInstructions, _scrActualScene);	
	}
	
	//	funkcia pre tlacidlo zobrazenia hernej scene
	public void buttonShowGameModes()
	{
		setActualScene(eScenes._eSceneGameModes, _scrSceneGameModes, _scrActualScene);	
	}
	
	//	funkcia pre tlacidlo zobrazenia hernej scene
	public void buttonShowEditor()
	{
	}
	
	//	funkcia pre tlacidlo pozastavenia hry
	public void buttonShowPause()
	{
		// Pause is refused while the game over screen is current or while cannotPause is set.
		if(_scrActualScene != _scrSceneGameOver)				// osetrenie (Ked hrac prehral level, zastavi cas)
		{
			if(!cannotPause)
			{
				_scrSceneGame.Pause();
				setActualScene(eScenes._eSceneGamePause, _scrSceneGamePause, _scrActualScene);
			}
		}
	}
	
	//	funkcia pre tlacidlo zobrazenia hernej scene
	public void buttonShowArcadeGame()
	{
	}
	
	/*
	 * Funckie pre spracovanie scene vyber levelu
	 */
	public void buttonSelectLevel(tk2dUIItem _item)
	{
		// Locked levels show the locked message. A level is playable while its number is no higher
		// than the unlocked count for the current mode.
		int _iSelectedLevel = _item.transform.GetComponent<ButtonLevel>().GetLevelNum();
		
		// Menu and arcade modes skip the unlock check. For example, in swap mode with
		// _iUnlockedLevelsSWAP = 5, level 5 plays and level 6 shows the locked message.
		if(ChangeMode.instance._emode == ChangeMode.mode.challenge)
		{
			if(_iSelectedLevel > _scrSceneLevel._iUnlockedLevelsCHALLENGE)
			{
				showLockedLevel();
				return;	
			}
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.swap)
		{
			if(_iSelectedLevel > _scrSceneLevel._iUnlockedLevelsSWAP)
			{
				showLockedLevel();
				return;	
			}
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			if(_iSelectedLevel > _scrSceneLevel._iUnlockedLevelsREVERSE)
			{
				showLockedLevel();
				return;	
			}
		}
		
		
		// The path comes from the level button, not from GenerateLevelPath. Music switches to the
		// game clip before StartGame.
		string _sLevelPath = _item.transform.GetComponent<ButtonLevel>().GetLevelPath();
		swichSoundMenuGame();
		_scrSceneGame.StartGame(_sLevelPath, _iSelectedLevel);
		setActualScene(eScenes._eSceneGame, _scrSceneGame, _scrActualScene);	
	}
	
	/*
	 * Funkcie pre scenu Legenda
	 */
	public void buttonSelectCharacter(tk2dUIItem _item)
	{
		// Selecting and buying a character share one handler, buttonBuyCharacter.
		buttonBuyCharacter(_item);
	}
	
	/*
	 * Spracovanie tlacidiel zvukov a hudby
	 */
	
	//	funkcia pre tlacidlo vypnutia/zapnutia hudby
	public void buttonMusic(tk2dUIItem _item)
	{
		// Toggles music, updates the button icon, saves the choice, and stops or restarts
		// playback. Turning music on always starts the menu clip, whichever screen is showing.
		if(_bEnableMusic)
		{
			_bEnableMusic	= !_bEnableMusic;
			_item.transform.GetComponent<ButtonNavigation>().SoundOff();
			SelectionData.SaveMusicSettings(SelectionData._DISABLED);
			_audioSource.Stop();
		}
		else
		{
			_bEnableMusic	= !_bEnableMusic;
			_item.transform.GetComponent<ButtonNavigation>().SoundOn();
			SelectionData.SaveMusicSettings(SelectionData._ENABLED);			
			playAudioClip(_gameScenes._auxMenu);
		}
	}


	//	funkcia pre tlacidlo restart hry
    public void Restart()
	{
		// Three paths. Arcade starts a new arcade game. A won level frees the game and starts the
		// level from GenerateLevelPath. A lost level switches screens first and then replays
		// through Restart2.
		if(ChangeMode.instance._emode == ChangeMode.mode.arcade)
		{
			_scrSceneGame.StartArcadeGame();
			setActualScene(eScenes._eSceneGame, _scrSceneGame, _scrActualScene);	
		}
		else if(_scrSceneGameOver.IsSuccessfullLevel())
		{
			swichSoundMenuGame();
			
			_scrSceneGame.FreeGame();
			// For example, with last played level 4, GenerateLevelPath builds the path for level
			// 5, and the level number passed is 4 + _iDefIntVal from the game config.
			_scrSceneGame.StartGame(GenerateLevelPath(_scrSceneGameOver.GetLastPlayedLevel()), _scrSceneGameOver.GetLastPlayedLevel()+_configManager._confGame._iDefIntVal);
			setActualScene(eScenes._eSceneGame, _scrSceneGame, _scrActualScene);	
		}
		else
		{
			swichSoundMenuGame();

			setActualScene(eScenes._eSceneGame, _scrSceneGame, _scrActualScene);	
			_scrSceneGame.Restart2();
		}
	}

	/// <summary>
	/// Builds "&lt;pack&gt;/level&lt;letter&gt;&lt;n&gt;", where n = input + 1 and each pack holds
	/// 20 levels. The pack is zero-padded below 10, and the letter is s, c or r for swap, challenge
	/// or reverse. For example, input 39 gives n = 40 and pack = 39/20 + 1 = 2, so swap gives
	/// "02/levels40". Input 200 gives pack 11, so challenge gives "11/levelc201". Arcade and menu
	/// modes return an empty string.
	/// </summary>
	public string GenerateLevelPath(int _iTmpLvl)
	{	
		int _iActualLvl = _iTmpLvl + 1;
		int _iPack		= ((_iActualLvl-1)/20) + 1;
		
		if(ChangeMode.instance._emode == ChangeMode.mode.swap)
		{
			if(_iPack < 10) {
				return "0" + _iPack + "/levels" + _iActualLvl;
			}
			else{
				return _iPack + "/levels" + _iActualLvl;	
			}
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.challenge)
		{
			if(_iPack < 10) {
				return "0" + _iPack + "/levelc" + _iActualLvl;
			}
			else{
				return _iPack + "/levelc" + _iActualLvl;	
			}
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			if(_iPack < 10) {
				return "0" + _iPack + "/levelr" + _iActualLvl;
			}
			else{
				return _iPack + "/levelr" + _iActualLvl;	
			}
		}
		return string.Empty;
	}
	
	
	/*
	 * Spracovanie hernych stavov a animacii
	 */
	//	Funkcia pre spracovanie herneho konca, 
	public void GameOver(int _iLvl, bool _bWin)
	{
		// Ignored while game over is already current, so repeated calls do not restart the effects
		// or the transition. Otherwise it plays the lose or win shake, switches to menu music,
		// loads the result into the game over scene and then transitions.
		if(_eActualScene == eScenes._eSceneGameOver)
			return;
		
		if(!_bWin)
			_scrLoseEffect.StartShake();
		else
			_scrLoseEffect.StartWinShake();
			
		swichSoundGameMenu();
		_scrSceneGameOver.ReloadProperty(_iLvl, _bWin);
		
		setActualScene(eScenes._eSceneGameOver, _scrSceneGameOver, _scrActualScene);			
	}
	
	/// <summary>
	/// Starts the lose shake after 0.45 s.
	/// </summary>
	private IEnumerator Effect()
	{
		yield return new WaitForSeconds(0.45f);
		_scrLoseEffect.StartShake();
	}
	
	/// <summary>
	/// Opens the game over screen after 0.75 s.
	/// </summary>
	private IEnumerator GameOver()
	{	
		yield return new WaitForSeconds(0.75f);
		setActualScene(eScenes._eSceneGameOver, _scrSceneGameOver, _scrActualScene);			
	}
	
	//	Funkcia pre obsluh
	public void buttonBuyCharacter(tk2dUIItem _item)
	{
		// An unlocked character is selected and saved. A locked one is unlocked if its cost is at
		// most the earned stars, and the cost is subtracted; for example, cost 30 with 45 stars
		// leaves 15, and an equal cost leaves 0. Otherwise the not-enough-stars message is shown.
		ButtonCharacter _buttonTmp = _item.GetComponent<ButtonCharacter>();
		
		if(_buttonTmp.IsCharacterUnlocked())
		{
			// Re-selecting the current character returns early, so nothing is saved or redrawn.
			if(_scrSceneGame.GetCharacterID() == _buttonTmp.GetCharacterID())
				return;
				
			//zabratie dat	
			SelectionData.SaveSelectedCharacter(_buttonTmp.GetCharacterID());
			_scrSceneGame.SetCharacterID(_buttonTmp.GetCharacterID());
		
			//prerisovanie characterov
			_scrSceneShop.ReloadCharactersButtons();
			
			//animacia nahradena textom
			_buttonTmp.PlayUnlocked();
		}
		else if(_buttonTmp.GetCharacterCost() <= _scrSceneShop.GetEarnedStars())
		{
			//nastavenie odomknutia na local storage
			_buttonTmp.UnlockChadacter();
			
			//kolko treba zaplatit
			_scrSceneShop.SetEarnedStars(_scrSceneShop.GetEarnedStars()-_buttonTmp.GetCharacterCost());		
			
			//zabratie dat	
			_scrSceneGame.SetCharacterID(_buttonTmp.GetCharacterID());
			SelectionData.SaveSelectedCharacter(_buttonTmp.GetCharacterID());
			
			//prerisovanie characterov
			_scrSceneShop.ReloadCharactersButtons();
			
			//animacia nahradena textom
			_buttonTmp.PlayUnlocked();
		}
		else
		{	
			showNotEnoughtStars();
		}
	}
	
	/// <summary>
	/// Size is the number after '~' in the text entry, and Text is the part before it (see
	/// TextConfig).
	/// </summary>
	public void SetLocalizedText(EasyFontTextMesh _fntTxt, int _iTxtID)
	{
		_fntTxt.Size	= _configManager._confText.getTextHeight(_iTxtID);
		
		_fntTxt.Text	= _configManager._confText.getString(_iTxtID);
	}
	
	/// <summary>
	/// Sets the raw text only. Size and colours stay unchanged.
	/// </summary>
	public void SetLocalizedText(EasyFontTextMesh _fntTxt, string _sText)
	{	
		_fntTxt.Text	= _sText;
	}
	
	/// <summary>
	/// The prefix goes before the localized text, and the size still comes from the text ID.
	/// </summary>
	public void SetLocalizedText(EasyFontTextMesh _fntTxt, string _sText, int _iTxtID)
	{	
		_fntTxt.Size	= _configManager._confText.getTextHeight(_iTxtID);
		_fntTxt.Text	= _sText + _configManager._confText.getString(_iTxtID);
	}
	
	/// <summary>
	/// One colour for both the top and the bottom of the font gradient.
	/// </summary>
	public void SetLocalizedText(EasyFontTextMesh _fntTxt, int _iTxtID, Color _cFntColor)
	{	
		_fntTxt.FontColorBottom	= _cFntColor;
		_fntTxt.FontColorTop		= _cFntColor;
		
		_fntTxt.Size			= _configManager._confText.getTextHeight(_iTxtID);
		
		_fntTxt.Text			= _configManager._confText.getString(_iTxtID);
	}
	
	/// <summary>
	/// Separate top and bottom gradient colours, then size and text as in the other overloads.
	/// </summary>
	public void SetLocalizedText(EasyFontTextMesh _fntTxt, int _iTxtID, Color _cFntTopColor, Color _cFntBottomColor)
	{	
		_fntTxt.FontColorBottom		= _cFntBottomColor;
		_fntTxt.FontColorTop		= _cFntTopColor;
		
		_fntTxt.Size				= _configManager._confText.getTextHeight(_iTxtID);
		
		_fntTxt.Text				= _configManager._confText.getString(_iTxtID);
	}
	
	//// FUNKCIE PRE OVLADANIE MESSAGE ELEMENTOV ////////////////////////////////
	//	funkcia pre nedostatok poctu hviezdich
	private void showNotEnoughtStars()
	{
		// Shown by buttonBuyCharacter when the stars do not cover the cost.
		_scrMesComponent.ShowMessage(TextConfig._TEXT_NO_STARS, eMessageType._eNoStars);
	}	
	
	//	funkcia pre zobrazenie okienka od zamknutom leveli
	private void showLockedLevel()
	{
		// Shown by buttonSelectLevel for a level above the unlocked count.
		_scrMesComponent.ShowMessage(TextConfig._TEXT_LEVEL_LOCKED, eMessageType._eLockedLevel);
	}	

	/*
	 * Funkcie pre applikacne udaje
	 */
	// ziskanie actualnej sceny
	public eScenes getActualScene()
	{
		return _eActualScene;
	}
	
	// priebezne uchovanie posledne aktivnej sceny
	public void setActualScene(eScenes _eNewScene)
	{
		// Changes only the enum. _scrActualScene and the visible screens stay as they are, but
		// butttonBack will branch on the new value.
		_eActualScene						= _eNewScene;
	}
	
	// prepinanie audio
	private void swichSoundGameMenu()
	{
		// With music off the clip does not change. Volume is 0.3 while Play is called and then set
		// to 0.6, so playback continues at 0.6.
		if(!_bEnableMusic)
			return;
		
		_audioSource.volume	= 0.3f;
		playAudioClip(_gameScenes._auxMenu);		
		_audioSource.volume	= 0.6f;
	}
	
	private void swichSoundMenuGame()
	{
		if(!_bEnableMusic)
			return;
		
		_audioSource.volume	= 0.3f;
		playAudioClip(_gameScenes._auxGame);	
		_audioSource.volume	= 0.6f;
	}
	
	public bool IsEnableMusic()
	{
		return _bEnableMusic;
	}
	
	private void playAudioClip(AudioClip _clip)
	{			
		_audioSource.clip		= _clip;
		_audioSource.Play();
	}
	
	/*
	 * Funkcia urceuje ci ma prehravat druhu kameru prolage GUI elementu
	 */
	public bool UseSecondCamera()
	{
		// Screens 1536 pixels or wider use the second camera and message window.
		if(Screen.width >= 1536)
		{
			return true;
		}
		
		return false;
	}
	
	// Funkcie pre ziskavanie odkazov na datove objekty v aplikacii
	public ConfigManager GetConfigManager()			{	return _configManager;							}
	/// <summary>
	/// These dereference _configManager, so they work only after Awake has run initManager.
	/// </summary>
	public AppConfig GetConfigApp()					{	return _configManager._confApp;					}
	public LevelConfig GetConfigLevel()				{	return _configManager._confLevel;				}
	public TextConfig GetConfigTexts()				{	return _configManager._confText;				}
	public GameConfig GetConfigGame()				{	return _configManager._confGame;				}
}
