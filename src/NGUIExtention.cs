using UnityEngine;

/// <summary>
/// Shortcuts for NGUI widgets.
/// </summary>
public static class NGUIExtention
{
	public static void SetActive(this UIWidget widget, bool flg)
	{
		widget.gameObject.SetActive(flg);
	}

	/// <summary>
	/// Keeps the colour and sets only its alpha.
	/// </summary>
	public static void SetColor(this UIWidget widget, float alpha)
	{
		Color color = widget.color;
		color.a = alpha;
		widget.color = color;
	}
}
