/*
 * Holds localized UI strings in a language-by-text table built from a TextConfigData asset.
 * loadConfig must run first: it stores the asset, picks a language index from the system language,
 * and copies each per-language array into the row named by its _TEXT_ constant. An entry may carry
 * a font size after '~'. getString returns the part before it, getFullString returns the whole
 * entry, and getTextHeight parses the part after it. Missing or empty entries return "NaN".
 */
using UnityEngine;

public class TextConfig : MonoBehaviour {

	public const int _LANG_SK	= 0;
	public const int _LANG_EN	= 1;
	public const int _LANG_DE	= 2;
	public const int _LANG_FR	= 3;
	public const int _LANG_PT	= 4;
	public const int _LANG_ES	= 5;
	public const int _LANG_IT	= 6;
	
	/// <summary>
	/// Used only as the upper bound for the language check in the getters.
	/// </summary>
	private const int _LANG_TOTAL	= 7;
	
	public const int _TEXT_RESTART				= 0;
	public const int _TEXT_INSTRUCTIONS			= 1;
	public const int _TEXT_PAUSE				= 2;
	public const int _TEXT_CONTROLS_TOUCH		= 3;
	public const int _TEXT_REALLY_QUIT			= 4;
	public const int _TEXT_LEVEL				= 5;
	public const int _TEXT_LEVELS				= 6;
	public const int _TEXT_SHOP					= 7;
	public const int _TEXT_GAME_OVER			= 8;
	public const int _TEXT_NEW_RECORD			= 9;
	public const int _TEXT_WIN					= 10;
	public const int _TEXT_LOSE					= 11;
	public const int _TEXT_BEST_SCORE			= 12;
	public const int _TEXT_RULES				= 13;
	public const int _TEXT_UNLOCKED_ALL			= 14;
	public const int _TEXT_ATCHIEVEMENT_ALL		= 15;
	public const int _TEXT_LEVEL_LOCKED			= 16;
	public const int _TEXT_NO_STARS				= 17;
	public const int _TEXT_GAMEMODES			= 18;
	
	public const int _TEXT_CHALLENGES			= 20;
	public const int _TEXT_COLORSWAP			= 21;
	public const int _TEXT_REVERSE				= 22;
	
	public const int _TEXT_TOTAL				= 23;
	
	/// <summary>
	/// Stays at -1 until loadConfig sets it from the system language.
	/// </summary>
	private int		_iDeviceLanguage				= -1;
	private bool	_bInited						= false;
	
	private string[,]			_sAllTexts;
	private TextConfigData		_configTexts;
	
	/*
	 * Init
	 */	
	void Start()
	{
	}
	 
	public void init()
	{	
	}
	
	/*
	 * Funkcie pre texty v texbuloch
	 */
	 
	// inicializacia defaultneho jazyka
	private void initDeviceLanguage() 
	{
		// Unlisted languages fall back to English. Some listed ones map to another table: Slovak
		// to English and Dutch to German.
		switch (Application.systemLanguage.ToString())
		{
			case "Slovak":
				_iDeviceLanguage	= TextConfig._LANG_EN;
				break;
			case "English":
				_iDeviceLanguage	= TextConfig._LANG_EN;
				break;
			case "Dutch":
				_iDeviceLanguage	= TextConfig._LANG_DE;
				break;
			case "French":
				_iDeviceLanguage	= TextConfig._LANG_FR;
				break;
			case "German":
				_iDeviceLanguage	= TextConfig._LANG_DE;
				break;
			case "Italian":	
				_iDeviceLanguage	= TextConfig._LANG_IT;
				break;
			case "Portuguese":
				_iDeviceLanguage	= TextConfig._LANG_PT;
				break;
			case "Spanish":
				_iDeviceLanguage	= TextConfig._LANG_ES;
				break;
			default:		
				_iDeviceLanguage	= TextConfig._LANG_EN;
				break;
		}
	}
	
