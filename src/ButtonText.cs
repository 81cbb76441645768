/*
 * A text button whose behaviour depends on the inspector-chosen type. Init calls the base
 * InitComponents and then fetches the label mesh, plus a sprite for checkbox buttons.
 */
using UnityEngine;

[System.Serializable]
public class ButtonTextComponent
{
	public GameObject _goBtnSprite;
	public GameObject _goFntBtnName;
}

public class ButtonText : Button 
{
	/// <summary>
	/// Text buttons are 0, and the other two values follow in the order listed.
	/// </summary>
	public enum eButtonType	{_eTextButton = 0, _eTextCheckBoxButton, _eTextToogleButton} 

	public eButtonType 		_eBtnType;
	public ButtonTextComponent _component;
	
	// toogle button or toogle sounds
	public string			_sCheckBoxNameOn;
	public string			_sCheckBoxNameOff;
	public string			_sToogleBtnNameOn;
	public string			_sToogleBtnNameOff;
	public Transform		_tPositionOn;
	public Transform		_tPositionOff;
	
	private TextConfig _configText;
	
	private EasyFontTextMesh _fntBtnName;
	private tk2dSprite _tk2dSprite;
	
	public void Init(TextConfig _config)
	{
		InitComponents();
		initButtonProperty();
	}
	
	private void initButtonProperty()
	{
		// Only the checkbox type fetches the sprite component; every other type leaves _tk2dSprite
		// unset.
		if(_eBtnType == eButtonType._eTextCheckBoxButton)			_tk2dSprite = _component._goBtnSprite.GetComponent<tk2dSprite>();
		else if(_eBtnType == eButtonType._eTextCheckBoxButton)		_tk2dSprite = _component._goBtnSprite.GetComponent<tk2dSprite>();
		else if(_eBtnType == eButtonType._eTextButton)				{ }
		
		// Every type needs _goFntBtnName assigned, because its EasyFontTextMesh is fetched
		// unconditionally.
		_fntBtnName = _component._goFntBtnName.GetComponent<EasyFontTextMesh>();
	}
	
}
