/*
 * Collectible star: when the object named MainCharacter touches it, the star disappears, plays
 * star particles and adds a normal or big score to that character's DotController. Restart shows
 * it again and rerolls its size.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	private bool _bBigScore = false;
	public bool _shouldReset = false;
	public Color c;
	private void Start () {
		// The second child is hidden, and the first child's tk2dSprite shows the chosen size.
		this.transform.GetChild (1).gameObject.SetActive (false);
		GetComponent<BoxCollider> ().size = new Vector3 (1.5f, 1.5f, 10);

		// Range(1, 100) yields 1 to 99; only 2 to 12 count as big, which is 11 of 99 values, about
		// 11%.
		int bonus = Random.Range (1, 100);

		if (bonus > 1 && bonus < 13) {
			_bBigScore = true;
			this.transform.GetChild (0).gameObject.GetComponent<tk2dSprite> ().SetSprite ("star_big");

		}else{
			_bBigScore = false;
			this.transform.GetChild(0).gameObject.GetComponent<tk2dSprite> ().SetSprite ("star_small");
		}

	}
	
    private void LateUpdate () {
		
	}

	public void create(){
	}
	void OnCollisionEnter(Collision other){

		// A pending reset shows the star and rerolls its size before the name check, whatever
		// touched it.
		if ( _shouldReset ) {
			Restart(); 
		}
		if(!other.gameObject.name.Equals("MainCharacter"))
			return;


	
		this.gameObject.SetActive(false);
        other.gameObject.GetComponent<DotController>().PlayStarParticles(this.transform.position);
        if (!_bBigScore) {
			other.gameObject.GetComponent<DotController> ().UpdateScore ();
		}else{
			other.gameObject.GetComponent<DotController> ().UpdateBigScore ();
		}
	}

    void OnTriggerEnter(Collider other){

        if ( _shouldReset ) {
          Debug.Log( "should reset" ); 
            Restart(); 
        }
        if (!other.gameObject.name.Equals("MainCharacter"))
            return;

        this.gameObject.SetActive(false);
        other.gameObject.GetComponent<DotController>().PlayStarParticles(this.transform.position);
        if (!_bBigScore) {
            other.gameObject.GetComponent<DotController>().UpdateScore();
        }
        else {
            other.gameObject.GetComponent<DotController>().UpdateBigScore();
        }
    }

	public void Restart(){
		this.gameObject.SetActive(true);

        int bonus = Random.Range(1, 100);

		if (bonus > 1 && bonus < 13) {
			_bBigScore = true;
			this.transform.GetChild (0).gameObject.GetComponent<tk2dSprite> ().SetSprite ("star_big");

		}else{
			_bBigScore = false;
			this.transform.GetChild(0).gameObject.GetComponent<tk2dSprite> ().SetSprite ("star_small");
		}

        // Clearing the flag stops the next contact from rerolling again.
        _shouldReset = false;
	}

}
