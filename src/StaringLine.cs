using UnityEngine;

/// <summary>
/// Empty behaviour; it holds no state and does no per-frame work.
/// </summary>
public class StaringLine : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
