/*
 * Fades a tk2d sprite's alpha back and forth: alpha lerps from minimum to maximum as t grows by
 * timestep per second, then the bounds swap and t restarts.
 */
using UnityEngine;

public class AlphaPulsing : MonoBehaviour {


    public tk2dSprite _sprite;
    float t = 0;
    Color c;
    public float minimum = 0.3f;
    public float maximum = 1.0f;
    public float timestep = 1.0f;
    // Use this for initialization
	void Start ()
    {
        _sprite = GetComponent<tk2dSprite>();
        c = Color.white;
    }
	
	// Update is called once per frame
	void Update () {

        c.a = Mathf.Lerp(minimum, maximum,t);
        t += timestep * Time.deltaTime;
        _sprite.color = c;
        // With timestep 1, each fade takes about one second.
        if (t>1)
        {
            float temporary_holder;
            temporary_holder = maximum;
            maximum = minimum;
            minimum = temporary_holder;
            t = 0.0f;
        }
	}
}
