/*
 * In swap mode, picks a new color every five seconds: the side objects change at once and the
 * player's dot follows 2.7 seconds later. EnableThis stops running coroutines, resets and shows
 * the sides, then starts the cycle. DisableThis hides the sides and stops the cycle.
 */
using System.Collections;
using UnityEngine;

public class ColorSwapMode : MonoBehaviour {
    public DotController _player;
    public Game _game;
    public GameObject[] sides;


	public void StartTimer () {
		// Only swap mode starts the cycle.
		if (ChangeMode.instance._emode == ChangeMode.mode.swap)
			ChangeColorByTime (1.0f);
	}

	IEnumerator _recursiceCoroutine()
	{
		yield return new WaitForSeconds(5.0f);

		// The two coroutines start each other: this one waits 5 seconds, then _changeColorByTime
		// picks a color and restarts this one at once, so the cycle runs until StopAllCoroutines.
		StartCoroutine (_changeColorByTime (5.0f));
	}

	public void ChangeColorByTime(float _time){
		if (isActiveAndEnabled) {
			StartCoroutine (_recursiceCoroutine ());
		}
	}

    private IEnumerator _changeColorByTime(float time) {
        UpcommingColor();

        StartCoroutine(_recursiceCoroutine());

        yield return new WaitForSeconds(time);
        
    }

    public IEnumerator waitAndChangeColor(int iColor) {
        // The dot's color lags the sides by 2.7 seconds; indexes 0 to 3 map to blue, green, red
        // and yellow, and any other index changes nothing.
        yield return new WaitForSeconds(2.7f);
        if (iColor == 0){
            Debug.Log("Changing color of DOT to blue " );
            _player.ChangeColor(eColor._eBlue);
        }
        if (iColor == 1) {
            Debug.Log("Changing color of DOT to green ");
            _player.ChangeColor(eColor._eGreen);
        }
        if (iColor == 2) {
            Debug.Log("Changing color of DOT to red ");
            _player.ChangeColor(eColor._eRed);
        }
        if (iColor == 3) {
            Debug.Log("Changing color of DOT to yellow ");
            _player.ChangeColor(eColor._eYellow);
        }

    }
    internal void changeSidesColor(int iColor) {
        // Black remains only if iColor is outside 0 to 3.
        Color col = Color.black;
        if (iColor == 0) {
            col = Color.blue;
            Debug.Log("Changing Color to : blue ");
        }
        if (iColor == 1) {
            col = Color.green;
            Debug.Log("Changing Color to : green ");
        }
        if (iColor == 2) {
            col = Color.red;
            Debug.Log("Changing Color to : red ");
        }
        if (iColor == 3) {
            col = Color.yellow;
            Debug.Log("Changing Color to : yellow ");
        }
        foreach (GameObject side in sides) {
            side.GetComponent<SwapModeBlinking>().ChangeColorOnSides(col);
        }
    }

    public void UpcommingColor() {
        // The integer range gives 0 to 99, so each of the four bands of 25 values has a 25%
        // chance; for example, 60 falls in 50 to 74 and picks green.
        var iRandomColor = UnityEngine.Random.Range(0, 100);
        if(iRandomColor >= 75) {
            StartCoroutine(waitAndChangeColor(0));
            changeSidesColor(0);
            
        }else if(iRandomColor >= 50) {
            StartCoroutine(waitAndChangeColor(1));
            changeSidesColor(1);
        }
        else if (iRandomColor >= 25) {
            StartCoroutine(waitAndChangeColor(2));
            changeSidesColor(2);
        }else if(iRandomColor >= 0) {
            StartCoroutine(waitAndChangeColor(3));
            changeSidesColor(3);
        }
    }

    public void DisableThis() {
        foreach(GameObject side in sides) {
            side.GetComponent<SpriteRenderer>().enabled = false;
            side.GetComponent<SwapModeBlinking>().restart();
        }
        StopAllCoroutines();
    }

    public void EnableThis() {
        StopAllCoroutines();
        foreach (GameObject side in sides) {
            side.GetComponent<SwapModeBlinking>().restart();
			side.GetComponent<SpriteRenderer>().enabled = true;
		}
        StartTimer();
    }
}
