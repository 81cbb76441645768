/*
 * Drives one obstacle prefab. Game calls Init, which binds each colored piece to this obstacle and
 * prepares behavior-specific state. From then on, each frame rotates or slides the obstacle's
 * parts according to their per-part behavior and speed. Pieces call back here for game over, the
 * dot's color and the circulating positions, and these calls are forwarded to Game. RotateElements
 * is a standalone spinner that picks its direction once at start.
 */
using UnityEngine;

[System.Serializable]
public class ObstacleComponents
{
    /// <summary>
    /// _goObstacles, _eBevSpeed and _eBrhavior are read with the same index, so the latter two need
    /// at least as many entries as _goObstacles; the first behavior entry also decides the setup in
    /// initElements.
    /// </summary>
    [HeaderAttribute("Obstacle Components")]
    public GameObject[] _goObstacles;
    public GameObject[] _goObstaclesElements;
    public eBevSpeed[] _eBevSpeed;
    public eBehavior[] _eBrhavior;
    /// <summary>
    /// For dot behavior, this is replaced at init with an array of the pieces' world positions,
    /// which the pieces circulate through.
    /// </summary>
    public Vector3[] _v3Positions;
    public GameObject _goStar;

}

public class Obstacle : MonoBehaviour
{
    public ObstacleComponents _components;
    [HeaderAttribute("Rotation type")]
    public eRotateType _eRotType = eRotateType._eRotation;

    private bool _bEnable;
    private bool _bLeft;
    private bool _bInited = false;
    private bool _bLeftRotation;
    /// <summary>
    /// Added by Game to this obstacle's y when placing the next one.
    /// </summary>
    public float _fOffset = 0;

    private int _iType;
    Element[] _elements;
    private Game _game;
    private Star _scrStar;


    private void Update()
    {
        updateRotation();
    }

    /// <summary>
    /// Only this overload sets _game and enables movement; the parameterless one leaves _bEnable
    /// false, so updateRotation stays idle.
    /// </summary>
    public void Init(Game _Game)
    {
        _game = _Game;
        initElements();
        _bEnable = true;
    }

    public void Init()
    {
        initElements();
    }

    /// <summary>
    /// Expects _goObstaclesElements to hold Element components and _eBrhavior to have at least one
    /// entry.
    /// </summary>
    private void initElements()
    {
        _scrStar = _components._goStar.GetComponent<Star>();

        _elements = new Element[_components._goObstaclesElements.Length];

        if (_components._eBrhavior[0] == eBehavior._eDots)
        {
            _components._v3Positions = new Vector3[_elements.Length];
        }

        for (int i = 0; i < _elements.Length; i++)
        {
            _elements[i] = _components._goObstaclesElements[i].GetComponent<Element>();
            _elements[i].Init(this);
            if (_components._eBrhavior[0] == eBehavior._eDots)
            {
                _elements[i].setOrder(i);
                _components._v3Positions[i] = _elements[i].transform.position;
            }
        }
        if (_components._eBrhavior[0] == eBehavior._eRandom)
        {
            // Left or right rotation with an even chance.
            _bLeftRotation = Random.Range(0, 1000) / 2 < 250 ? true : false;
        }
        // A right-moving first part starts at a random x from -13 to 0, inside the -14.5 to 0 band
        // it wraps within.
        if (_components._eBrhavior[0] == eBehavior._eMoveRight)
        {
            _components._goObstacles[0].transform.position = new Vector3(Random.Range(0f, 13) * -1f, _components._goObstacles[0].transform.position.y, 0);
        }
    }

    public void Reset()
    {
        _scrStar.Restart();
    }

    /// <summary>
    /// Checked before shaking, so only the first hit in a round shakes the camera.
    /// </summary>
    public void GameOver()
    {
        if (_game.IsGameOver())
        {
            return;
        }

        ShakeCamera();
        Debug.Log("Obstacle call game over");
        _game.GameOver(false);
    }

    /// <summary>
    /// Pieces compare their own color against this.
    /// </summary>
    public eColor GetDotType()
    {
        return _game.GetDotType();
    }

