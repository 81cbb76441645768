/*
 * One colored piece of an obstacle. Obstacle calls Init with itself, and the piece then works out
 * its color by matching its sprite tint against the Game palette. On contact it ends the game if
 * the main character's color differs. For circulating obstacles, setOrder starts a loop in which
 * the piece glides between the parent's recorded positions, one leg after another.
 */
using UnityEngine;

[System.Serializable]
public class ElementComponents
{
    [Header("Element Components")]
    public GameObject _goSprite;

}

public class Element : MonoBehaviour
{
    public ElementComponents _components;

    /// <summary>
    /// Stays false unless setOrder runs, so pieces of non-circulating obstacles never move on their
    /// own.
    /// </summary>
    private bool _bDotsMovement = false;
    private int _iColor;

    int _iPosition;
    private Obstacle _myParent;
    private tk2dSprite _tk2dSpr;
    private eColor _eType = eColor._eRed;

    private float _fStartTime = 0;
    private float _fSpeed = 5.0f;
    private float _fJourneyLength = 0;
    private Vector3 _v3StartPos;
    private Vector3 _v3EndPos;



    public void Init(Obstacle _parent)
    {
        _myParent = _parent;
        initComponent();
    }


    public void setOrder(int _iMyPositions)
    {
        _iPosition = _iMyPositions;
        _bDotsMovement = true;
        SetMovement();
    }


    private void initComponent()
    {
        _tk2dSpr = GetComponent<tk2dSprite>();
        if (GetComponent<BoxCollider>() != null)
            GetComponent<BoxCollider>().size = new Vector3(GetComponent<BoxCollider>().size.x, GetComponent<BoxCollider>().size.y, 10);
        Color _myColor = _tk2dSpr.color;

        // Palette slots 0 to 3 map to red, yellow, blue and green; a tint matching none keeps the
        // default red.
        if (_myColor == _myParent.GetGame().GetColor(0))
            _eType = eColor._eRed;
        else if (_myColor == _myParent.GetGame().GetColor(1))
            _eType = eColor._eYellow;
        else if (_myColor == _myParent.GetGame().GetColor(2))
            _eType = eColor._eBlue;
        else if (_myColor == _myParent.GetGame().GetColor(3))
            _eType = eColor._eGreen;
    }

    void updatePosition()
    {
   
    }

    private void OnColliderEnter(Collider other)
    {
        if (other.gameObject.name.Equals("2.Bottom"))
        {
            _myParent.HideMe();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Equals("2.Bottom"))
        {
            _myParent.HideMe();
        }

        if (!other.gameObject.name.Equals("MainCharacter"))
            return;

        // Touching a piece of the character's own color is allowed; any other color ends the game
        // through the parent.
        if (_eType != _myParent.GetDotType())
        {
            _myParent.GameOver();
        }
    }

    void Update()
    {
        UpdateDotMovements();
    }


    /// <summary>
    /// Starts a leg from the position at the current index to the next one, wrapping past the last
    /// element; with three elements, index 2 leads back to index 0.
    /// </summary>
    public void SetMovement()
    {
        _v3StartPos = _myParent.GetPositions()[_iPosition];
        if (_iPosition + 1 >= _myParent.GetElemets().Length)
            _iPosition = 0;
        else
            _iPosition++;
        _v3EndPos = _myParent.GetPositions()[_iPosition];
        _fJourneyLength = Vector3.Distance(_v3StartPos, _v3EndPos);
        _fStartTime = Time.time;

    }

    // Move to the target end position.
    void UpdateDotMovements()
    {
        if (!_bDotsMovement)
            return;

        // Distance moved = time * speed.
        float _fDistCovered = (Time.time - _fStartTime) * _fSpeed;

        // Fraction of journey completed = current distance divided by total distance.
        float _fFracJourney = _fDistCovered / _fJourneyLength;

        // Set our position as a fraction of the distance between the markers.
        transform.position = Vector3.Lerp(_v3StartPos, _v3EndPos, _fFracJourney);
        // Once the leg is done, its end index becomes the new start and the timer restarts.
        if (_fFracJourney > 1)
        {
            SetMovement();
        }
    }



}
