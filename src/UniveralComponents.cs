/*
 * A generic AudioVideoComponent whose Init only caches its Animation and AudioSource.
 */
using UnityEngine;



public class UniveralComponents : AudioVideoComponent {
   

    public void Init() {
        InitComponents();
    }
}
