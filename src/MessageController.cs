/*
 * Pops up a short message with an icon. It sets the localized text, picks a sprite by message
 * type, plays the show clip, holds it one more second, plays the hide clip and then deactivates.
 * Init must run first; it caches the components and starts the message hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MessageComponents {
    public GameObject _goFntMessage;
    public GameObject _goSprSubject;
    public AnimationClip _animShow;
    public AnimationClip _animHide;
}

public class MessageController : MonoBehaviour {

    public MessageComponents _components;

    private AppController _appController;

    private Animation _animationSource;

    private tk2dSprite _tk2dSprSubject;
    private EasyFontTextMesh _fntMessage;


    public void Init(AppController _AppController) {
        _appController = _AppController;
        initComponents();
        deactivate();
    }

    private void initComponents() {
        _animationSource = GetComponent<Animation>();
        _tk2dSprSubject = _components._goSprSubject.GetComponent<tk2dSprite>();
        _fntMessage = _components._goFntMessage.GetComponent<EasyFontTextMesh>();
    }

    public void ShowMessage(int _iMessageID, eMessageType _eType) {
        // An id of -1 keeps whatever text is already shown.
        if(_iMessageID != -1) {
            _appController.SetLocalizedText(_fntMessage, _iMessageID);
        }
        
        // Message types other than money and locked level keep the current sprite.
        if(_eType == eMessageType._eMoney) {
            _tk2dSprSubject.SetSprite("star_small");
        } else if(_eType == eMessageType._eLockedLevel){
            _tk2dSprSubject.SetSprite("lock");
        }

        // The object is activated before StartCoroutine, because Unity cannot start a coroutine on
        // an inactive object.
        activate();
        // Stopping any running sequence means a new message restarts the timing instead of an
        // older sequence hiding it early.
        StopAllCoroutines();
        StartCoroutine(animationSequecny());
    }

    IEnumerator animationSequecny() {
        playAnimtionClip(_components._animShow);
        // For example, a 0.5 s show clip keeps the message up for 1.5 s before the hide clip
        // starts.
        yield return new WaitForSeconds(_components._animShow.length + 1.0f);
        _animationSource.Stop();
        playAnimtionClip(_components._animHide);
        yield return new WaitForSeconds(_components._animHide.length);
        deactivate();
    }

    private void playAnimtionClip(AnimationClip _clip) {
        _animationSource.clip = _clip;
        _animationSource.Play();
    }

    private void activate() {
        gameObject.SetActive(true);
    }

    private void deactivate() {
        gameObject.SetActive(false);
    }
}
