/*
 * Logs level layouts or translated texts to the Unity console, so they can be copied out by hand.
 * Setting either inspector flag makes Update fetch the AppController from the scene, clear the
 * flag and run one export. Both exports read through that controller's config manager, so Init
 * must set _appController before either export runs.
 */
using System;
using UnityEngine;

public class JavaExporter : MonoBehaviour 
{
	private AppController _appController;

	public int _iTotalLevels = 15;
	private LevelConfig _configLevel;
	private TextConfig _configText;

	public int _iActualLevels;

	public string _sPathLevels = "Assets/Resources/Levels/Stage_J2ME/levels";
	public string _sFinalPath;

	public bool _bExportLevels;
	public bool _bExportTexts;

	public void Init(AppController _AppController)
	{
		_appController = _AppController;	
	}

	void Update () 
	{
		if(_bExportLevels)
		{
			Init (GameObject.Find ("1.AppController").GetComponent<AppController>());
			// Clearing the flag before exporting means a single tick in the Inspector triggers one
			// export, not one every frame.
			_bExportLevels = !_bExportLevels;
			StartExportLevels(); 
		}

		if(_bExportTexts)
		{
			Init (GameObject.Find ("1.AppController").GetComponent<AppController>());
			_bExportTexts = !_bExportTexts;
			StartExportTexts(); 
		}
	}

	// Logs the element layout of levels 1 to _iTotalLevels of _sPathLevels, a row each as
	// ExportLevels writes them.
	public void StartExportLevels()
	{
		string _result = string.Empty;
		for(_iActualLevels = 1; _iActualLevels <= _iTotalLevels; _iActualLevels++)
		{
			_sFinalPath = _sPathLevels + _iActualLevels;
			_configLevel = _appController.GetConfigManager().loadLevelWithPathForJ2ME(_sFinalPath);

			_result += "[ ";
			// Elements {2, 0, 5} become "[ 2, 0, 5]": a comma follows every element but the last,
			// and the last one closes the bracket.
			for(int i = 0; i < _configLevel._eElements.Length; i++)
			{
				_result += (int)_configLevel._eElements[i] + ((i < _configLevel._eElements.Length - 1) ? ", " : "]");
			}
			// The comma and newline go only between rows, so no separator follows the last level.
			if(_iActualLevels < _iTotalLevels)
				_result += ",\n";
		}
		Debug.Log(_result);
	}

	public void StartExportTexts()
	{
		// The config manager's Init runs before _confText is read.
		_appController.GetConfigManager().Init();
		_configText = _appController.GetConfigManager()._confText;

		string[] _langBegin = new string[7];
		string[] _langEnd = new string[7];
		// The id and index attributes are written empty.
		string _beginStr = "\n\t<string id=\"\" index=\"\">" ;
		string _endStr = "\n\t</string>\n";
		string _result = string.Empty;
		_langBegin[0] = "\n\t\t<sk>";
		_langEnd[0] = "</sk>";

		_langBegin[1] = "\n\t\t<en>";
		_langEnd[1] = "</en>";

		_langBegin[2] = "\n\t\t<de>";
		_langEnd[2] = "</de>";

		_langBegin[3] = "\n\t\t<fr>";
		_langEnd[3] = "</fr>";

		_langBegin[4] = "\n\t\t<pt>";
		_langEnd[4] = "</pt>";

		_langBegin[5] = "\n\t\t<es>";
		_langEnd[5] = "</es>";

		_langBegin[6] = "\n\t\t<it>";
		_langEnd[6] = "</it>";

		for(int i = 0; i < TextConfig._TEXT_TOTAL; i++) 
		{
			_result += _beginStr;

			// j starts at 1, so the sk tag at index 0 is never written; only languages 1 to 6 are
			// exported.
			for (int j = 1; j < 7; j++) 
			{
				if (i==15 || i==19) 
				{
					// TextConfig fills neither 15 nor 19, so their entries are only empty string
					// elements.
					continue;
				}
				_result += _langBegin[j];
				// Newlines become spaces so each translation stays on the line of its tag.
				_result += _configText.getString(i,j).Replace("\n"," ");
				_result += _langEnd[j];
			}

			_result += _endStr;
		}
		Debug.Log(_result);
	}
}
