/*
 * A menu navigation button. Init calls the base InitComponents and then checks for the sound
 * button: only the object named "2.BtnSounds" reads the saved music setting and picks its icon
 * sprite. InitAsTxtBtn stores a text config before running Init.
 */
using UnityEngine;

public class ButtonNavigation : Button {

	public GameObject _goSprBtn;

	private bool _bIamTextBtn;
	private bool _bSoundEnabled;
	
	private TextConfig _configText;

	private tk2dSprite _tk2dSprBtn;

	public void Init()
	{
		InitComponents();
		initSoundButton();
	}

	public void InitAsTxtBtn(TextConfig _configTxt)
	{
		_configText = _configTxt;
		Init();
	}

	private void initTextComponents()
	{

	}

	private void initSoundButton()
	{
		if(!name.Equals("2.BtnSounds"))	
			return;

		_bSoundEnabled = SelectionData.LoadMusicSettings();
		_tk2dSprBtn = _goSprBtn.GetComponent <tk2dSprite>();

		if(_bSoundEnabled)	
			SoundOn();
		else	
			SoundOff();
	}

	/// <summary>
	/// Needs initSoundButton to have run on this object, since only that step fetches _tk2dSprBtn.
	/// </summary>
	public void SoundOn()
	{
		_tk2dSprBtn.SetSprite("icons/0");
	}

	public void SoundOff()
	{
		_tk2dSprBtn.SetSprite("icons/1");
	}

	public void ShowMe()
	{
		Show();
	}
	
	public void HideMe()
	{
		Hide();
	}
}
