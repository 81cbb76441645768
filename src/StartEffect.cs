using UnityEngine;
using System.Collections;

//! Componentes utilizados en la clase StartEffect.
[System.Serializable]
public class StartEffectComponents {
	[Header("Game Objects")]
	public GameObject _goSprBackground;
	[Header("Colors")]
	public Color _cDefaultColor;
}

//! Clase que contiene el efecto transicion que ocurre al comenzar cada nivel
public class StartEffect : MonoBehaviour {

	/// <summary>
	/// Background sprite and the colour it starts from.
	/// </summary>
	public StartEffectComponents _components; //!< Componentes a utilizar en la escena StartEffect
	public bool _bEnable; //!< Se utiliza para activar o desactivar el update

	private Color _cActual; 
	public float _fColorDiff;
	private float _fColorInc;
	private MeshRenderer _renderer; //!< Objeto de tipo MeshRenderer que contiene el renderer de la escena
	private tk2dSprite _tk2dSprBackground; //!< Objeto de tipo tk2dSprite que contiene el background de la escena

	// Metodo que se utiliza para inicializar
	public void Init(){
		initComponents();
		initVars();
	}

	//! Metodo que se encarga de inicializar los componentes  que se usaran en la escena.
	void initComponents(){ 
		_tk2dSprBackground = _components._goSprBackground.GetComponent<tk2dSprite> (); //!< En el background
		_renderer = _components._goSprBackground.GetComponent<MeshRenderer> (); //!< En renderer 
		_cActual = _components._cDefaultColor;
	}

	//! Metodo que se encarga de inicializar las variables que se usaran en la escena.
    void initVars () {
		_renderer.enabled = false; //!< Inicia el renderer como desactivado
		_bEnable = false; //!< Inicia el _bEnable como desactivado
		_fColorDiff = 0f;
		// At 0.013 per frame the fade reaches 1 after about 77 frames.
		_fColorInc = 0.013f;
	}
	

	// Se actualiza constantemente
    void Update () {
		updateEffect ();
	}
	

	//! Metodo que se encarga de resetear el color de la escena
	public void StartEffet(){
		Reset();
		_renderer.enabled = true;

		// The fade waits 0.5 s only when this object exists and is active; otherwise it starts at
		// once.
		GameObject GameScene = GameObject.Find("4.SceneGame");

		if (GameScene == null) {
			_bEnable = true;
			return;
		}

		
		if (GameScene.activeSelf) 
			StartCoroutine (setEnable ()); 
		else _bEnable = true;

	}

	//! Metodo que espera .5 segundos antes de setear el enable a true.
	IEnumerator setEnable() {
		yield return new WaitForSeconds(.5f);
		_bEnable = true;
	}
	
	//! Metodo que se encarga de resetear los valores
	public void Reset(){
		_renderer.enabled = false;
		_bEnable = false;
		_cActual = _components._cDefaultColor;
		_tk2dSprBackground.color = _components._cDefaultColor;
		_fColorDiff = 0f;
	}

	//! Metodo que recupera el color de la escena
	public void SetBlackScreen(){
		_bEnable = false;
		_cActual = _components._cDefaultColor;
		_tk2dSprBackground.color = _components._cDefaultColor;
		_renderer.enabled = true;
	}


	//! Metodo que se encarga de actualizar, dependiendo del _bEnable ira desvaneciendo el color default
	void updateEffect(){
		if(!_bEnable)
			return;
		
		_fColorDiff += _fColorInc;
		// The alpha is 1 minus the progress, clamped to 0..1, so the overlay fades from opaque to
		// clear.
		_cActual.a = Mathf.MoveTowards (0, 1, 1 - _fColorDiff);
		_tk2dSprBackground.color = _cActual;

		// After a full fade, Reset hides the renderer and puts the colour back to its default.
		if (_fColorDiff > 1) {
			Reset();
		}
	}

}
