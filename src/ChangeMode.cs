/*
 * Keeps the current game mode; each change moves an end-game border object, makes the camera
 * controller reconfigure its collider, then raises an event. Pressing M cycles challenge, reverse,
 * swap and arcade in turn, and menu is reached only by setting the property directly.
 */
using UnityEngine;

public class ChangeMode : MonoBehaviour {

    public enum mode{challenge,reverse,swap,arcade,menu};
    public delegate void OnChangeModeDelegate();
    public event OnChangeModeDelegate onChangeModeDelegate;

    public static ChangeMode instance = null;

    public CameraController _controller;
    [Header("EndGame Border options")]
    public GameObject end_game_border;

    private Vector3 defaultBorder = new Vector3(0.0f, -10.0f, 0.0f);

    public mode _eemode = mode.challenge;
    public Vector3 upper_bounds;
    bool _bdown;
    /// <summary>
    /// Index of the mode the next M press selects; starting at 0, the first press picks challenge
    /// even if it is already current.
    /// </summary>
    int _iNextMode = 0;
    void Awake()
    {
        //Make this a singleton.
        if (instance == null)
        {
            instance = this;
        }
             
    }

    public mode _emode
    {
        set
        {
            if(value == mode.reverse)
            {
                SetBorderAsReversed();
                _controller.SetupColliderForReverseMode();
            }
            else
            {
                SetBorderToDefault();
                _controller.SetupColiderForOtherModes();
            }
            
            // The value is stored before the event fires, so handlers reading _emode get the new
            // mode.
            _eemode = value;
            if (onChangeModeDelegate != null)
            {
                onChangeModeDelegate();
            }
        }
        get
        {
            return _eemode;
        }
    }


	void Start () {
        // Reverse-mode border target: 10 up, keeping this object's x and z, so (2, 0, 5) gives (2,
        // 10, 5). Reversing before Start uses the earlier value.
        upper_bounds = new Vector3(this.transform.position.x , 10.0f, this.transform.position.z);
	}
    public void SetBorderAsReversed()
    {
        end_game_border.transform.position = upper_bounds;
    }
    public void SetBorderToDefault()
    {
        end_game_border.transform.position = defaultBorder;
    }
    void Update()
    {
        // _bdown latches on press and clears on key-up, so holding M changes mode once.
        if (!_bdown && Input.GetKeyDown(KeyCode.M))
        {
            _bdown = true;
            switch (_iNextMode)
            {
                case 0:
                    _emode = mode.challenge;
                    end_game_border.transform.position = defaultBorder;
                    _iNextMode += 1;
                    break;
                case 1:
                    _emode = mode.reverse;
                    end_game_border.transform.position = upper_bounds;
                    _iNextMode += 1;
                    break;
                case 2:
                    _emode = mode.swap;
                    end_game_border.transform.position = defaultBorder;
                    _iNextMode += 1;
                    break;
                case 3:
                    _emode = mode.arcade;
                    end_game_border.transform.position = defaultBorder;
                    // Wraps so the fifth press returns to challenge.
                    _iNextMode = 0;
                    break;
            }
        }
        if (Input.GetKeyUp(KeyCode.M))
        {
            _bdown = false;
        }
    }
}
