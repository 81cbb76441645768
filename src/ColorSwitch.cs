/*
 * A color switcher. When the object named MainCharacter touches it by collision or trigger, it
 * hides itself, disables its collider, recolors that character's DotController and plays the color
 * particles. Touching an obstacle only hides it, and Restart shows it again.
 */
using UnityEngine;

public class ColorSwitch : MonoBehaviour {

    private void Start () {
		// Sets the box collider to 1.5 by 1.5, with a depth of 10 units.
		GetComponent<BoxCollider> ().size = new Vector3 (1.5f, 1.5f, 10);
	}

    private void Update () {
	}

	void OnCollisionEnter(Collision other){
		// An obstacle hit hides the switcher but does not return; the name check below then ends
		// handling.
		if(other.gameObject.GetComponent<Obstacle>()) {
            Debug.Log("Deactivated due to collision");
			Deactivate();
		}
       
        // In either mode only MainCharacter passes; here particles play before the color change,
        // while the trigger path changes color first.
        if(ChangeMode.instance._emode == ChangeMode.mode.arcade ) {
            if (!other.gameObject.name.Equals("MainCharacter"))
                return;
            Deactivate();
            other.gameObject.GetComponent<DotController>().PlayColorParticles(this.transform.position);
            other.gameObject.GetComponent<DotController>().ChangeColor();
        }else {
            if (!other.gameObject.name.Equals("MainCharacter"))
                return;
            Deactivate();
            other.gameObject.GetComponent<DotController>().PlayColorParticles(this.transform.position);
            other.gameObject.GetComponent<DotController>().ChangeColor();
        }
	}

	void Deactivate(){
        // Hides every MeshRenderer on this object and its children and turns the collider off, so
        // it cannot fire again until Activate.
        MeshRenderer[] sprs = GetComponentsInChildren<MeshRenderer>();
        foreach (Renderer spr in sprs) {
            spr.enabled = false;
        }
        GetComponent<Collider>().enabled = false; 
	}

	void Activate(){
        MeshRenderer[] sprs = GetComponentsInChildren<MeshRenderer>();
        foreach (Renderer spr in sprs) {
            spr.enabled = true;
        }
        GetComponent<Collider>().enabled = true; 
        
    }

    void OnTriggerEnter(Collider other){
        if (other.gameObject.GetComponent<Obstacle>()) {
            Debug.Log("Deactivated due to collision");
            Deactivate();
        }
       
            if (ChangeMode.instance._emode == ChangeMode.mode.arcade) {
                if (!other.gameObject.name.Equals("MainCharacter"))
                    return;
                Deactivate();
                other.gameObject.GetComponent<DotController>().ChangeColor();
                other.gameObject.GetComponent<DotController>().PlayColorParticles(this.transform.position);
            }else {
                if (!other.gameObject.name.Equals("MainCharacter"))
                    return;
                Deactivate();
                other.gameObject.GetComponent<DotController>().ChangeColor();
                other.gameObject.GetComponent<DotController>().PlayColorParticles(this.transform.position);
            }
	}

	public void Restart(){
		Activate();
	}

}
