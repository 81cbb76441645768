using UnityEngine;
using System.Collections;

/// <summary>
/// Base of every screen: keeps the AppController, staggers the show and hide delays of the
/// registered elements and shows or hides the screen after a delay.
/// </summary>
public class Scene : Window {

	public bool _bReverseAnimation;
	public float _fElementsDelay = 0.05f;

	protected AppController _appController;

	public virtual void Init(AppController _controller) {
		_appController = _controller;
		InitComponents();
		InitWithElements();
	}

	public void AutoSetShowElementsDelay() {
		for(int i = 0; i < _alWindowElements.Count; i++) {
			((AudioVideoComponent)_alWindowElements[i]).SetShowDelay(i * _fElementsDelay);
		}
	}

	public void AutoSetHideElementsDelay(bool _bReverse) {
		int _iCount = _alWindowElements.Count;
		for(int i = 0; i < _iCount; i++) {
			((AudioVideoComponent)_alWindowElements[i]).SetHideDelay((_bReverse ? _iCount - 1 - i : i) * _fElementsDelay);
		}
	}

	public void HideAllElements() {
		foreach(AudioVideoComponent _avElement in _alWindowElements) {
			_avElement.HideWithDelay();
		}
	}

	public override void Show() {
		PlayAnimationClipComponent(_animations._acShow);
	}

	public override void Hide() {
		PlayAnimationClipComponent(_animations._acHide);
	}

	/// <summary>
	/// The screen is active at once, so its coroutines can start, and shows after the delay; a
	/// deactivation still pending from an earlier hide is dropped.
	/// </summary>
	public virtual void ShowWithDealey(float _fDelay) {
		StopAllCoroutines();
		Activate();
		StartCoroutine(showAfter(_fDelay));
	}

	public virtual void HideWithDealey(float _fDelay) {
		StartCoroutine(hideAfter(_fDelay));
	}

	public virtual void HideAndDeactivate() {
		Hide();
		StartCoroutine(deactivateAfter(GetHideTime()));
	}

	IEnumerator showAfter(float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		Show();
	}

	IEnumerator hideAfter(float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		PlayAnimationClipComponent(_animations._acHide);
	}

	IEnumerator deactivateAfter(float _fDelay) {
		yield return new WaitForSeconds(_fDelay);
		Deactivate();
	}

	public float GetShowTime() {
		float _fTime = clipTime(_animations._acShow, 0f);
		foreach(AudioVideoComponent _avElement in _alWindowElements) {
			_fTime = Mathf.Max(_fTime, clipTime(_avElement._animations._acShow, _avElement._fShowDelay));
		}
		return _fTime;
	}

	public float GetHideTime() {
		float _fTime = clipTime(_animations._acHide, 0f);
		foreach(AudioVideoComponent _avElement in _alWindowElements) {
			_fTime = Mathf.Max(_fTime, clipTime(_avElement._animations._acHide, _avElement._fHideDelay));
		}
		return _fTime;
	}

	// An element without the clip takes no time.
	private float clipTime(AnimationClip _clip, float _fDelay) {
		return _clip == null ? 0f : _fDelay + _clip.length;
	}
}
