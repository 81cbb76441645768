/*
 * A scroll area animated through AudioVideoComponent; Init only caches its components.
 */
using UnityEngine;

public class ScrollContent : AudioVideoComponent {
   

    public void Init() {
        InitComponents();
    }
}
