/*
 * Plays animation clips on the object's Animation and sound clips on its AudioSource, and can show
 * or hide after a delay by running a coroutine. InitComponents must run before any Play or Show
 * call, because it finds and caches the two components that every parameterless Play method uses.
 * Subclasses reuse the clip sets and the delay fields and route their own calls through the
 * PlayAnimationClipComponent and PlayAudioClipComponent methods.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Per-element animation clips. It is serializable, so it is filled in the Unity inspector; any
/// clip may be left empty.
/// </summary>
[System.Serializable]
public class ElementAnimations {
    public AnimationClip _acShow;
    public AnimationClip _acHide;
    public AnimationClip _acPressed;
    public AnimationClip _acReleased;
    public AnimationClip _acClicked;
}

/// <summary>
/// Per-element sound clips for press, release and click; there is no show or hide sound.
/// </summary>
[System.Serializable]
public class ElementSounds {
    public AudioClip _acPressed;
    public AudioClip _acReleased;
    public AudioClip _acClicked;
}


public class AudioVideoComponent : MonoBehaviour {

    public eAnimationType _eAnimationType;
    public ElementAnimations _animations;
    public ElementSounds _sounds;

    /// <summary>
    /// Stays null until InitComponents runs; Play and the one-clip PlayAnimationClipComponent read
    /// it.
    /// </summary>
    private Animation _animationSource;
    private AudioSource _audioSource;

    /// <summary>
    /// The delays are in seconds. WaitToShow and WaitToHide wait this long; the default is one
    /// second.
    /// </summary>
    public float _fShowDelay = 1.0f;
    public float _fHideDelay = 1.0f;

    public void SetShowDelay(float _fDelay) {
        _fShowDelay = _fDelay;
    }

    public void SetHideDelay(float _fDelay) {
        _fHideDelay = _fDelay;
    }

    /// <summary>
    /// If no show clip is assigned, nothing happens, because PlayAnimationClipComponent skips null
    /// clips.
    /// </summary>
    public virtual void Show() {
        PlayAnimationClipComponent(_animations._acShow);
    }

    public virtual void Hide() {
        PlayAnimationClipComponent(_animations._acHide);
    }

    /// <summary>
    /// The wait runs as a coroutine on this MonoBehaviour, so Unity only starts it while the
    /// GameObject is active.
    /// </summary>
    public void ShowWithDelay() {
        StartCoroutine(WaitToShow());
    }

    public void HideWithDelay() {
        StartCoroutine(WaitToHide());
    }

    public virtual IEnumerator WaitToShow() { 
         // The delay is read once, when the coroutine starts.
         yield return new WaitForSeconds(_fShowDelay);
         Show();
    }

    public virtual IEnumerator WaitToHide() {
        yield return new WaitForSeconds(_fHideDelay);
        Hide();
    }


    /// <summary>
    /// Plays the pressed clip directly on the cached Animation, without the null-clip skip that
    /// Show and Hide get.
    /// </summary>
    public virtual void Play() {
        _animationSource.clip = _animations._acPressed;
        _animationSource.Play();
    }

    public virtual void InitComponents() {
        // This overload always resets the type to _eUnityAnimation; the other overload keeps the
        // type the caller passes in.
        _eAnimationType = eAnimationType._eUnityAnimation;
        _animationSource = GetComponent<Animation>();
        _audioSource = GetComponent<AudioSource>();

        if(_audioSource != null) {
            // With playOnAwake turned off, the source only sounds when a Play method asks for it.
            _audioSource.playOnAwake = false;
        }
    }

    public virtual void InitComponents(eAnimationType _eType) {
        _eAnimationType = _eType;

        _animationSource = GetComponent<Animation>();
        _audioSource = GetComponent<AudioSource>();

        if(_audioSource != null) {
            _audioSource.playOnAwake = false;
        }
        
    }

    /// <summary>
    /// A null clip leaves the current clip and any running animation untouched.
    /// </summary>
    public virtual void PlayAnimationClipComponent(AnimationClip _clip) {
        if(_clip != null) {
            _animationSource.clip = _clip;
            _animationSource.Play();
        }
    }

    /// <summary>
    /// This overload works on the Animation passed in, not the cached one, so it does not need
    /// InitComponents.
    /// </summary>
    public virtual void PlayAnimationClipComponent(Animation _source, AnimationClip _clip) {
        _source.clip = _clip;
        _source.Play();
    }

    public virtual void PlayAudioClipComponent(AudioClip _clip) {
        _audioSource.clip = _clip;
        _audioSource.Play();
    }

    public virtual void PlayAudioClipComponent(AudioSource _source, AudioClip _clip) {
        _source.clip = _clip;
        _source.Play();
    }

    /// <summary>
    /// Returns the show clip's length in seconds. A show clip must be assigned.
    /// </summary>
    public float GetShowAnimationLenght() {
        return _animations._acShow.length;
    }

    public float GetHideAnimationLenght() {
        return _animations._acHide.length;
    }
}
