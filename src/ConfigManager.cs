/*
 * Finds the app, game, level and text config components on its own GameObject, loads them in
 * dependency order, then serves as the entry point for loading level assets and texts. Init must
 * run before any other member. initConfigs caches the sibling components, and load fills AppConfig
 * first because the game-config and text paths are read from it. Level loads pick a Resources path
 * from the active ChangeMode and feed the asset into the one shared LevelConfig.
 */
using UnityEngine;

/* 
*
* CONFIG MANAGER COMPONENT
*
* class private vars are starting with a 'underscore'
* name of class reference var should be identically
* with class name with first upper letter
*
* Example:	class AppConfig
* 		=>	AppConfig _confApp;
* 
*/

public class ConfigManager : MonoBehaviour {

  public AppConfig _confApp { get; set; } //app
  public GameConfig _confGame { get; set; } //game
  public LevelConfig _confLevel { get; set; } //level
  public TextConfig _confText { get; set; } //locale

  /// <summary>
  /// Set only at the end of Init, so it stays false if loading throws.
  /// </summary>
  public bool _bIsInited = false;
  /*************
  *
  * P U B L I C
  *
  *************/

  public void Init() {
    initConfigs();
    load();
    _bIsInited = true;
  }

  public void initConfigs() {
    _confApp = transform.GetComponent<AppConfig>();
    _confGame = transform.GetComponent<GameConfig>();
    _confLevel = transform.GetComponent<LevelConfig>();
    _confText = transform.GetComponent<TextConfig>();

    // A missing component is only logged here, and load then throws a NullReferenceException when
    // it calls into it.
    if(_confApp == null) {
      Debug.Log("_confApp is null");
    }

    if(_confGame == null) {
      Debug.Log("_confGame is null");
    }

    if(_confLevel == null) {
      Debug.Log("_confLevel is null");
    }

    if(_confText == null) {
      Debug.Log("_confText is null");
    }
  }

	private void load() {
    _confApp.loadConfig();
		_confGame.loadConfig(_confApp);
    // TextConfig.init runs before loadTexts passes the text asset to it.
    _confText.init();

    loadTexts();
	}

  /// <summary>
  /// Joins the active mode's Device prefix with _sPath, choosing the classic or regular prefix by
  /// _bIsClassic. For example, reverse mode with _bIsClassic false loads _sPathLevelDevice_reverse
  /// + _sPath. If the mode matches none of the three branches, the newly constructed
  /// LevelConfigData is passed on. Returns the shared _confLevel, which every call refills, or null
  /// when its _bLevelWasLoaded flag is false.
  /// </summary>
  public LevelConfig loadLevelWithPath(string _sPath, bool _bIsClassic) {
    LevelConfigData levelData = new LevelConfigData();

    if(ChangeMode.instance._emode == ChangeMode.mode.swap) {
      if(_bIsClassic) {
        Debug.Log(_confApp._sPathClassicLevelEditor_swap + _sPath + _confApp._sLevelType_swap);
        levelData = Resources.Load(_confApp._sPathClassicLevelDevice_swap + _sPath, typeof(LevelConfigData)) as LevelConfigData;
      }
      else {
        Debug.Log(_confApp._sPathClassicLevelEditor_swap + _sPath + _confApp._sLevelType_swap);
        levelData = Resources.Load(_confApp._sPathLevelDevice_swap + _sPath, typeof(LevelConfigData)) as LevelConfigData;
      }
    }
    else if(ChangeMode.instance._emode == ChangeMode.mode.reverse) {
      if(_bIsClassic) {
        levelData = Resources.Load(_confApp._sPathClassicLevelDevice_reverse + _sPath, typeof(LevelConfigData)) as LevelConfigData;
      }
      else {
        levelData = Resources.Load(_confApp._sPathLevelDevice_reverse + _sPath, typeof(LevelConfigData)) as LevelConfigData;
      }
    }
    else if(ChangeMode.instance._emode == ChangeMode.mode.challenge) {
      if(_bIsClassic) {
        levelData = Resources.Load(_confApp._sPathClassicLevelDevice_challenge + _sPath, typeof(LevelConfigData)) as LevelConfigData;
      }
      else {
        levelData = Resources.Load(_confApp._sPathLevelDevice_challenge + _sPath, typeof(LevelConfigData)) as LevelConfigData;
      }
    }

    _confLevel.loadLevelFromAssetData(levelData, _confGame);

    if(_confLevel._bLevelWasLoaded) {
      return _confLevel;
    }

    return null;
  }


  /// <summary>
  /// Uses _sPath as the complete Resources path with no mode prefix; otherwise it works like
  /// loadLevelWithPath.
  /// </summary>
  public LevelConfig loadLevelWithPathForJ2ME(string _sPath) {
    LevelConfigData levelData = Resources.Load(_sPath, typeof(LevelConfigData)) as LevelConfigData;

    _confLevel.loadLevelFromAssetData(levelData, _confGame);

    if(_confLevel._bLevelWasLoaded) {
      return _confLevel;
    }

    Debug.Log("path: " + _sPath);
    Debug.Log("level is null");

    return null;
  }

  /// <summary>
  /// Returns the same TextConfig component that ConfigManager holds, after loading the asset at the
  /// app's text device path into it.
  /// </summary>
  public TextConfig loadTexts() {
    TextConfigData strData = Resources.Load(_confApp._sPathConfigTextsDevice,typeof(TextConfigData)) as TextConfigData;
    _confText.loadConfig(strData);

    return _confText;
  }
}
