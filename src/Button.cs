/*
 * A button built on AudioVideoComponent that pairs press and release animations with matching
 * sounds. Show first activates an inactive object so that its show clip can run. Clicked only logs
 * in the parameterless form; the bool form also plays the click sound. The PlayAnimationClip and
 * PlayAudioClip wrappers forward to the base component methods.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Unity adds an Animation and an AudioSource with this component, so the GetComponent calls in
/// InitComponents find both.
/// </summary>
[RequireComponent(typeof (Animation), typeof (AudioSource))]
public class Button : AudioVideoComponent {

    /// <summary>
    /// This private flag is read only by the parameterless Pressed and Released; they play sound
    /// only when it is true.
    /// </summary>
    private bool _bEnableSounds;
    
    /// <summary>
    /// An inactive GameObject does not animate, so the object is switched on before the show clip
    /// is started.
    /// </summary>
    public virtual void Show() {
        if(!gameObject.activeSelf){
            Activate();
        }
        PlayAnimationClip(_animations._acShow);
    }

    public virtual void Hide() {
        PlayAnimationClip(_animations._acHide);      
    }

    public virtual void Pressed() {
        PlayAnimationClip(_animations._acPressed);
        if(_bEnableSounds) {
            PlayAudioClip(_sounds._acPressed);
        }
    }

    /// <summary>
    /// This overload lets the caller choose per call whether to play sound, ignoring
    /// _bEnableSounds.
    /// </summary>
    public virtual void Pressed(bool _bSoundsEnable) {
        PlayAnimationClip(_animations._acPressed);
        if(_bSoundsEnable) {
            PlayAudioClip(_sounds._acPressed);
        }
    }


    public virtual void Released() {
        PlayAnimationClip(_animations._acReleased);
        if(_bEnableSounds) {
            PlayAudioClip(_sounds._acReleased);
        }
    }

    public virtual void Released(bool _bSoundsEnable) {
        PlayAnimationClip(_animations._acReleased);
        if(_bSoundsEnable) {
            PlayAudioClip(_sounds._acReleased);
        }
    }

    public virtual void Clicked() {
        Util.WriteLog(GetType().ToString(), "Clicked()", "method Clicked be overrided");
    }

    /// <summary>
    /// Logs and then, if asked, plays only the click sound; no click animation is played here.
    /// </summary>
    public virtual void Clicked(bool _bSoundsEnable) {
        Util.WriteLog(GetType().ToString(), "Clicked(bool *)", "method Clicked be overrided");
        if(_bSoundsEnable) {
            PlayAudioClip(_sounds._acClicked);
        }
    }

    /// <summary>
    /// These four enable and disable hooks have empty bodies in this class.
    /// </summary>
    public virtual void EnableAnimationSource() {
    }

    public virtual void DisableAnimationSource() {
    }

    public virtual void EnableAudioSource() {
    }

    public virtual void DisableAudioSource() {
    }

    public virtual void Activate() {
        gameObject.SetActive(true);
    }

    public virtual void Deactivate() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The object must still be active when this is called so the coroutine can start; Deactivate
    /// then runs after _fDelay seconds.
    /// </summary>
    public virtual void DeactivateWithDelay(float _fDelay) {
        StartCoroutine(disableAfterSec(_fDelay));
    }

    IEnumerator disableAfterSec(float _fDelay) {
        yield return new WaitForSeconds(_fDelay);
        Deactivate();
    }

    public virtual void PlayAnimationClip(AnimationClip _clip) {
        PlayAnimationClipComponent(_clip);
    }

    public virtual void PlayAnimationClip(Animation _source, AnimationClip _clip) {
        PlayAnimationClipComponent(_source, _clip);
    }

    public virtual void PlayAudioClip(AudioClip _clip) {
        PlayAudioClipComponent(_clip);
    }

    public virtual void PlayAudioClip(AudioSource _source, AudioClip _clip) {
        PlayAudioClipComponent(_source, _clip);
    }
}
