/*
 * Copies application-wide settings from a ScriptableObject asset into this component's properties
 * so other components can read them at run time. loadConfig loads AppConfigData from Resources at
 * a fixed path and assigns each property from the matching asset field. Until it runs, the
 * properties stay null or zero. ConfigManager.load calls it first, because GameConfig.loadConfig
 * and ConfigManager.loadTexts read the game-config and text-config paths from here.
 * ConfigManager.loadLevelWithPath reads the per-mode level paths.
 */
using UnityEngine;

public class AppConfig : MonoBehaviour {

  /// <summary>
  /// Holds the asset returned by the last loadConfig call.
  /// </summary>
  private AppConfigData _scrData;

  public AppConfig() {}

  public int _iSecurity { get; set; }

  public string _sApplicationName { get; set; }
  public string _sApplicationReleaseVersion { get; set; }
  public string _sApplicationBuildVersion { get; set; }

  public string _sSecurity { get; set; }
  public string _sSecurityVector { get; set; }

  // "CHALLENGE" MODE
  public string _sLevelType_challenge { get; set; }

  /// <summary>
  /// Each of the three modes (challenge, swap, reverse) has the same nine properties, so a change
  /// to one group usually needs the matching change in the other two groups and in loadConfig.
  /// </summary>
  public string _sSaveScore_challenge { get; set; }
  public string _sSaveLevel_challenge { get; set; }
  public string _sSaveActualStoryLevel_challenge { get; set; }
  public string _sSaveActualScoreLevel_challenge { get; set; }

  public string _sPathClassicLevelEditor_challenge { get; set; }
  public string _sPathClassicLevelDevice_challenge { get; set; }

  /// <summary>
  /// ConfigManager.loadLevelWithPath puts the active mode's Device path in front of a level name:
  /// the Classic path when its classic flag is set, otherwise this one.
  /// </summary>
  public string _sPathLevelEditor_challenge { get; set; }
  public string _sPathLevelDevice_challenge { get; set; }


  // "COLOR SWAP" MODE
  public string _sLevelType_swap { get; set; }

  public string _sSaveScore_swap { get; set; }
  public string _sSaveLevel_swap { get; set; }
  public string _sSaveActualStoryLevel_swap { get; set; }
  public string _sSaveActualScoreLevel_swap { get; set; }

  public string _sPathClassicLevelEditor_swap { get; set; }
  public string _sPathClassicLevelDevice_swap { get; set; }

  public string _sPathLevelEditor_swap { get; set; }
  public string _sPathLevelDevice_swap { get; set; }


  // "REVERSE" MODE
  public string _sLevelType_reverse { get; set; }

  public string _sSaveScore_reverse { get; set; }
  public string _sSaveLevel_reverse { get; set; }
  public string _sSaveActualStoryLevel_reverse { get; set; }
  public string _sSaveActualScoreLevel_reverse { get; set; }

  public string _sPathClassicLevelEditor_reverse { get; set; }
  public string _sPathClassicLevelDevice_reverse { get; set; }

  public string _sPathLevelEditor_reverse { get; set; }
  public string _sPathLevelDevice_reverse { get; set; }


  // OTHER
  public string _sPathGameConfigEditor { get; set; }
  public string _sPathGameConfigDevice { get; set; }

  public string _sPathLevelConfigEditor { get; set; }
  public string _sPathLevelConfigDevice { get; set; }

  public string _sPathConfigTextsEditor { get; set; }
  public string _sPathConfigTextsDevice { get; set; }

  /// <summary>
  /// Loads the asset at Resources path "Configs/_configApp" and copies its fields into the
  /// properties. The asset must exist and be an AppConfigData. Otherwise the as cast gives null,
  /// and the first field read throws a NullReferenceException, leaving every property unset.
  /// </summary>
  [SerializeField]
  public void loadConfig() {
    _scrData = Resources.Load("Configs/_configApp",typeof(AppConfigData)) as AppConfigData;

    _iSecurity = _scrData._iSecurity;

    _sApplicationName = _scrData._sApplicationName;
    _sApplicationReleaseVersion = _scrData._sApplicationReleaseVersion;
    _sApplicationBuildVersion = _scrData._sApplicationBuildVersion;

    _sSecurity = _scrData._sSecurity;
    _sSecurityVector = _scrData._sSecurityVector;

    // "CHALLENGE" MODE
    _sLevelType_challenge = _scrData._sLevelType_challenge;

    _sSaveScore_challenge = _scrData._sSaveScore_challenge;

    _sSaveLevel_challenge = _scrData._sSaveLevel_challenge;
    _sSaveActualStoryLevel_challenge = _scrData._sSaveActualStoryLevel_challenge;

    _sSaveActualScoreLevel_challenge = _scrData._sSaveActualScoreLevel_challenge;

    // The asset names these level paths with "Levels" while the properties use "Level", so the
    // mapping is kept by hand for each mode.
    _sPathLevelEditor_challenge = _scrData._sPathLevelsEditor_challenge;
    _sPathLevelDevice_challenge = _scrData._sPathLevelsDevice_challenge;

    _sPathClassicLevelEditor_challenge = _scrData._sPathClassicLevelEditor_challenge;
    _sPathClassicLevelDevice_challenge = _scrData._sPathClassicLevelDevice_challenge;


    // "COLOR SWAPE" MODE
    _sLevelType_swap = _scrData._sLevelType_swap;

    _sSaveScore_swap = _scrData._sSaveScore_swap;

    _sSaveLevel_swap = _scrData._sSaveLevel_swap;
    _sSaveActualStoryLevel_swap = _scrData._sSaveActualStoryLevel_swap;

    _sSaveActualScoreLevel_swap = _scrData._sSaveActualScoreLevel_swap;

    _sPathLevelEditor_swap = _scrData._sPathLevelsEditor_swap;
    _sPathLevelDevice_swap = _scrData._sPathLevelsDevice_swap;

    _sPathClassicLevelEditor_swap = _scrData._sPathClassicLevelEditor_swap;
    _sPathClassicLevelDevice_swap = _scrData._sPathClassicLevelDevice_swap;


    // "REVERSE" MODE
    _sLevelType_reverse = _scrData._sLevelType_reverse;

    _sSaveScore_reverse = _scrData._sSaveScore_reverse;

    _sSaveLevel_reverse = _scrData._sSaveLevel_reverse;
    _sSaveActualStoryLevel_reverse = _scrData._sSaveActualStoryLevel_reverse;

    _sSaveActualScoreLevel_reverse = _scrData._sSaveActualScoreLevel_reverse;

    _sPathLevelEditor_reverse = _scrData._sPathLevelsEditor_reverse;
    _sPathLevelDevice_reverse = _scrData._sPathLevelsDevice_reverse;

    _sPathClassicLevelEditor_reverse = _scrData._sPathClassicLevelEditor_reverse;
    _sPathClassicLevelDevice_reverse = _scrData._sPathClassicLevelDevice_reverse;


    // OTHER
    _sPathGameConfigEditor = _scrData._sPathConfigGameEditor;
    _sPathGameConfigDevice = _scrData._sPathConfigGameDevice;

    _sPathLevelConfigEditor = _scrData._sPathConfigLevelEditor;
    _sPathLevelConfigDevice = _scrData._sPathConfigLevelDevice;

    _sPathConfigTextsEditor = _scrData._sPathConfigTextsEditor;
    _sPathConfigTextsDevice = _scrData._sPathConfigTextsDevice;
  }
}