    private void updateBehavior()
    {
        for (int i = 0; i < _components._goObstacles.Length; i++)
        {
            if (_components._eBrhavior[i] == eBehavior._eLeft)
            {
                updateSimpleRotate(_components._goObstacles[i], true, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eRight)
            {
                updateSimpleRotate(_components._goObstacles[i], false, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eRandom)
            {
                updateSimpleRotate(_components._goObstacles[i], _bLeftRotation, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eMoveLeft)
            {
                updateSimpleMove(_components._goObstacles[i], false, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eMoveRight)
            {
                updateSimpleMove(_components._goObstacles[i], true, _components._eBevSpeed[i]);
            }
        }
    }

    /// <summary>
    /// Mirror of updateBehavior for reverse mode: left and right turns and moves swap, while random
    /// rotation keeps its chosen side.
    /// </summary>
    private void updateReversedBehavior()
    {
        for (int i = 0; i < _components._goObstacles.Length; i++)
        {
            if (_components._eBrhavior[i] == eBehavior._eLeft)
            {
                updateSimpleRotate(_components._goObstacles[i], false, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eRight)
            {
                updateSimpleRotate(_components._goObstacles[i], true, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eRandom)
            {
                updateSimpleRotate(_components._goObstacles[i], _bLeftRotation, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eMoveLeft)
            {
                updateSimpleMove(_components._goObstacles[i], true, _components._eBevSpeed[i]);
            }
            else if (_components._eBrhavior[i] == eBehavior._eMoveRight)
            {
                updateSimpleMove(_components._goObstacles[i], false, _components._eBevSpeed[i]);
            }
        }
    }

    /// <summary>
    /// Only _eRotation follows reverse mode; _eReversedRotation keeps the obstacle still, and
    /// _eMoveRotation or any other type uses the normal behavior.
    /// </summary>
    private void updateRotation()
    {
        if (!_bEnable)
            return;

        if (_eRotType == eRotateType._eStop)
            return;

        if (_eRotType == eRotateType._eRotation)
        {
            if (ChangeMode.instance._emode == ChangeMode.mode.reverse)
                updateReversedBehavior();
            else
                updateBehavior();
        }
        else if (_eRotType == eRotateType._eReversedRotation)
            return;
        else if (_eRotType == eRotateType._eMoveRotation)
            updateBehavior();
        else
            updateBehavior();
    }

    /// <summary>
    /// Turns by a fixed number of degrees each frame, not scaled by frame time: 1.15 for normal,
    /// 0.7 for slow, 1.45 for high and 1.15 for any other speed; left adds to z, right subtracts.
    /// </summary>
    private void updateSimpleRotate(GameObject _goTmpObstacle, bool _bLeftRot, eBevSpeed _eSpeed)
    {
        float _rotSpeed = 1.15f;
        if (_eSpeed == eBevSpeed._eNormal)
            _rotSpeed = 1.15f;
        else if (_eSpeed == eBevSpeed._eSlow)
            _rotSpeed = 0.7f;
        else if (_eSpeed == eBevSpeed._eHigh)
            _rotSpeed = 1.45f;

        if (_bLeftRot)
            _goTmpObstacle.transform.eulerAngles += new Vector3(0f, 0f, _rotSpeed);
        else
            _goTmpObstacle.transform.eulerAngles -= new Vector3(0f, 0f, _rotSpeed);

    }

    /// <summary>
    /// Slides along x each frame and wraps within -14.5 to 0, checking before and after the step.
    /// At normal speed 0.1, a right mover at x -0.05 reaches 0.05 and jumps back to -14.5. Any
    /// other speed uses 0.5, and z is reset to 0.
    /// </summary>
    private void updateSimpleMove(GameObject _goTmpObstacle, bool _bMoveRight, eBevSpeed _eSpeed)
    {
        float _speedMove = 0.5f;
        if (_eSpeed == eBevSpeed._eNormal)
            _speedMove = 0.1f;
        else if (_eSpeed == eBevSpeed._eSlow)
            _speedMove = 0.05f;
        else if (_eSpeed == eBevSpeed._eHigh)
            _speedMove = 0.5f;
        float _speedMoveh=0f;
        if (_bMoveRight)
        {
            if (_goTmpObstacle.transform.position.x >= 0)
            {
                _goTmpObstacle.transform.position = new Vector3(-14.5f, _goTmpObstacle.transform.position.y, 0);
            }
            _goTmpObstacle.transform.position += new Vector3(_speedMove,_speedMoveh, 0);
            if (_goTmpObstacle.transform.position.x >= 0)
            {
                _goTmpObstacle.transform.position = new Vector3(-14.5f, _goTmpObstacle.transform.position.y, 0);
            }
        }
        else
        {
            if (_goTmpObstacle.transform.position.x <= -14.5f)
            {
                _goTmpObstacle.transform.position = new Vector3(0.0f, _goTmpObstacle.transform.position.y, 0);
            }
            _goTmpObstacle.transform.position -= new Vector3(_speedMove,_speedMoveh, 0);
            if (_goTmpObstacle.transform.position.x <= -14.5f)
            {
                _goTmpObstacle.transform.position = new Vector3(0.0f, _goTmpObstacle.transform.position.y, 0);
            }
        }

    }

    public GameObject[] GetElemets()
    {
        return _components._goObstaclesElements;
    }

    public Vector3[] GetPositions()
    {
        return _components._v3Positions;
    }
    public GameObject GetElementGO(int _iIdx)
    {
        return _components._goObstaclesElements[_iIdx];
    }

    /// <summary>
    /// Deactivates the whole obstacle, which also stops its Update.
    /// </summary>
    public void HideMe()
    {
        gameObject.SetActive(false);
    }

    public void ShakeCamera()
    {
        _game.ShakeCamera();
    }

    private void updateMoveRotate()
    {
    }

    private void updateMove()
    {

    }

    public Game GetGame()
    {
        return _game;
    }


}

/// <summary>
/// Start picks the direction once: Random.Range(0, 87) yields 0 to 86, of which 44 are even, so the
/// z angle grows in 44 of 87 cases and shrinks otherwise, by 1.15 degrees per frame.
/// </summary>
public class RotateElements : MonoBehaviour
{
    bool _bRotate = false;
    // Use this for initialization
    void Start()
    {
        _bRotate = Random.Range(0, 87) % 2 == 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (_bRotate)
        {
            transform.eulerAngles += new Vector3(0f, 0f, 1.15f);
        }
        else
        {
            transform.eulerAngles -= new Vector3(0f, 0f, 1.15f);
        }
    }
}
