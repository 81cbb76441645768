/*
 * A tool that dumps level data. Setting _bExport true makes the next Update load levels 1 to 200
 * through the object named "3.ConfigManager" for the current mode, append each level's element
 * values to one bracketed string and log that string. The flag flips back to false, so each toggle
 * runs the export once.
 */
using UnityEngine;
using SimpleJSON;

public class ExportLevels : MonoBehaviour {

	public bool _bExport;

	private int _iActualLevel;
	private int _iTotalLevels;

	private JSONClass _jNewLevel;

	private ConfigManager _confManager;
	private string _sExport;

	void Start () {
		initVars();
	}

	private void initVars()
	{
		_bExport = false;
		_iActualLevel = 0;
		_iTotalLevels = 200;

		// GameObject.Find returns null when no object has this name, and the GetComponent call
		// that follows then throws.
		_confManager = GameObject.Find("3.ConfigManager").transform.GetComponent<ConfigManager>();
		_sExport = "[";

		if(!_confManager._bIsInited)
			_confManager.Init ();
	}

	// Update is called once per frame
	void Update ()
	{
		updateExport();
	}

	private void updateExport()
	{
		if(!_bExport)	
			return;
		startExport ();
	}

	private void startExport()
	{
		// Clearing the flag here makes the export run once per toggle, not on every frame.
		_bExport = !_bExport;
		_sExport = "[";

		for(int i = 1; i <= _iTotalLevels; i++)
		{
			Debug.Log("path: " + getLevelPath(i));
			// The second argument false is passed straight through to loadLevelWithPath.
			createJSON(_confManager.loadLevelWithPath(getLevelPath(i), false), i);
		}

		_sExport += "]";

		Debug.Log(_sExport);
	}

	private string getLevelPath(int _iLevel)
	{
		string _sLevelPath = string.Empty;
		// Inverse of the 20-per-stage rule, e.g. level 45 gives stage ((44)/20)+1 = 3, path
		// "03/levelc45" in challenge.
		int _iStage = ((_iLevel - 1) / 20) + 1;
		if(ChangeMode.instance._emode == ChangeMode.mode.challenge)
		{
			if(_iStage < 10)
				return ("0" + _iStage + "/levelc" + _iLevel);
			else
				return (_iStage + "/levelc" + _iLevel);
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.swap)
		{
			if(_iStage < 10)
				return ("0" + _iStage + "/levels" + _iLevel);
			else
				return (_iStage + "/levels" + _iLevel);
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			if(_iStage < 10)
				return ("0" + _iStage + "/levelr" + _iLevel);
			else
				return (_iStage + "/levelr" + _iLevel);
		}

		// Any mode other than the three listed returns the empty path.
		return _sLevelPath;
	}

	private void createJSON(LevelConfig _configLevel, int _iLvlId)
	{
		string _sRow = string.Empty;

		_sRow = "[ ";
		// Each level becomes one row of enum values cast to int; for example, elements 1 and 4
		// give "[ 1, 4],\n".
		for(int i = 0; i < _configLevel._eElements.Length; i++)
		{
			if(i == _configLevel._eElements.Length - 1)
			{
				// The last level gets no trailing comma.
				if(_iLvlId != _iTotalLevels)
					_sRow += (int)(_configLevel._eElements[i]) + "],\n";
				else
					_sRow += (int)(_configLevel._eElements[i]) + "]";
			}
			else
			{
				_sRow += (int)(_configLevel._eElements[i]) + ", ";
			}
		}

		_sExport += _sRow;
	}
}
