/*
 * Holds application settings as a ScriptableObject asset edited in the Unity inspector, with
 * Header attributes grouping the challenge, swap and reverse mode fields. AppConfig.loadConfig
 * reads it from Resources and copies the fields into its own properties.
 */
using UnityEngine;

public class AppConfigData : ScriptableObject {

  public int _iSecurity;

  public string _sApplicationName;
  public string _sApplicationReleaseVersion;
  public string _sApplicationBuildVersion;

  public string _sSecurity;
  public string _sSecurityVector;

  [Header("Challenge Mode")]
  public string _sLevelType_challenge;

  public string _sSaveScore_challenge;

  public string _sSaveLevel_challenge;
  public string _sSaveActualStoryLevel_challenge;

  public string _sSaveActualScoreLevel_challenge;

  /// <summary>
  /// Level folder prefixes, which AppConfig copies into properties named with "Level" instead of
  /// "Levels".
  /// </summary>
  public string _sPathLevelsEditor_challenge;
  public string _sPathLevelsDevice_challenge;

  public string _sPathClassicLevelEditor_challenge;
  public string _sPathClassicLevelDevice_challenge;


  [Header("Color Swap Mode")]
  public string _sLevelType_swap;

  public string _sSaveScore_swap;

  public string _sSaveLevel_swap;
  public string _sSaveActualStoryLevel_swap;

  public string _sSaveActualScoreLevel_swap;

  public string _sPathLevelsEditor_swap;
  public string _sPathLevelsDevice_swap;

  public string _sPathClassicLevelEditor_swap;
  public string _sPathClassicLevelDevice_swap;


  [Header("Reverse Mode")]
  public string _sLevelType_reverse;

  public string _sSaveScore_reverse;

  public string _sSaveLevel_reverse;
  public string _sSaveActualStoryLevel_reverse;

  public string _sSaveActualScoreLevel_reverse;

  public string _sPathLevelsEditor_reverse;
  public string _sPathLevelsDevice_reverse;

  public string _sPathClassicLevelEditor_reverse;
  public string _sPathClassicLevelDevice_reverse;


  [Header("Other")]
  public string _sPathConfigAppEditor;
  public string _sPathConfigAppDevice;

  public string _sPathConfigGameEditor;
  public string _sPathConfigGameDevice;

  public string _sPathConfigLevelEditor;
  public string _sPathConfigLevelDevice;

  public string _sPathConfigTextsEditor;
  public string _sPathConfigTextsDevice;

  public string _sPathLevelsEditor;
  public string _sPathLevelsDevice;
}
