// Stand-in for 2D Toolkit's text mesh, sprites and sprite collection, with only what Bike Blast's scripts use:
// they hold their values (text, scale, color, clip rect); nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Vector3 scale = Vector3.one;
	/// <summary>
	/// Black, where 2D Toolkit's default is white.
	/// </summary>
	public Color color = new Color { a = 1f };
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public Color color = new Color { a = 1f };
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
