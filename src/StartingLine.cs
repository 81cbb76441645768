using UnityEngine;

public class StartingLine : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hidden and non-colliding in reverse mode. Without a ChangeMode instance the current state is
	/// kept.
	/// </summary>
	void OnEnable() {
		if(ChangeMode.instance != null) {
			if(ChangeMode.instance._emode == ChangeMode.mode.reverse ) {
				GetComponent<Renderer>().enabled = false;
				GetComponent<Collider>().enabled = false;
			} else {
				GetComponent<Renderer>().enabled = true;
				GetComponent<Collider>().enabled = true;
			} 
		}
	}

}
