/*
 * Scrolls the scroll area each time the object named "MainCharacter" touches this object's
 * trigger. A trigger event records the start and end points and the start time, then sets
 * _bUpdatePosition. Update then lerps the area by elapsed time times speed until the fraction
 * reaches 1. The move goes down 3.1 units, or up 1 unit in reverse mode, and trigger events that
 * arrive while a move is running are ignored. Separate methods switch the box collider centre for
 * reverse mode and for the other modes.
 */
using UnityEngine;

[System.Serializable]
public class CameraComponents
{
	public GameObject _goCharacter;
	public GameObject _goScrollArea;
}

public class CameraController : MonoBehaviour
{
	public CameraComponents _components;

	private DotController _scrDotController;

	public bool _bUpdatePosition;
	private float _fMicroPause = 0.05f;
	private float _fSpeed = 16.53f;

	private float _fJourneyLength;
	private float _fStartTime;
	private Vector3 _v3StartPosition;
	private Vector3 _v3EndPosition;

	public Vector3 _colliderCenterDefault;
	public Vector3 _colliderCenterReverse;

	// Use this for initialization
	void Start () 
	{
		_scrDotController = _components._goCharacter.GetComponent <DotController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!_bUpdatePosition)
			return;
		updatePosition();
	}

	public void SetupColliderForReverseMode()
	{
		GetComponent<BoxCollider>().center = _colliderCenterReverse;
	}

	public void SetupColiderForOtherModes()
	{
		GetComponent<BoxCollider>().center = _colliderCenterDefault;
	}

	public void ResetCamera()
	{
		// Snaps only the y coordinate back to 0 and keeps x and z.
		_components._goScrollArea.transform.position = new Vector3(_components._goScrollArea.transform.position.x, 0, _components._goScrollArea.transform.position.z);
	}

	private void setMoveUpProperty()
	{
		if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			_v3StartPosition = _components._goScrollArea.transform.position;
			_v3EndPosition = new Vector3(_v3StartPosition.x, _v3StartPosition.y + 1f, _v3StartPosition.z);
			
			_fStartTime = Time.time;
			_fJourneyLength = Vector3.Distance(_v3StartPosition, _v3EndPosition);
			_bUpdatePosition = true;
		}
		else
		{
			_v3StartPosition = _components._goScrollArea.transform.position;
			_v3EndPosition = new Vector3(_v3StartPosition.x, _v3StartPosition.y - 3.1f, _v3StartPosition.z);
			
			_fStartTime = Time.time;
			_fJourneyLength = Vector3.Distance(_v3StartPosition, _v3EndPosition);
			_bUpdatePosition = true;
		}
	}

	private void updatePosition()
	{
		// With speed 4.861765 a 3.1-unit move takes about 3.1 / 4.861765 = 0.64 s, and the 1-unit
		// reverse move takes about 0.21 s. Vector3.Lerp clamps the fraction, so a late frame lands
		// exactly on the end point.
		float distCovered = (Time.time - _fStartTime) * _fSpeed;
		float fractionofjourney = distCovered / _fJourneyLength;
		_components._goScrollArea.transform.position = Vector3.Lerp(_v3StartPosition, _v3EndPosition, fractionofjourney);

		if(fractionofjourney >= 1)
			_bUpdatePosition = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(_bUpdatePosition)
			return;
		if(!other.gameObject.name.Equals("MainCharacter"))
			return;

		// Overwrites the initial 16.53, so after the first trigger every move runs at this speed.
		_fSpeed = 4.861765f;
		setMoveUpProperty();
	}
	
	void OnTriggerStay(Collider other)
	{
		// Stay and exit repeat the same check, so a character still inside the trigger when a move
		// finishes starts another move on the next physics step.
		if(_bUpdatePosition)
			return;
		if(!other.gameObject.name.Equals("MainCharacter"))
			return;

		_fSpeed = 4.861765f;
		setMoveUpProperty();
	}
	
	void OnTriggerExit(Collider other)
	{
		if(_bUpdatePosition)
			return;
		if(!other.gameObject.name.Equals("MainCharacter"))
			return;

		_fSpeed = 4.861765f;
		setMoveUpProperty();
	}
}
