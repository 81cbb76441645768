using UnityEngine;

/// <summary>
/// Empty placeholder behaviour with no logic yet.
/// </summary>
public class WindowLevelSave : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
