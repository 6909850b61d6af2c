// Stand-in for NGUI, the UI library: widgets keep what they would show. A button press is a
// SendMessage of the button's function to its target (the host's send command).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;

	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
}
