/*
 * Runs end-of-level effects: it fades a square overlay's alpha up and back down, shakes the main
 * camera, and plays the fail or win sound when music is enabled. Init must run first; it caches
 * the sprite, the audio source, the camera's start position and the overlay's starting color.
 * Update drives both the color pulse and the shake every frame. ResetShake hides the overlay by
 * scaling it to zero, puts the camera back and stops the shake.
 */
using UnityEngine;

[System.Serializable]
public class LoseEffectComponents {
    public GameObject _goMainCamera;
    public GameObject _goSprSquare;
    public AudioClip _auxLevelFail;
    public AudioClip _auxLevelWin;
}

public class LoseEffect : MonoBehaviour {

    public LoseEffectComponents _components;
    private AudioSource _audioSource;

    private bool _bEnable;
    private bool _bUpdateShake;

    private float _fShakeDecay = 0.2f;
    private float _fShakeIntensity = 2f;
    private float _fMicroDefault = 1f;

    private bool _bUpdateColor;

    private bool _bEndScene;

    private bool _bColorDown;
    private bool _bMicroPause;

    private float _fDiffShow;
    private float _fMicroPause;

    private Vector3 _v3Position;

    private Color _cDefColor;
    private Color _cDefColor2;

    private tk2dSprite _tk2dSprBackground;

    /// <summary>
    /// This controller is asked by playAudioClip whether music is enabled.
    /// </summary>
    AppController _scrAppController;

    public void Init(AppController _AppController) {
        _scrAppController = _AppController;

        _tk2dSprBackground = _components._goSprSquare.GetComponent<tk2dSprite>();
        _audioSource = GetComponent<AudioSource>();

        _cDefColor = _tk2dSprBackground.color;
        // _cDefColor is changed every frame by the fade, while _cDefColor2 keeps the original
        // color for ResetShake.
        _cDefColor2 = _tk2dSprBackground.color;

        _v3Position = _components._goMainCamera.transform.position;
        
        // Overrides the field initial values; every shake calls ResetShake first, which sets 0.2
        // and 2 again.
        _fShakeDecay = 0.05f;
        _fShakeIntensity = 10f;

        // A zero scale keeps the overlay invisible until a Start method scales it to one.
        _tk2dSprBackground.transform.localScale = Vector3.zero;
    }

    private void Update() {
        updateColor();
        updateShake();
    }

    private void updateShake() {
        if(!_bEnable) {
            return;
        }

        // The shake ends once intensity drops to zero or below. For example, intensity 2 with
        // decay 0.2 lasts about ten frames, and 9 with decay 0.9 in StartShakeEndLvl also lasts
        // about ten.
        if( _fShakeIntensity > 0) {
            if(!_bEndScene) {
                // These are absolute x and y positions, not offsets from the start position. The
                // end-of-level range, 0.5 to 3.9, is much wider than the normal one.
                _components._goMainCamera.transform.position = new Vector3(Random.Range(0.0f, 0.05f), Random.Range(0.0f, 0.05f), _v3Position.z);
            }else {
                _components._goMainCamera.transform.position = new Vector3(Random.Range(0.5f, 3.9f), Random.Range(0.5f, 3.9f), _v3Position.z);
            }
            _fShakeIntensity -= _fShakeDecay;

        }else {
            _bEnable = false;
        }
    }

    private void updateColor() {
        // After the peak, the fade holds while _fMicroPause climbs by 0.1 each frame up to
        // _fMicroDefault, which is 1.
        if(_bMicroPause) {
            if (_fMicroPause < _fMicroDefault) {
                _fMicroPause += 0.1f;
                return;
            } else {
                _bMicroPause = false;
            }
        }
        
        if(!_bColorDown) {
            _fDiffShow += 0.07f;
        } else {
            _fDiffShow -= 0.02f;
        }
      
        // For values from 0 to 1 this returns _fDiffShow itself, and 1 above that. For example,
        // 0.07 times 10 frames gives alpha 0.7, and 15 frames give 1.05, so alpha is 1 and the
        // fade turns down.
        _cDefColor.a = Mathf.MoveTowards(0,1,_fDiffShow);
        _tk2dSprBackground.color = _cDefColor;

        if(_fDiffShow > 1.0f) {
            _bColorDown = true;
            _bMicroPause = true;
        }

        // Once the fade-down passes zero, at 0.02 per frame, ResetShake hides the overlay and
        // restores the camera.
        if(_bColorDown && _fDiffShow < 0) {
            ResetShake();
        }
    }

    public void StartShake() {
        playAudioClip(_components._auxLevelFail);
        
        ResetShake();
        _tk2dSprBackground.transform.localScale = Vector3.one;
        _bEndScene = false;
        _bEnable = true;
    }

    /// <summary>
    /// This sets the overlay and sound but never sets _bEnable, so the camera does not shake.
    /// </summary>
    public void StartWinShake() {
        playAudioClip(_components._auxLevelWin);
        ResetShake();
        _tk2dSprBackground.transform.localScale = Vector3.one;
        _bEndScene = false;
    }

    /// <summary>
    /// The larger decay and intensity set here override the values ResetShake just restored, so the
    /// order of these steps matters.
    /// </summary>
    public void StartShakeEndLvl() {
        ResetShake();
        _fDiffShow = 0f;
        _fShakeDecay = 0.9f;
        _fShakeIntensity = 9f;
        _bEndScene = true;
        _bEnable = true;
        
    }

    public void ResetShake() {
        _tk2dSprBackground.transform.localScale = Vector3.zero;
        _tk2dSprBackground.color = _cDefColor2;
        _components._goMainCamera.transform.position = _v3Position;
        _fMicroPause = 0;
        _bMicroPause = false;
        _bEndScene = false;
        _bEnable = false;
        _bColorDown = false;
        _fShakeDecay = 0.2f;
        _fShakeIntensity = 2f;
    }

    private void playAudioClip(AudioClip _clip) {
        // Both the fail and win sounds are skipped when the controller reports music as disabled.
        if(!_scrAppController.IsEnableMusic()) {
            return;
        }
        _audioSource.clip = _clip;
        _audioSource.Play();
    }

    public void ResetColor() {

    }
}
