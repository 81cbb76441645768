// Small replacement for the EasyFontTextMesh plug-in: a text label with a size and two colours,
// written from the game's calls. Nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text = string.Empty;
	public float Size;
	public Color FontColorTop = Color.white;
	public Color FontColorBottom = Color.white;
}
