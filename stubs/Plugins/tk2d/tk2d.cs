// Small replacement for the tk2d (2D Toolkit) plug-in: sprites, the sprite collection, the static
// sprite batcher, the camera, the UI manager and the UI button, written from the game's calls.
// Nothing is drawn; sprites keep their colour and the name of the sprite shown.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public string spriteName = string.Empty;

	public void SetSprite(string name)
	{
		spriteName = name;
	}
}

public class tk2dSlicedSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string[] spriteNames = new string[0];

	// -1 when the collection holds no sprite of that name.
	public int GetSpriteIdByName(string name)
	{
		return System.Array.IndexOf(spriteNames, name);
	}
}

public class tk2dBatchedSprite
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId = -1;
	public string name = string.Empty;
	public Matrix4x4 relativeMatrix;
	public Vector3 position;
	public Color color = Color.white;
	public Vector3 localScale = Vector3.one;
	public Vector3 baseScale = Vector3.one;
}

public class tk2dStaticSpriteBatcher : MonoBehaviour
{
	public enum Flags { None = 0, GenerateCollider = 1 }

	public tk2dBatchedSprite[] batchedSprites = new tk2dBatchedSprite[0];
	public Flags flags = Flags.GenerateCollider;
	// The sprites of the last Build, in the object's space.
	public tk2dBatchedSprite[] builtSprites = new tk2dBatchedSprite[0];

	public void SetFlag(Flags flag, bool value)
	{
		flags = value ? flags | flag : flags & ~flag;
	}

	public void Build()
	{
		builtSprites = System.Array.FindAll(batchedSprites, s => s != null);
	}
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dUIManager : MonoBehaviour
{
	public Camera UICamera;
}

// A UI button: when pressed, released and clicked it sends the target object the message named
// for each, with itself as the argument.
public class tk2dUIItem : MonoBehaviour
{
	public GameObject target;
	public string pressedMessage = string.Empty;
	public string releasedMessage = string.Empty;
	public string clickedMessage = string.Empty;

	// A tap: press, release and click.
	public void Click()
	{
		send(pressedMessage);
		send(releasedMessage);
		send(clickedMessage);
	}

	private void send(string message)
	{
		if (target != null && !string.IsNullOrEmpty(message))
			target.SendMessage(message, this);
	}
}
