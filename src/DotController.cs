/*
 * Controls the player dot. Its rigidbody has no gravity until the first Jump, and each Jump zeroes
 * the velocity before applying an upward impulse. Update handles input, spins the dot while it is
 * not waiting and drives the win drift. Score, particle, color and sound requests go through the
 * Game passed to InitGame, so InitGame must run before ChangeColor, playTap or GameOver. GameOver
 * is guarded by _bStop and by _game.IsGameOver. A loss resets the dot and reports at once, while a
 * win drifts the dot for half a second first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DotComponents
{
	[Header("Character Components")]
	public GameObject _goSprite;
	public GameObject _goExplosion;
	
	public GameObject _goMainCamera;
	public GameObject _goMainCameraSecond;

	[Header("Character Colors")]
	public Color[] _cDotColors;

	[Header("Audio Sources")]
	public AudioClip _auxTap;
}

public class DotController : MonoBehaviour {
	
	public DotComponents 	_components;
	public float			_TopScore;
	
	/// <summary>
	/// Gates Update as a whole: false stops input, spin and the win drift.
	/// </summary>
	public bool				_bEnable;
	private bool				_bUpdateWin;
	/// <summary>
	/// Blocks repeat GameOver calls until ResetCaharacter or StopCharacter clears it.
	/// </summary>
	private bool				_bStop;

	public eDotState 		_eActualState;
	public eColor			_eActualColor;

	public ForceMode upwardForceType = ForceMode.Impulse;
	public float upwardForce = 6.75f;
	
	private float _fMicroPause = 0.05f;
	private float _fSpeed = 10f;
	private float _fSpeedFall = 15f;

	private float _fJourneyLength;
	private float _fStartTime;
	private AudioSource _audioSource;
	private Rigidbody _rigidBody;

	private tk2dSprite _tk2dSprite;

	private Vector3 _v3StartPosition;
	private Vector3 _v3EndPosition;

	private Game _game;
	private ShakeCamera _scrShakeCamera;
	
	private ParticleSystem _psExplosion;

	private Transform _tDefaultTransform;
	private Vector3 _v3DefPosition;

	private BoxCollider _cCollider;
	private Color _upcommingColor;

	/// <summary>
	/// Makes the starting-line stop happen once per pass: it is cleared on entering the line and
	/// set again on leaving it.
	/// </summary>
	private bool dotStopper = true;
	
	// Use this for initialization
	void Start ()
	{
		_rigidBody = GetComponent <Rigidbody>();
		_rigidBody.useGravity = false;

		_cCollider = GetComponent<BoxCollider>();
		// InitGame may have run first and chosen the second camera.
		if(_scrShakeCamera == null)
			_scrShakeCamera = _components._goMainCamera.GetComponent <ShakeCamera>();
		_audioSource = GetComponent <AudioSource>();
		_psExplosion = _components._goExplosion.GetComponent <ParticleSystem>();
		_tk2dSprite = _components._goSprite.GetComponent <tk2dSprite>();
		
		// This is a reference to the live transform, while _v3DefPosition is the value snapshot
		// that the reset methods return to.
		_tDefaultTransform = transform;
		_v3DefPosition = transform.position;
		_tk2dSprite.SetSprite ("player/" + SelectionData.LoadSelectedCharacter());
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name.Equals("startingLine") && dotStopper == true)
		{
			// Entering the starting line freezes the dot, and with gravity off it hovers until the
			// next Jump turns gravity back on.
			_rigidBody.velocity = new Vector3(0f,0f,0f);
			_rigidBody.angularVelocity = new Vector3(0, 0, 0);
			_rigidBody.useGravity = false;
			dotStopper = false;
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.name.Equals("startingLine") && dotStopper == false)
		{
			dotStopper = true;
		}
	}

	public void InitGame(Game _Game)
	{
		_game = _Game;

		_rigidBody = GetComponent <Rigidbody>();
		_rigidBody.useGravity = false;

		_tk2dSprite = _components._goSprite.GetComponent <tk2dSprite>();

		_bEnable = true;

		// The shake target is chosen on every InitGame, so it can change from one game to the
		// next.
		if(!_game.UseSecondCamera())
			_scrShakeCamera = _components._goMainCamera.GetComponent <ShakeCamera>();
		else
			_scrShakeCamera = _components._goMainCameraSecond.GetComponent <ShakeCamera>();

		_tk2dSprite.SetSprite ("player/" + SelectionData.LoadSelectedCharacter());
		AppController.cannotPause = false;
	}

	public void ResetCaharacter()
	{
		_bUpdateWin = false;
		_bStop = false;

		_rigidBody.useGravity = false;
		_rigidBody.velocity = new Vector3(0, 0, 0);
		_rigidBody.angularVelocity = new Vector3(0, 0, 0);

		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		// Restores the jump impulse and mode to their defaults, in case they were changed.
		upwardForce = 6.75f;
		upwardForceType = ForceMode.Impulse;

		StopCoroutine(winScene());

		gameObject.transform.position = _v3DefPosition;
		_tk2dSprite.SetSprite ("player/" + SelectionData.LoadSelectedCharacter());
		_tk2dSprite.transform.localScale = Vector3.one;
		_eActualState = eDotState._eWait;
		
		_bEnable = true;

		// Also calls PlaySwitchColor through ChangeColor, so every reset triggers the switch-color
		// effect.
		ChangeColor();

		AppController.cannotPause = false;
	}

	public void ShakeCamera()
	{
		_scrShakeCamera.StartShake();
	}

	public void UpdateScore()
	{
		_game.UpdateScore();
		if(ChangeMode.instance._emode == ChangeMode.mode.arcade)
		{
			// In arcade mode the local height is the score. PlayerPrefs.GetFloat returns 0 for a
			// missing key, so the first positive height gets saved under "Arcade_TOP".
			_TopScore = transform.localPosition.y;
			Debug.Log(_TopScore);
			if(PlayerPrefs.GetFloat("Arcade_TOP") < _TopScore)
			{
				PlayerPrefs.SetFloat("Arcade_TOP", _TopScore);
			}
		}
	}
	
	public void UpdateBigScore()
	{
		_game.UpdateBigScore();
	}
	
	public void PlayStarParticles(Vector3 _v3NewPos)
	{
		_game.PlayStarParticles(_v3NewPos);
	}
	
	public void PlayColorParticles(Vector3 _v3NewPos)
	{
		_game.PlayColorParticles(_v3NewPos);
	}
	
	public void GameOver(bool _bWin)
	{
		if(_bStop)	
			return;
		
		if(!_bWin)
		{	
			if(_game.IsGameOver())	return;
			
			// On a loss, ResetCaharacter clears _bStop again before Game.GameOver runs, so only
			// _game.IsGameOver guards against later calls.
			_bStop = true;
			ResetCaharacter();	
			_game.GameOver(_bWin);
		}
		else
		{
			if(_game.IsGameOver())	return;
			
			_bStop = true;
			StartCoroutine(winScene());
		}
	}
	
	public void StopCharacter()
	{
		gameObject.transform.position = _v3DefPosition;
		_eActualState = eDotState._eWait;

		_bStop = false;
	}
	
	public void StopCharacterNow()
	{
		// Leaves the position as it is and sets _bEnable false, so the dot freezes where it is
		// until it is enabled again.
		gameObject.transform.position = gameObject.transform.position;
		_eActualState = eDotState._eWait;
		_rigidBody.useGravity = false;
		_rigidBody.velocity = Vector3.zero;

		_bStop = false;
		_bEnable = false;
	}

	public void ChangeColor()
	{
		// Random.Range with ints excludes 100, so each band covers 25 of the values 0 to 99 and
		// each color has a 25% chance; for example, 60 gives green.
		int _iRand = Random.Range (0, 100);

		if(_iRand >= 75)		ChangeColor(eColor._eBlue);
		else if(_iRand >= 50)	ChangeColor(eColor._eGreen);
		else if(_iRand >= 25)	ChangeColor(eColor._eRed);
		else if(_iRand >= 0)	ChangeColor(eColor._eYellow);
	}

	private IEnumerator WaitDebug()
	{
		yield return new WaitForEndOfFrame ();
	}

	private IEnumerator AutoJump()
	{
		Debug.Log("AutoJump");
		
		yield return new WaitForSeconds (0.5f);
		StartCoroutine(WaitDebug());
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!_bEnable)	
			return;
		if(updateWin())	
			return;
		
		updateControls();

		if(_eActualState == eDotState._eWait)	
			return;
		
		// Adds 1.85 degrees per frame, so the spin rate depends on the frame rate.
		transform.eulerAngles +=  new Vector3(0, 0, 1.85f);
	}
	
	/// <summary>
	/// Hides object.GetType for calls made through a DotController reference and returns the
	/// current color instead of the runtime type.
	/// </summary>
	public eColor GetType()
	{
		return _eActualColor;
	}

	private void updateControls()
	{
		if(Input.GetKeyDown (KeyCode.Space))
			Jump ();
		
		if(Input.touchCount > 0)
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			Jump ();
	}

	public void Jump()
	{
		// The first jump is what turns gravity on; until then the dot hangs in place.
		if(!_rigidBody.useGravity)
		{
			_rigidBody.useGravity = true;
		}

		// Zeroing the velocity first gives every jump the same impulse, whatever the speed of the
		// fall.
		_rigidBody.velocity = new Vector3(0f,0f,0f);
		_rigidBody.AddForce (Vector3.up * upwardForce, upwardForceType);
		if(_rigidBody.velocity.magnitude > 6.75f)
		{
			_rigidBody.velocity = new Vector3(0f, 6f, 0f);
		}

		playTap();
		SetDotState(eDotState._eRise);
	}

	private void updateMoveUp()
	{
	}
	
	private void updateMoveDown()
	{
	}

	private void updateMicroPause()
	{
	}

	private void setMoveUpProperty()
	{
		_v3StartPosition = transform.position;
		_v3EndPosition = new Vector3(_v3StartPosition.x, _v3StartPosition.y + 1.15f, _v3StartPosition.z);

		_fStartTime = Time.time;
		_fJourneyLength = Vector3.Distance(_v3StartPosition, _v3EndPosition);
	}

	public void ChangeColor(eColor _newColor)
	{
		// The inner if is the whole body of the outer one. Outside swap mode, choosing the current
		// color re-rolls recursively until the color differs, while swap mode accepts the same
		// color again.
		if(ChangeMode.instance._emode != ChangeMode.mode.swap)
		if(_newColor == _eActualColor)
		{
			ChangeColor();
			return;
		}
		
		_eActualColor = _newColor;
		
		// The enum maps to palette indices as follows: red 0, yellow 1, blue 2, green 3.
		if(_eActualColor == eColor._eBlue)		_tk2dSprite.color = _game.GetColor(2);
		else if(_eActualColor == eColor._eGreen)_tk2dSprite.color = _game.GetColor(3);
		else if(_eActualColor == eColor._eRed)	_tk2dSprite.color = _game.GetColor(0);
		else if(_eActualColor == eColor._eRed)	_tk2dSprite.color = _game.GetColor(0);
		else if(_eActualColor == eColor._eYellow)_tk2dSprite.color = _game.GetColor(1);

		_game.PlaySwitchColor();
	}

	public void PlayExplosion()
	{
		// Hides the sprite by scaling it to zero; ResetCaharacter restores a scale of one.
		_tk2dSprite.transform.localScale = Vector3.zero;
		_psExplosion.Play();
	}

	public void SetCharacterSprite(int _iCharacterID)
	{
		_tk2dSprite.SetSprite ("player/" + SelectionData.LoadSelectedCharacter() );
	}
	
	/// private methods
	
	private void SetDotState(eDotState _eNewState)
	{
		_eActualState = _eNewState;
	}

	private bool checkHomePosition()
	{
		return false;
	}
	
	// change camera
	private bool ChangeCameraPosition()
	{
		if(_eActualState == eDotState._eWait)	return false;
		
		return false;
	}

	private void Win()
	{
		_bUpdateWin = true;
	}

	private IEnumerator winScene()
	{
		// Each step checks IsGameOver again, because the game may have ended during the
		// half-second wait.
		if(!_game.IsGameOver())
			Win();

		yield return new WaitForSeconds(0.5f);

		if(!_game.IsGameOver())
			ResetCaharacter();
		if(!_game.IsGameOver())
			_game.GameOver(true);
	}

	private bool updateWin()
	{
		if(!_bUpdateWin)
			return false;

		if(ChangeMode.instance._emode == ChangeMode.mode.reverse)
		{
			// Moves 0.33 / 2 = 0.165 units per frame, down in reverse mode and up otherwise, so
			// the drift distance depends on the frame rate.
			transform.position = new Vector3(transform.position.x, transform.position.y - 0.33f/2f, transform.position.z);		
		}
		else
		{
			transform.position = new Vector3(transform.position.x, transform.position.y + 0.33f/2f, transform.position.z);		
		}

		return true;
	}
	
	private void playTap()
	{
		// The tap clip is assigned only once, when the source has no clip. A tap that comes while
		// the clip is still playing is dropped rather than restarted.
		if(!_game.IsMusicEnabled())	return;
		
		if(_audioSource.clip == null)	
			_audioSource.clip = _components._auxTap;
		if(_audioSource.isPlaying) 	return;
		
		_audioSource.Play();
	}

	public void Pause()
	{
		_bEnable = false;
		SetDotState(eDotState._eWait);
	}

	public void WaitFromPause()
	{
		StopCharacter();
	}
	
	public void UnPause()
	{
		_bEnable = true;
		// Turns gravity on and sets the state to fall, so the dot drops and spins as soon as play
		// resumes.
		_rigidBody.useGravity = true;
		SetDotState(eDotState._eFall);
	}
 }
