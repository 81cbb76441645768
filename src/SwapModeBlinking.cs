/*
 * Drives a sprite's blink through its Animator. restart zeroes the alpha and fires alphazero, and
 * ChangeColorOnSides sets a color and fires activate.
 */
using UnityEngine;

public class SwapModeBlinking : MonoBehaviour {

	public SpriteRenderer _renderer;

	// Use this for initialization
	void Awake () {
	
	}

	public void restart(){
		Color c = _renderer.color;
		c.a = 0;
		_renderer.color = c;
		GetComponent<Animator>().SetTrigger("alphazero");
	}
	
	public void ChangeColorOnSides(Color c){
		_renderer.color = c;
		GetComponent<Animator>().SetTrigger("activate");
	}
}