	private void initVar() 
	{
		if(_configTexts == null)
		{
			Debug.Log("_configTexts: null");	
		}
		// iteracia jazykov
		_sAllTexts	= new string[_configTexts._iTotalSupportLanguages, _configTexts._iTotoalTexts];
		// The table size comes from the asset's counts. Each array needs at least
		// _iTotalSupportLanguages entries, and _iTotoalTexts must exceed 23 for the _TEXT_TOTAL
		// row to fit.
		for(int a = 0 ; a < _configTexts._iTotalSupportLanguages ; a++)
		{	
			// iteracia textov
			_sAllTexts[a, TextConfig._TEXT_RESTART]  				= _configTexts._sRestart[a];
			_sAllTexts[a, TextConfig._TEXT_INSTRUCTIONS] 			= _configTexts._sInstructions[a];
			_sAllTexts[a, TextConfig._TEXT_PAUSE] 					= _configTexts._sPause[a];
			_sAllTexts[a, TextConfig._TEXT_CONTROLS_TOUCH] 			= _configTexts._sControlsTouch[a];
			_sAllTexts[a, TextConfig._TEXT_REALLY_QUIT] 			= _configTexts._sReallyQuit[a];
			_sAllTexts[a, TextConfig._TEXT_LEVEL] 					= _configTexts._sLevel[a];
			_sAllTexts[a, TextConfig._TEXT_LEVELS] 					= _configTexts._sLevels[a];
			_sAllTexts[a, TextConfig._TEXT_SHOP] 					= _configTexts._sShop[a];
			_sAllTexts[a, TextConfig._TEXT_GAME_OVER] 				= _configTexts._sGameOver[a];
			_sAllTexts[a, TextConfig._TEXT_NEW_RECORD] 				= _configTexts._sNewRecord[a];
			_sAllTexts[a, TextConfig._TEXT_WIN] 					= _configTexts._sWin[a];
			_sAllTexts[a, TextConfig._TEXT_LOSE] 					= _configTexts._sLose[a];
			_sAllTexts[a, TextConfig._TEXT_BEST_SCORE] 				= _configTexts._sBestScore[a];
			_sAllTexts[a, TextConfig._TEXT_RULES] 					= _configTexts._sRules[a];
			_sAllTexts[a, TextConfig._TEXT_UNLOCKED_ALL] 			= _configTexts._sUnlockAllCharacters[a];
			_sAllTexts[a, TextConfig._TEXT_LEVEL_LOCKED] 			= _configTexts._sLevelLocked[a];
			_sAllTexts[a, TextConfig._TEXT_NO_STARS] 				= _configTexts._sNoStars[a];
			_sAllTexts[a, TextConfig._TEXT_GAMEMODES] 				= _configTexts._sGameModes[a];
			_sAllTexts[a, TextConfig._TEXT_CHALLENGES] 				= _configTexts._sChallenges[a];
			_sAllTexts[a, TextConfig._TEXT_COLORSWAP] 				= _configTexts._sColorSwap[a];
			_sAllTexts[a, TextConfig._TEXT_REVERSE] 				= _configTexts._sReverse[a];
			_sAllTexts[a, TextConfig._TEXT_TOTAL] 					= _configTexts._sTotal[a];
		}
	}
	/*
	 * Funkcie pre nacitanie vsektych textov ku hre
	 */
	[SerializeField]
	public void loadConfig(TextConfigData _dataTexts) 
	{
		if(!_bInited)
			init();
		
		_bInited = true;
		// The asset is stored, then the language is chosen, then the table is built. The getters
		// read that table, so they need this call first.
		_configTexts		= _dataTexts;
		
		//nastavenie jazyka
		initDeviceLanguage();	
		initVar();
	}
	
	/// <summary>
	/// Reads the device-language entry and returns the text before the first '~'. For example,
	/// "Pause~42" returns "Pause", and an empty entry returns "NaN".
	/// </summary>
	public string getString( int _iTxtIdx) 
	{
		if(!_bInited)
			init();
		
		string _sText	= "NaN"; 
		
		if(_iDeviceLanguage > TextConfig._LANG_TOTAL)
			return _sText;
		
		if(_iTxtIdx > TextConfig._TEXT_TOTAL)
			return _sText;
		
		if(string.IsNullOrEmpty(_sAllTexts[_iDeviceLanguage,_iTxtIdx]))
			return _sText;
		
		_sText					= _sAllTexts[_iDeviceLanguage,_iTxtIdx];
		
		string [] _sTmp	  		= _sText.Split('~');
		
		return _sTmp[0];
	}

	/// <summary>
	/// Same as getString, but for a language index given by the caller.
	/// </summary>
	public string getString( int _iTxtIdx, int _iLanguage) 
	{
		if(!_bInited)
			init();
		
		string _sText	= "NaN"; 
		
		if(_iLanguage > TextConfig._LANG_TOTAL)
			return _sText;
		
		if(_iTxtIdx > TextConfig._TEXT_TOTAL)
			return _sText;
		
		if(string.IsNullOrEmpty(_sAllTexts[_iLanguage,_iTxtIdx]))
			return _sText;
		
		_sText					= _sAllTexts[_iLanguage,_iTxtIdx];
		
		string [] _sTmp	  		= _sText.Split('~');
		
		return _sTmp[0];
	}
	
	/// <summary>
	/// Keeps any '~' suffix, which getTextHeight needs.
	/// </summary>
	public string getFullString( int _iTxtIdx) 
	{
		if(!_bInited)
			init();
		
		string _sText	= "NaN"; 
		
		if(_iDeviceLanguage > TextConfig._LANG_TOTAL)
			return _sText;
		
		if(_iTxtIdx > TextConfig._TEXT_TOTAL)
			return _sText;
		
		if(string.IsNullOrEmpty(_sAllTexts[_iDeviceLanguage,_iTxtIdx]))
			return _sText;
		
		_sText					= _sAllTexts[_iDeviceLanguage,_iTxtIdx];
	
		return _sText;
	}
	
	/// <summary>
	/// The size is the float after the first '~'. With no '~', or a number that does not parse, it
	/// stays 0. For example, "Pause~42" gives 42, and "NaN" gives 0.
	/// </summary>
	public float getTextHeight(int _iTmpIdx) 
	{
		if(!_bInited)
			init();
		
		float _fTxtSize			= 0.0f;
		
		string _sTmp 			= getFullString(_iTmpIdx);
		
		if(!_iTmpIdx.Equals("NaN")) 
		{				
			string [] _sTmp2	= _sTmp.Split('~');
			
			if(_sTmp2.Length > 1)
			{
				float.TryParse(_sTmp2[1].ToString(),out _fTxtSize);
			}
		}
		
		return _fTxtSize;
	}
}
