using UnityEngine;

/// <summary>
/// Label on the menu and game modes screens; shows its text in the device language with its size.
/// </summary>
public class GameModesTextScript : MonoBehaviour {

	public AppController _appController;
	public int _iTextID;

	public void Refresh() {
		_appController.SetLocalizedText(GetComponent<EasyFontTextMesh>(), _iTextID);
	}
}
