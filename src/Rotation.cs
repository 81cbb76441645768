/*
 * Spins its object every frame around the chosen axis by _rotationSpeed degrees, adding when
 * _bRotate is true and subtracting otherwise.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

	private bool _bEnable = false;
	public bool _bRotate = false;
	public float _rotationSpeed = 0.65f;
	public enum Axis{x,y,z}
	public Axis _axis = Axis.z;

	private void Start () {
		// _bEnable starts false and is flipped here, so nothing spins before Start.
		_bEnable = !_bEnable;
	}

    private void Update () {
		if(_bEnable == false)
			return;

		// The step is per frame and not scaled by time: 0.65 at 60 frames a second is 39 degrees a
		// second.
		if(_axis == Axis.x){
			if(_bRotate)
				this.transform.eulerAngles = this.transform.eulerAngles + new Vector3(_rotationSpeed, 0, 0);
			else
				this.transform.eulerAngles = this.transform.eulerAngles - new Vector3(_rotationSpeed, 0, 0);

		}else if(_axis ==  Axis.y){
			if(_bRotate)
				this.transform.eulerAngles = this.transform.eulerAngles + new Vector3(0, _rotationSpeed, 0);
			else
				this.transform.eulerAngles = this.transform.eulerAngles - new Vector3(0, _rotationSpeed, 0);
			
		}else if(_axis ==  Axis.z){
			if(_bRotate)
				this.transform.eulerAngles = this.transform.eulerAngles + new Vector3(0, 0, _rotationSpeed);
			else
				this.transform.eulerAngles = this.transform.eulerAngles - new Vector3(0, 0, _rotationSpeed);
		}
	}
}
