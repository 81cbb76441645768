/*
 * Asset storing the localized strings. Each array holds one entry per language, indexed by
 * TextConfig's _LANG_ constants, and the two counts set the size of TextConfig's table.
 */
using UnityEngine;

public class TextConfigData : ScriptableObject {

	/// <summary>
	/// Both counts default to 0, so the asset must set them before TextConfig can use any text.
	/// </summary>
	public int _iTotalSupportLanguages		= 0;
	public int _iTotoalTexts				= 0;

	//slovenske texty
	public string _SK;
	public string _EN;
	public string _DE;
	public string _FR;
	public string _PT;
	public string _ES;
	public string _IT;
	
	/// <summary>
	/// An entry may end with '~' and a number, which TextConfig reads as the font size.
	/// </summary>
	public string[]	 _sRestart;
	public string[]	 _sInstructions;
	public string[]	 _sPause;
	public string[]	 _sControlsTouch;
	public string[]	 _sReallyQuit;
	public string[]	 _sLevel;
	public string[]	 _sLevels;
	public string[]	 _sShop;
	public string[]	 _sGameOver;
	public string[]	 _sNewRecord;
	public string[]	 _sWin;
	public string[]	 _sLose;
	public string[]	 _sBestScore;
	public string[]	 _sRules;
	public string[]	 _sGameModes;

	public string[]	 _sTotal;
	public string[]	 _sChallenges;
	public string[]	 _sColorSwap;
	public string[]	 _sReverse;
	
	public string[]	 _sAtchievementUnlocked;
	public string[]	 _sUnlockAllCharacters;
	public string[]	 _sLevelLocked;
	public string[]	 _sNoStars;
}
