/*
 * Base for UI windows, which require an Animation component. It keeps an ArrayList of registered
 * AudioVideoComponent elements. The default Init, Show and Hide only write a log line, and
 * Activate and Deactivate toggle the object. InitWithElements must run before any register, lookup
 * or show call, because it is the only place the list is created.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Animation))]
public class Window : AudioVideoComponent {

	public bool _bEnableMusicComponents;
	public ArrayList _alWindowElements;

	public virtual void Init()
	{
		Util.WriteLog(GetType().ToString(), "Init()", "method Show must be overrided");
	}

	public virtual void InitWithElements()
	{
		_alWindowElements = new ArrayList();
	}

	public virtual void Show()
	{
		Util.WriteLog(GetType().ToString(), "Show()", "method Show must be overrided");
	}
	
	public virtual void Hide()
	{
		Util.WriteLog(GetType().ToString(), "Hide()", "method Show must be overrided");
	}
	
	public virtual void Activate()
	{
		gameObject.SetActive(true);
	}
	
	public virtual void Deactivate()
	{
		gameObject.SetActive(false);
	}

	public void RegisterAnimationElement(AudioVideoComponent _avElement)
	{
		_alWindowElements.Add(_avElement);
	}

	public void RemoveAnimationElement(AudioVideoComponent _avElement)
	{
		_alWindowElements.Remove(_avElement);
	}

	public void ClearAnimationElements()
	{
		_alWindowElements.Clear();
	}

	public ArrayList GetAllAnimationElements()
	{
		return _alWindowElements;
	}

	public AudioVideoComponent GetComponentByName(string _sName)
	{
		for(int i = 0; i < _alWindowElements.Count; i++)
		{
			// The as cast yields null for entries that are not an AudioVideoComponent, and those
			// entries are skipped.
			AudioVideoComponent _avElement = _alWindowElements[i] as AudioVideoComponent;
			if(_avElement != null)
			{
				// Returns the first match in registration order when several elements share a
				// name.
				if(_avElement.name.Equals (_sName))
					return _avElement;
			}
		}

		return null;
	}

	public AudioVideoComponent GetComponentByID(int _iID)
	{
		// Any index outside 0 to Count - 1 returns null instead of throwing.
		if(_iID < 0 || _iID >= _alWindowElements.Count)
			return null;

		return _alWindowElements[_iID] as AudioVideoComponent;
	}

	public void ShowAllElements()
	{
		for(int i = 0; i < _alWindowElements.Count; i++)
		{
			AudioVideoComponent _avElement = _alWindowElements[i] as AudioVideoComponent;
			if(_avElement != null)
			{
				_avElement.ShowWithDelay();
			}
		}
	}
}
