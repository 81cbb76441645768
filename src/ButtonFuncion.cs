/*
 * A Button with Init, ShowMe and HideMe wrappers; the AppController overload ignores its argument.
 */
using UnityEngine;

public class ButtonFuncion : Button {

    public void Init() {
        InitComponents();
    }

    public void Init(AppController _AppController) {
        Init();
    }

    public void ShowMe() {
        Show();
    }

    public void HideMe() {
        Hide();
    }
}
