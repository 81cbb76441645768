/*
 * Inspector-set objects and colors for a level button: background, label, lock, unlock, check mark
 * and state tints.
 */
using UnityEngine;

[System.Serializable]
public class ButtonLevelComponents {
    public GameObject _goButtonBg;
    public GameObject _goButtonLabel;
    public GameObject _goButtonLock;
    public GameObject _goButtonUnlock;
    public GameObject _goButtonCheck;
    public Color _cCompleted;
    public Color _cUnlocked;
    public Color _cLocked;
}
