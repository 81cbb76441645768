/*
 * Writes the saved level counts for three modes from PlayerPrefs onto text meshes, each as a count
 * out of 100, plus their sum out of 300. This runs whenever the object is enabled or disabled, or
 * when Refresh is called.
 */
using UnityEngine;

public class RefreshLevels : MonoBehaviour {
	public GameObject goTextChallenge;
	public GameObject goTextReverse;
	public GameObject goTextSwap;
	public GameObject totalLevels;

	public AppController _Controller;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnDisable() {
		Refresh ();	
	}

	public void OnEnable() {
		Refresh ();
	}

	public void Refresh() {
		
		if(goTextChallenge != null && goTextReverse != null && goTextSwap != null && totalLevels != null) {
			goTextChallenge.GetComponent<EasyFontTextMesh>().Text = PlayerPrefs.GetInt("levels_ch").ToString() + "/ 100";
			goTextReverse.GetComponent<EasyFontTextMesh>().Text = PlayerPrefs.GetInt("levels_rev").ToString() + "/ 100";
			goTextSwap.GetComponent<EasyFontTextMesh>().Text = PlayerPrefs.GetInt("levels_swap").ToString() + "/ 100";

			// Keys that were never saved read as 0, so counts of 12, 5 and 0 show "TOTAL: 17/
			// 300".
			int all = PlayerPrefs.GetInt("levels_ch") + PlayerPrefs.GetInt("levels_rev") + PlayerPrefs.GetInt("levels_swap");
			totalLevels.GetComponent<EasyFontTextMesh>().Text = "TOTAL: " + all  + "/ 300";
		}
	}
}
