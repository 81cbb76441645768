/*
 * Holds gameplay, grid, sprite and scale settings read from a GameConfigData asset. loadConfig
 * takes an already loaded AppConfig, loads the asset from its game-config device path and copies
 * every field into the matching property. ConfigManager.load calls it right after
 * AppConfig.loadConfig, whose paths it depends on.
 */
using UnityEngine;

public class GameConfig : MonoBehaviour {

  private GameConfigData _scrData;

  public GameConfig() {}

  public bool _bWaitForExplosion { get; set; }

  // animations speed
  public float _fSpeed { get; set; }
  public float _fHintDelay { get; set; }

  // world size
  public float _fTileHeight { get; set; }
  public float _fTileWidth { get; set; }
  public float _fIndexZ { get; set; }

  // world cols and rows
  public int _iTOTAL_COLS { get; set; }
  /// <summary>
  /// Grid dimensions are copied as-is with no range check, so zero or negative values in the asset
  /// pass through.
  /// </summary>
  public int _iTOTAL_ROWS { get; set; }

  // tiles start values
  public int _iDefIntVal { get; set;}
  public int _iDefNegIntVal { get; set;}

  // wait for more objects
  public int _iMultiplicator { get; set; }

  //  contains prefab stating value
  public int _iStartValue { get; set; }

  public string _sGalleryChars { get; set; }
  public string _sGalleryCharsRef { get; set; }

  public string _sGameObjBackground { get; set; }
  public string _sGameObjCharacters { get; set; }

  public string _sStaticGameObjName { get; set; }
  public string _sSeparator { get; set; }

  // sprites for world
  public string _sWorldSpriteNameD { get; set; }
  public string _sWorldSpriteNameL { get; set; }
  public string _sWorldSpriteNameS { get; set; }

  public string _sWorldBlockName { get; set; }

  /// <summary>
  /// Vector3 and Color are structs, so these properties hold copies, and editing the asset after
  /// loadConfig does not change them.
  /// </summary>
  public Vector3 _v3Scale { get; set; }
  public Vector3 _v3ScaleInv  { get; set; }

  public Vector3 _v3ScaleBase { get; set; }
  public Vector3 _v3ScaleLocal { get; set; }

  public Vector3 _v3ScaleBaseS { get; set; }
  public Vector3 _v3ScaleLocalS { get; set; }

  public Color _cShadow { get; set; }

  [SerializeField]
  public bool loadConfig(AppConfig _appConf) {

    _scrData = Resources.Load(_appConf._sPathGameConfigDevice, typeof(GameConfigData)) as GameConfigData;

    if(_scrData == null) {
      Debug.Log("Data is null : " + _appConf._sPathGameConfigEditor);
      return false;
    }

    _bWaitForExplosion = _scrData._bWaitForExplosion;

    _fSpeed = _scrData._fSpeed;
    _fHintDelay = _scrData._fHintDelay;

    _fTileHeight = _scrData._fTileHeight;
    _fTileWidth = _scrData._fTileWidth;
    _fIndexZ = _scrData._fIndexZ;

    _iTOTAL_COLS = _scrData._iTOTAL_COLS;
    _iTOTAL_ROWS = _scrData._iTOTAL_ROWS;

    _iDefIntVal = _scrData._iDefIntVal;
    _iDefNegIntVal = _scrData._iDefNegIntVal;

    _iMultiplicator = _scrData._iMultiplicator;

    _iStartValue = _scrData._iStartValue;

    _sGalleryChars = _scrData._sGalleryChars;
    _sGalleryCharsRef = _scrData._sGalleryCharsRef;

    _sGameObjBackground = _scrData._sGameObjBackground;
    _sGameObjCharacters = _scrData._sGameObjCharacters;

    _sStaticGameObjName = _scrData._sStaticGameObjName;
    _sSeparator = _scrData._sSeparator;

    _sWorldSpriteNameD = _scrData._sWorldSpriteNameD;
    _sWorldSpriteNameL = _scrData._sWorldSpriteNameL;
    _sWorldSpriteNameS = _scrData._sWorldSpriteNameS;

    _sWorldBlockName = _scrData._sWorldBlockName;

    _v3Scale = _scrData._v3Scale;
    _v3ScaleInv = _scrData._v3ScaleInv;

    _v3ScaleBase = _scrData._v3ScaleBase;
    _v3ScaleLocal = _scrData._v3ScaleLocal;

    _v3ScaleBaseS = _scrData._v3ScaleBaseS;
    _v3ScaleLocalS = _scrData._v3ScaleLocalS;

    _cShadow = _scrData._cShadow;

    // Reached only after every property has been copied from the asset.
    return true;
  }
}
