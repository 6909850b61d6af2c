// Stand-in for NGUI, the UI library: widgets keep what they would show. A button carries the
// calls its press makes and an input field the call its text is submitted to, as the scene
// file's components do; the host presses and types (press, type).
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
	public UILabel label;
	public GameObject target;
	public string functionName;

	/// <summary>Takes the typed text, shows it and sends it to the target.</summary>
	public void Submit(string text)
	{
		value = text;
		label.text = text;
		target.SendMessage(functionName, text);
	}
}

/// <summary>
/// One call a button's press makes: the function sent to the target, with the argument if there
/// is one. A button that makes several calls carries one of these for each, in order.
/// </summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public string argument;

	public void Press()
	{
		target.SendMessage(functionName, argument);
	}
}
