/*
 * A top panel animated through AudioVideoComponent; Init only caches components, and the panel
 * also holds a title object.
 */
using UnityEngine;

[System.Serializable]
public class TopPanelComponents {
    public GameObject _goTitle;
}


public class TopPanel : AudioVideoComponent {

    public TopPanelComponents _components;

    public void Init() {
        InitComponents();
    }
}
