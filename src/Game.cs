/*
 * Builds and runs one playthrough. Init wires up the player's DotController, the camera controller
 * and the effects. StartGame, RestartGame and StartArcadeGame each clear whatever the previous
 * round spawned before setting up the new one. For a configured level, each entry of the level's
 * element list becomes a prefab instance stacked above the one before, or below it in reverse
 * mode, with color switchers between neighbours outside swap mode and a finish line after the
 * last; obstacles call back in to end the round, read the dot's color and play effects.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
    [Header("Loaders/Unloaders")]
    public ArcadeModeSpawner arcadeSpawner;
    public ObjectUnloader objectUnloader;
    public GameObject[] sides;
    public ColorSwapMode _swapmode;
    public GameComponents _components;
    /// <summary>
    /// Cleared by every start and set once per round by GameOver.
    /// </summary>
    private bool _bGameOver = false;
    private SceneGame _sceneGame;
    private DotController _dotController;
    private CameraController _camController;
    private LevelConfig _configLevel;
    private GameObject _goFinish;
    /// <summary>
    /// _goObstacles, _scrObstacles, _goColorSwitcher and _goStars are parallel arrays, one slot per
    /// level element, rebuilt by resetVars.
    /// </summary>
    private Obstacle[] _scrObstacles;
    private GameObject[] _goObstacles;
    private GameObject[] _goColorSwitcher;
    private GameObject[] _goStars;

    private ParticleSystem _psGetStar;
    private ParticleSystem _psGetColor;
    private AudioSource _audioSource;

    void Update () {
    }

    /// <summary>
    /// Must run before any start or restart call, since those use the camera and dot controllers
    /// set here.
    /// </summary>
    public void Init(SceneGame _scnGame)
    {
        _sceneGame = _scnGame;
        initComponents();
        initScripts();
    }

    private void initComponents()
    {
        //initialize dot
        _dotController = _components._goPlayer.GetComponent<DotController>();

        //initialize camera and canvas
        if (!_sceneGame.UseSecondCamera())
        {
            _camController = _components._goCamera.GetComponent<CameraController>();
        }
        else
        {
            _camController = _components._goCameraSecond.GetComponent<CameraController>();
        }
        // Each particle system is reused for every pickup and moved to the pickup point when
        // played.
        _psGetStar = _components._goPsGetStar.GetComponent<ParticleSystem>();
        _psGetColor = _components._goPsGetColor.GetComponent<ParticleSystem>();
        _audioSource = GetComponent<AudioSource>();

        _dotController.InitGame(this);
        _dotController.ChangeColor();
    }

    private void initScripts()
    {
    }

    /// <summary>
    /// Arcade mode clears level leftovers but neither rebuilds the arrays nor creates obstacles;
    /// spawning is left to the arcade spawner.
    /// </summary>
    public void StartArcadeGame()
    {
        ChangeMode.instance._emode = ChangeMode.mode.arcade;
        // The null checks let this run before any level exists, when the arrays are still null.
        if (_goColorSwitcher != null)
        {
            for (int i = 0; i < _goColorSwitcher.Length; i++)
            {
                if (_goColorSwitcher[i] != null)
                    Destroy(_goColorSwitcher[i]);
            }
        }

        if (_goFinish != null)
            Destroy(_goFinish);

        if (_goObstacles != null)
        {
            for (int i = 0; i < _goObstacles.Length; i++)
            {
                if (_goObstacles[i] != null)
                    Destroy(_goObstacles[i]);
            }
        }


        _bGameOver = false;
        _camController.ResetCamera();
        _dotController.ResetCaharacter();
        arcadeSpawner.StartArcade();
    }

    /// <summary>
    /// Switches to a new level: old switchers, finish line and obstacles are destroyed first, then
    /// resetVars sizes the arrays to the new level before createLevel fills them, so the old arrays
    /// must be emptied before they are replaced.
    /// </summary>
    public void StartGame(LevelConfig _LevelConfig)
    {
        if (_goColorSwitcher != null)
        {
            for (int i = 0; i < _goColorSwitcher.Length; i++)
            {
                if (_goColorSwitcher[i] != null)
                    Destroy(_goColorSwitcher[i]);
            }
        }

        if (_goFinish != null)
            Destroy(_goFinish);

        if (_goObstacles != null)
        {
            for (int i = 0; i < _goObstacles.Length; i++)
            {
                if (_goObstacles[i] != null)
                    Destroy(_goObstacles[i]);
            }
        }

        _bGameOver = false;
        _configLevel = _LevelConfig;
        _camController.ResetCamera();
        _dotController.ResetCaharacter();
        resetVars();
        createLevel();
        // Swap mode is re-enabled on each start because GameOver and pausing switch it off.
        if (ChangeMode.instance._emode == ChangeMode.mode.swap)
        {
            _swapmode.EnableThis();
        }
    }


    public void SetCharacterID(int _iCharacterID)
    {
        _dotController.SetCharacterSprite(_iCharacterID);
    }

    /// <summary>
    /// Replays the current _configLevel; unlike StartGame, it resets the camera and dot before
    /// clearing and also drops the obstacle script references.
    /// </summary>
    public void RestartGame()
    {

        _bGameOver = false;
        _camController.ResetCamera();
        _dotController.ResetCaharacter();
        if (_goColorSwitcher != null)
        {
            for (int i = 0; i < _goColorSwitcher.Length; i++)
            {
                if (_goColorSwitcher[i] != null)
                    Destroy(_goColorSwitcher[i]);
            }
        }

        if (_goFinish != null)
            Destroy(_goFinish);

        if (_goObstacles != null)
        {
            for (int i = 0; i < _goObstacles.Length; i++)
            {
                // Indexing _scrObstacles with the _goObstacles loop relies on both having the same
                // length, which resetVars sets up.
                if (_scrObstacles[i] != null)
                    _scrObstacles[i] = null;
                if (_goObstacles[i] != null)
                    Destroy(_goObstacles[i]);
            }
        }

        resetVars();
        createLevel();
        if (ChangeMode.instance._emode == ChangeMode.mode.swap)
        {
            _swapmode.EnableThis();
        }
    }

    public void Free()
    {
    }

    /// <summary>
    /// All four arrays get the level's element count; the finish line is kept outside them in
    /// _goFinish.
    /// </summary>
    private void resetVars()
    {
        _goObstacles = new GameObject[_configLevel._eElements.Length];
        _scrObstacles = new Obstacle[_configLevel._eElements.Length];
        _goColorSwitcher = new GameObject[_configLevel._eElements.Length];
        _goStars = new GameObject[_configLevel._eElements.Length];
    }

    private void createLevel()
    {
        createObstacles();
        createPlayer();
    }


    /// <summary>
    /// Entries are handled in ascending index because each position is computed from the obstacle
    /// created just before it.
    /// </summary>
    private void createObstacles()
    {
        for (int i = 0; i < _configLevel._eElements.Length; i++)
        {

            if (_configLevel._eElements[i] == eElementEditor._eCircle)
            {
                createObstacle(_components._goCircle, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleBig)
            {
                createObstacle(_components._goCircleBig, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDotDouble)
            {
                createObstacle(_components._goCircleDotDouble, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDots)
            {
                createObstacle(_components._goCircleDots, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDouble)
            {
                createObstacle(_components._goCircleDouble, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDoubleBigSmallH)
            {
                createObstacle(_components._goCircleDoubleBigSmallH, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDoubleH)
            {
                createObstacle(_components._goCircleDoubleH, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDoubleSmallBigH)
            {
                createObstacle(_components._goCircleDoubleSmallBigH, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleDoubleV)
            {
                createObstacle(_components._goCircleDoubleV, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleSmall)
            {
                createObstacle(_components._goCircleSmall, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCircleTripple)
            {
                createObstacle(_components._goCircleTripple, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCrossDouble)
            {
                createObstacle(_components._goCrossDouble, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCrossLeft)
            {
                createObstacle(_components._goCrossLeft, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eCrossRight)
            {
                createObstacle(_components._goCrossRight, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eLine)
            {
                createObstacle(_components._goLine, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquare)
            {
                createObstacle(_components._goSquare, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquareBig)
            {
                createObstacle(_components._goSquareBig, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquareDotBig)
            {
                createObstacle(_components._goSquareDotBig, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquareDotCircle)
            {
                createObstacle(_components._goSquareDotCircle, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquareDots)
            {
                createObstacle(_components._goSquareDots, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquareDotSmall)
            {
                createObstacle(_components._goSquareDotSmall, i);
            }
            else if (_configLevel._eElements[i] == eElementEditor._eSquareSmall)
            {
                createObstacle(_components._goSquareSmall, i);
            }
            else if(_configLevel._eElements[i]==eElementEditor._eCircleDotScale)
            {
                createObstacle(_components._goCircleDotScale,i);
            }
            else if(_configLevel._eElements[i]==eElementEditor._eCircleDotTripple)
            {
                createObstacle(_components._goCircleDotTripple, i);
            }
        }

        // The finish line takes index Length, one past the last obstacle, so its position follows
        // the last obstacle.
        createFinishLine(_configLevel._eElements.Length);
    }

    /// <summary>
    /// Places one prefab instance, parents it to the game container and names it
    /// prefab/obstacle/index, so a prefab named Ring at index 3 becomes Ring/obstacle/3; Init(this)
    /// lets the obstacle call back for game over and colors.
    /// </summary>
    private void createObstacle(GameObject _goTmpObstacle, int _iPosition)
    {
        _goObstacles[_iPosition] = Instantiate(_goTmpObstacle, getObstaclePostion2(_iPosition), transform.rotation);
        _goObstacles[_iPosition].transform.parent = _components._goGameContainer.transform;
        _goObstacles[_iPosition].name = _goTmpObstacle.name + "/obstacle/" + _iPosition;
        _scrObstacles[_iPosition] = _goObstacles[_iPosition].GetComponent<Obstacle>();
        _scrObstacles[_iPosition].Init(this);

        if (_iPosition == (_scrObstacles.Length - 1)) //no switcher after the last obstacle
        {
        }
        else
        {
            // Outside swap mode, a 5-element level gets switchers after indices 0 to 3; swap mode
            // gets none.
            if (ChangeMode.instance._emode != ChangeMode.mode.swap)
            {
                createColorSwitcher(_iPosition);
            }
        }
    }

    private void createFinishLine(int _iPosition)
    {
        _goFinish = Instantiate(_components._goFinishLine, getObstaclePostion2(_iPosition), transform.rotation);
        _goFinish.transform.parent = _components._goGameContainer.transform;
        _goFinish.name = "Finish";

    }

    /// <summary>
    /// Positions are chained. Index 0 sits at y 12.75 (-2.5 + 15.5 - 0.25), or at -27.75 in reverse
    /// mode. Every later index takes the previous obstacle's y plus its _fOffset, then shifts by
    /// the same 12.75 or -27.75 again. For example, a previous y of 12.75 with _fOffset 4 gives
    /// 16.75 + 12.75 = 29.5 in normal mode. z is always -1.
    /// </summary>
    private Vector3 getObstaclePostion2(int _iPosition)
    {
        float _fYBase = -2.5f;
        float _fNewYPosition = 0;
        float _fObstacleoffset = -0.25f;

        if (_iPosition == 0)
        {
            _fNewYPosition = 0;
        }
        else
        {
            _fNewYPosition = _scrObstacles[_iPosition - 1].gameObject.transform.position.y;
            _fNewYPosition =_fNewYPosition+ _scrObstacles[_iPosition - 1]._fOffset;
            
            // Extra gaps depend on the element being placed (CircleDotTripple +3.55,
            // CircleDotDouble +2.55) or on the one before it (after a Line, +2.55); the index
            // guard skips all of them for the finish line.
            if(_iPosition<_configLevel._eElements.Length)
                if (_configLevel._eElements[_iPosition] == eElementEditor._eCircleDotTripple)
                    _fNewYPosition = _fNewYPosition + 3.55f;

            if (_iPosition < _configLevel._eElements.Length)
                if (_configLevel._eElements[_iPosition] == eElementEditor._eCircleDotDouble)
                    _fNewYPosition = _fNewYPosition + 2.55f;

            if (_iPosition < _configLevel._eElements.Length)
                if (_configLevel._eElements[_iPosition-1] == eElementEditor._eLine)
                    _fNewYPosition = _fNewYPosition + 2.55f;

            // Reverse mode adds 7.55 more downward spacing after a SquareDots or CircleDouble
            // element.
            if (ChangeMode.instance._emode == ChangeMode.mode.reverse)
            {
                if (_iPosition < _configLevel._eElements.Length)
                    if (_configLevel._eElements[_iPosition - 1] == eElementEditor._eSquareDots)
                        _fNewYPosition = _fNewYPosition - 7.55f;

                if (_iPosition < _configLevel._eElements.Length)
                    if (_configLevel._eElements[_iPosition - 1] == eElementEditor._eCircleDouble)
                        _fNewYPosition = _fNewYPosition - 7.55f;
            }
            

        }

        // Reverse mode builds the level downward from below the start, normal mode upward from
        // above it.
        if (ChangeMode.instance._emode == ChangeMode.mode.reverse)
            return new Vector3(0, _fYBase - 25 + _fNewYPosition + _fObstacleoffset, -1f);
        else
            return new Vector3(0, _fYBase + 15.5f + _fNewYPosition + _fObstacleoffset, -1f);
    }

    // for new switcher
    private Vector3 getSwitcherPostion2(int _iPosition)
    {
        // A switcher sits 7 units above the obstacle at its index, in both modes.
        return new Vector3(0, getObstaclePostion2(_iPosition).y + 7, -1f);
    }

    private float getObstacleOffset(eElementEditor _eNextElement)
    {
        return 0;
    }

    private Vector3 getPlayerStartPosition()
    {
        return Vector3.zero;
    }

    private void createColorSwitcher(int _iPosition)
    {
        _goColorSwitcher[_iPosition] = Instantiate(_components._goColorSwitcher, getSwitcherPostion2(_iPosition), transform.rotation);
        _goColorSwitcher[_iPosition].transform.parent = _components._goGameContainer.transform;
        _goColorSwitcher[_iPosition].name = "swicher/" + _iPosition;
    }
    private void createPlayer()
    {
    }


    //public methods;
    public bool IsGameOver()
    {
        return _bGameOver;
    }

    /// <summary>
    /// The arcade respawn reset and the swap-mode cleanup, which makes the side sprites fully
    /// transparent and switches swap mode off, run on every call; the _bGameOver guard limits only
    /// the stop, explosion and scene notification to the first call.
    /// </summary>
    public void GameOver(bool _bWin)
    {
        arcadeSpawner.Restart();
        if (ChangeMode.instance._emode == ChangeMode.mode.swap)
        {
            foreach (GameObject side in sides)
            {
                Color c = side.GetComponent<SpriteRenderer>().color;
                c.a = 0f;
                side.GetComponent<SwapModeBlinking>().ChangeColorOnSides(c);
            }

            _swapmode.DisableThis();
        }
        if (_bGameOver)
            return;
        _bGameOver = true;
        _dotController.StopCharacter();
        _dotController.PlayExplosion();
        _sceneGame.GameOver(_bWin);
    }

    /// <summary>
    /// Obstacles compare this against each piece's color.
    /// </summary>
    public eColor GetDotType()
    {
        return _dotController.GetType();
    }

    /// <summary>
    /// Score updates are forwarded to the scene unchanged.
    /// </summary>
    public void UpdateScore()
    {
        _sceneGame.UpdateScore();
    }

    public void UpdateBigScore()
    {
        _sceneGame.UpdateBigScore();
    }

    /// <summary>
    /// Stopping before moving lets the burst restart at the new spot even if the previous one is
    /// still playing.
    /// </summary>
    public void PlayStarParticles(Vector3 _v3NewPos)
    {
        playAudioClip(_components._auxCollectStar);
        _psGetStar.Stop();
        _psGetStar.transform.position = _v3NewPos;
        _psGetStar.Play();
    }

    public void PlayColorParticles(Vector3 _v3NewPos)
    {
        _psGetColor.Stop();
        _psGetColor.transform.position = _v3NewPos;
        _psGetColor.Play();
    }

    public void ShakeCamera()
    {
        _dotController.ShakeCamera();
    }

    /// <summary>
    /// Indices 0 to 3 are read by Element as red, yellow, blue and green.
    /// </summary>
    public Color GetColor(int _iColor)
    {
        return _components._colors[_iColor];
    }

    /// <summary>
    /// Sound effects are gated on the scene's music setting; a new clip replaces whatever the
    /// shared source was playing.
    /// </summary>
    private void playAudioClip(AudioClip _clip)
    {
        if (!IsMusicEnabled())
            return;
        _audioSource.clip = _clip;
        _audioSource.Play();
    }

    public void PlaySwitchColor()
    {
        playAudioClip(_components._auxCollectSwitcher);
    }

    public bool IsMusicEnabled()
    {
        return _sceneGame.IsEnableMusic();
    }

    public bool UseSecondCamera()
    {
        return _sceneGame.UseSecondCamera();
    }

    //pause
    public void Pause()
    {
        // Acts only once a dot controller exists; it then disables swap mode and stops the
        // character at once.
        if (_dotController)
        {
            Waitfrompause();
            
        }
    }
    /// <summary>
    /// Re-enables swap mode only when in swap mode, undoing the unconditional disable in
    /// Waitfrompause.
    /// </summary>
    public void UnPause()
    {
        _dotController.UnPause();
        if (ChangeMode.instance._emode == ChangeMode.mode.swap)
        {
            _swapmode.EnableThis();
        }
    }

    public void Waitfrompause()
    {
        _swapmode.DisableThis();
        _dotController.StopCharacterNow();
    }
    
}
