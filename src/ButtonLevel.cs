/*
 * Drives one level-select button. It works out the absolute level number from its own object name
 * and its parent's name, then loads that level's completed and unlocked flags for the current
 * mode. From those flags it sets the lock and unlock children, the check mark and the background
 * color. Init must run its steps in order, because initButtonProperty writes to the font mesh that
 * initButtonGraphicsComponents fetched, and prepareGraphics reads the flags that loadProperty set.
 * A mode-change delegate calls ReloadProperty, which runs the load and redraw steps again.
 */
using UnityEngine;

public class ButtonLevel : Button
{
	public ButtonLevelComponents _components;

	private int _iLevelNum;
	private int _iLevelStage;

	private bool _bUnlocked;
	private bool _bCompleted;

	private tk2dSprite _tk2dSprButtonBg;
	private tk2dSprite _tk2dSprButtonLock;
	private tk2dSprite _tk2dSprButtonCheck;

	private EasyFontTextMesh _fntLevelNum;

	
	public void Init()
	{
		InitComponents();
		initButtonGraphicsComponents();
		initButtonProperty();
		// Registered before loadProperty, so every later mode switch repeats the load and redraw
		// for this button.
		ChangeMode.instance.onChangeModeDelegate += ReloadProperty;
		loadProperty();
		prepareGraphics();
	}

	private void initButtonGraphicsComponents()
	{
		// These assignments overwrite whatever colors were set on the shared components object in
		// the inspector.
		_components._cCompleted = new Color(0.368628f, 0.776470f, 0.305882f);
		_components._cUnlocked = new Color(0.368628f, 0.776470f, 1f);
		_components._cLocked = new Color(0.309803f, 0.313725f, 0.309803f);

		_tk2dSprButtonBg = _components._goButtonBg.GetComponent<tk2dSprite>();

		_fntLevelNum = _components._goButtonLabel.GetComponent<EasyFontTextMesh>();
	}

	private void initButtonProperty()
	{
		int iLevelNum, iLevelStage;
		// Only the text before the first '.' is parsed, so a parent named "3.Something" gives
		// stage 3; a name that does not parse leaves the value at 0.
		int.TryParse(gameObject.transform.parent.name.Split('.')[0], out iLevelStage);
		int.TryParse(gameObject.name.Split('.')[0], out iLevelNum);

		_iLevelStage = iLevelStage;
		// Each stage holds 20 levels: stage 3 with button "5.x" gives (2 * 20) + 5 = 45, while a
		// stage that fails to parse (0) gives 5 - 20 = -15.
		_iLevelNum = ((_iLevelStage - 1) * 20) + iLevelNum; // accurate level number

		_fntLevelNum.Text = string.Empty + _iLevelNum;
	}

	private void loadProperty()
	{
		// All three listed modes read the same per-level keys; any other mode leaves the flags
		// from the previous load unchanged.
		if(ChangeMode.instance._emode == ChangeMode.mode.challenge)
		{
			_bCompleted = SelectionData.LoadLevelCompleted (_iLevelNum);
			_bUnlocked = SelectionData.LoadLevelUnlocked (_iLevelNum);
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.swap)
		{
			_bCompleted = SelectionData.LoadLevelCompleted (_iLevelNum);
			_bUnlocked = SelectionData.LoadLevelUnlocked (_iLevelNum);
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			_bCompleted = SelectionData.LoadLevelCompleted (_iLevelNum);
			_bUnlocked = SelectionData.LoadLevelUnlocked (_iLevelNum);
		}
	}
	
	public void prepareGraphics()
	{
		transform.localScale = new Vector3(0.8f, 0.8f, 1f);

		if(_bUnlocked)
		{
			unlockLevel();

			if(_bCompleted)	showCheck();
			else	hideCheck();
		}
		else
		{
			// Level 1 is unlocked and saved the first time it shows as locked, so a fresh save
			// starts with one playable level.
			if(_iLevelNum == 1)
			{
				SelectionData.SaveLevelUnlocked (_iLevelNum);
				_bUnlocked = true;
				unlockLevel();
				hideCheck();
			}
			else
				lockLevel();
		}

		// Runs after the branches so the level 1 case, which has just set _bUnlocked, gets the
		// unlocked color.
		setLevelColor();
	}

	public void ReloadProperty()
	{
		loadProperty();
		prepareGraphics();
	}

	private void showCheck()
	{
		// The check mark is shown and hidden through its scale, and its active state is left
		// alone.
		_components._goButtonCheck.transform.localScale = Vector3.one;
	}

	private void hideCheck()
	{
		_components._goButtonCheck.transform.localScale = Vector3.zero;
	}

	public int GetLevelNum()
	{
		return _iLevelNum;
	}

	public string GetLevelPath()
	{
		// Builds "SS/level?N", with the stage zero-padded below 10 and a letter that depends on
		// the mode: swap, stage 3, level 45 gives "03/levels45". An unlisted mode gives an empty
		// string.
		if(ChangeMode.instance._emode == ChangeMode.mode.swap)
		{
			if(_iLevelStage < 10)
				return ("0" + _iLevelStage + "/levels" + _iLevelNum);
			else
				return (_iLevelStage + "/levels" + _iLevelNum);
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			if(_iLevelStage < 10)
				return ("0" + _iLevelStage + "/levelr" + _iLevelNum);
			else
				return (_iLevelStage + "/levelr" + _iLevelNum);
		}
		else if(ChangeMode.instance._emode == ChangeMode.mode.challenge)
		{
			if(_iLevelStage < 10)
				return ("0" + _iLevelStage + "/levelc" + _iLevelNum);
			else
				return (_iLevelStage + "/levelc" + _iLevelNum);
		}

		return string.Empty;
	}

	public bool IsUnlocked()
	{
		return _bUnlocked;
	}

	public bool IsCompleted()
	{
		return _bCompleted;
	}

	private void setLevelColor()
	{
		if(_bUnlocked)
		{
			if(_bCompleted)
			{
				_tk2dSprButtonBg.color = _components._cCompleted;
			}
			else
			{
				_tk2dSprButtonBg.color = _components._cUnlocked;
			}
		}
		else
		{
			_tk2dSprButtonBg.color = _components._cLocked;
		}
	}

	private void lockLevel()
	{
		_components._goButtonUnlock.SetActive(false);
		_components._goButtonLock.SetActive(true);
	}

	private void unlockLevel()
	{
		_components._goButtonLock.SetActive(false);
		_components._goButtonUnlock.SetActive(true);
	}
}
