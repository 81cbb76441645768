using UnityEngine;

/// <summary>
/// Arcade line at the best height the dot has reached, which DotController keeps in PlayerPrefs
/// "Arcade_TOP".
/// </summary>
public class TopScoreLine : MonoBehaviour {

	public void Activate() {
		transform.localPosition = new Vector3(transform.localPosition.x, PlayerPrefs.GetFloat("Arcade_TOP"), transform.localPosition.z);
		gameObject.SetActive(true);
	}
}
