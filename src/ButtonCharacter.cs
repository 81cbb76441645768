/*
 * A shop button for one character: it takes the character id from the GameObject name and reads
 * the unlocked and selected state from SelectionData. It shows the character's cost and swaps the
 * lock and unlock objects. It tints the frame green for the selected character, blue for an
 * unlocked one and _cFree for a locked one. Init must run once before ReloadButton, because only
 * Init caches the font and particle components. Inside Init, the id must be set before
 * loadProperty and setTexts read it.
 */
using UnityEngine;

[System.Serializable]
public class ButtonCharComponents {

    [Header("Button components")]
    public GameObject _goBtnLock;
    public GameObject _goBtnUnlock;
    public GameObject _goFntCost;
   
    public GameObject _goPsUnlocked;
    public GameObject _goPsSelected;

    public Color _cSelected;
    public Color _cFree;
    public Color _cFontYellow;
    public Color _cUnlockedGreen;
    public Color _cUnlockedBlue;
}

public class ButtonCharacter : Button {

    public ButtonCharComponents _components;

    private bool _bUnlocked;
    private bool _bSelected;
    private int _iCharacterID;
    private int _iCharavterCost;

    /// <summary>
    /// The cost text is cached by initButtonGraphicsComponents and written by setTexts.
    /// </summary>
    private EasyFontTextMesh _fntCharCost;

    private ParticleSystem _psUnlocked;
    private ParticleSystem _psSelected;

    public void Init() {
        InitComponents();

        initButtonProperty();
        loadProperty();
        initButtonGraphicsComponents();
        setTexts();
        setGraphics();
    }

    private void initButtonGraphicsComponents() {
        _fntCharCost = _components._goFntCost.GetComponent<EasyFontTextMesh>();

        _fntCharCost.FontColorTop = _components._cFontYellow;
        _fntCharCost.FontColorBottom = _components._cFontYellow;

        _psUnlocked = _components._goPsUnlocked.GetComponent<ParticleSystem>();
    }

    private void initButtonProperty() {
        int _iCharID = 0;
        // The id comes from the name's prefix before the first dot. For example, "3.Knight" parses
        // to 3 and gives id 2. A prefix that does not parse leaves 0 and so gives id -1.
        int.TryParse(gameObject.name.Split('.')[0], out _iCharID);
        _iCharacterID = _iCharID -1;
    }

    private void loadProperty() {
        _bUnlocked = SelectionData.IsCharacterUnlocked(_iCharacterID);
        // The button counts as selected only when the saved selection equals this button's id.
        _bSelected = (SelectionData.LoadSelectedCharacter() == _iCharacterID); 

        if(_bSelected) {
            SelectCharacter();
        } else {
            UnselectCharacter();
        }
  
        // Character 0 can never stay locked. On first load it is saved as unlocked, marked
        // selected and tinted green; here the flip sets _bUnlocked from false to true.
        if(_iCharacterID == 0 && !_bUnlocked) {
            SelectionData.SaveUblockedCharacter(_iCharacterID);
            _bUnlocked = !_bUnlocked;
            _bSelected = true;
            SelectCharacter();
        }
    }

    private void setTexts() {
        // The cost is looked up by character id, so the id must be a valid index into
        // _CHARACTER_DATA.
        _iCharavterCost = SelectionData._CHARACTER_DATA[_iCharacterID]; 
        _fntCharCost.Text = string.Empty + _iCharavterCost;
    }

    public void ReloadButton() {
        loadProperty();
        setGraphics();
    }

    /// <summary>
    /// Exactly one of the lock and unlock objects is active at a time.
    /// </summary>
    private void setGraphics() {
        if(_bUnlocked) {
            _components._goBtnLock.SetActive(false);
            _components._goBtnUnlock.SetActive(true);
        } else {
            _components._goBtnLock.SetActive(true);
            _components._goBtnUnlock.SetActive(false);
        }
    }

    /// <summary>
    /// Saves the unlock, tints the button and plays the particles. The lock and unlock objects
    /// switch only when setGraphics next runs, through ReloadButton.
    /// </summary>
    public void UnlockChadacter() {
        SelectionData.SaveUblockedCharacter(_iCharacterID);
        _bUnlocked = true;
        SelectCharacter();
        PlayUnlocked();
        
    }

    public int GetCharacterID() {
        return _iCharacterID;
    }

    public bool IsCharacterUnlocked() {
        return _bUnlocked;
    }

    public int GetCharacterCost() {
        return _iCharavterCost;
    }

    public void SelectCharacter() {
        // Depends on the hierarchy: child 0 of child 0 must carry a tk2dSlicedSprite, and the
        // unlock object's first child must carry a tk2dSprite.
        transform.GetChild(0).transform.GetChild(0).transform.GetComponent<tk2dSlicedSprite>().color = _components._cUnlockedGreen;
        _components._goBtnUnlock.transform.GetChild(0).transform.GetComponent<tk2dSprite>().color = Color.white;
    }

    public void UnselectCharacter() {
        // A locked character gets _cFree and an unlocked one gets _cUnlockedBlue. Both reset the
        // unlock icon to white.
        if(!_bUnlocked) {
            transform.GetChild(0).transform.GetChild(0).transform.GetComponent<tk2dSlicedSprite>().color = _components._cFree;
            _components._goBtnUnlock.transform.GetChild(0).transform.GetComponent<tk2dSprite>().color = Color.white;
        } else {
            transform.GetChild(0).transform.GetChild(0).transform.GetComponent<tk2dSlicedSprite>().color = _components._cUnlockedBlue;
            _components._goBtnUnlock.transform.GetChild(0).transform.GetComponent<tk2dSprite>().color = Color.white;
        }
    }

    public void PlayUnlocked() {
        // _psUnlocked is set in initButtonGraphicsComponents, so this needs Init first.
        _psUnlocked.Play();
    }

}
