using UnityEngine;

/// <summary>
/// Designer-tuned asset read by GameConfig.loadConfig; each field here needs a matching copy line
/// there to take effect.
/// </summary>
public class GameConfigData : ScriptableObject {

  public bool _bWaitForExplosion;

  // animation speed
  public float _fSpeed;
  public float _fHintDelay;

  // sprites size
  public float _fTileHeight;
  public float _fTileWidth;
  public float _fIndexZ;

  // world size
  public int _iTOTAL_COLS;
  public int _iTOTAL_ROWS;

  // start values for static fields
  public int _iDefIntVal;
  public int _iDefNegIntVal;

  // wait for next objects
  public int _iMultiplicator;

  //  contains starting value / value of prefab
  public int _iStartValue;

  // letters
  public string _sGalleryChars;
  public string _sGalleryCharsRef;


  // shadows
  public string _sGameObjBackground;
  public string _sGameObjCharacters;

  // subString in GalleryReference
  public string _sStaticGameObjName;
  // spliter for tiles values (coding, decoding)
  public string _sSeparator;

  // sprite names for tyles loading
  public string _sWorldSpriteNameD;
  public string _sWorldSpriteNameL;
  public string _sWorldSpriteNameS;

  // tile for creating new world
  public string _sWorldBlockName;

  // vector3 scale for tiles
  public Vector3 _v3Scale;
  // vector3 inverse scale for tiles
  public Vector3 _v3ScaleInv;

  public Vector3 _v3ScaleBase;
  public Vector3 _v3ScaleLocal;

  public Vector3 _v3ScaleBaseS;
  public Vector3 _v3ScaleLocalS;

  public Color _cShadow;
}
