using UnityEngine;

//! Clase que se ocupa de realizar el movimiento de shake a la camara cuando muera el personaje
public class ShakeCamera : MonoBehaviour {
	
	private bool _bEnable = false;
	private bool _bEndScene = false;
	private Vector3 _v3Position;
	private float _fShakeDecay = 0.2f;
	private float _fShakeIntensity = 5.0f;

	private void Start () {
		init ();
	}

	void init(){
		// The position captured here is where every shake returns the camera, so the camera must
		// already be in place at Start.
		_v3Position = this.transform.position;
		_fShakeDecay = 0.2f;
		_fShakeIntensity = 5.0f;
	}

	// El update solo se ejecuta cuando la variable _bEnable sea true. 
	// Solo se ejecuta cuando el dot muere
    private void Update () {

		if(_bEnable == false)
			return;

		if(_fShakeIntensity > 0){
			if(!_bEndScene){
				this.transform.position = new Vector3(_v3Position.x + Random.Range(0f, 0.05f), _v3Position.y + Random.Range(0f, 0.05f), _v3Position.z);

			}else{
				this.transform.position = new Vector3(_v3Position.x + Random.Range(0f, 3.5f), _v3Position.y + Random.Range(0f, 3.5f), _v3Position.z);

			}
 			// With decay 0.2 and intensity 5 the death shake lasts about 25 frames; with decay 0.9
 			// the end-of-level shake lasts about 6.
 			_fShakeIntensity -= _fShakeDecay;

		}else{
			resetShake();
		}
	}

	public void StartShake(){
		resetShake ();
		_bEndScene = false;
		_bEnable = true;
	}

	public void startShakeEndLvl(){
		// The reset comes first because it restores the default decay, and that value is then
		// overridden.
		resetShake ();
		_fShakeDecay = 0.9f;
		_fShakeIntensity = 5.0f;
		_bEndScene = true;
		_bEnable = true;
	}

	public void resetShake(){
		this.transform.position = _v3Position;
		_bEndScene = false;
		_bEnable = false;
		_fShakeDecay = 0.2f;
		_fShakeIntensity = 5.0f;
	}
}
