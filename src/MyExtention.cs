using UnityEngine;
using System.Xml;

/// <summary>
/// Shortcuts for renderers and for reading the settings XML.
/// </summary>
public static class MyExtention
{
	public static void SetActive(this Renderer renderer, bool flg)
	{
		renderer.gameObject.SetActive(flg);
	}

	/// <summary>
	/// Keeps the colour and sets only its alpha.
	/// </summary>
	public static void SetColor(this SpriteRenderer renderer, float alpha)
	{
		Color color = renderer.color;
		color.a = alpha;
		renderer.color = color;
	}

	public static string StringParse(XmlDocument doc, string xpath)
	{
		return doc.SelectSingleNode(xpath).InnerText;
	}

	public static int IntParse(XmlDocument doc, string xpath)
	{
		return int.Parse(StringParse(doc, xpath));
	}
}
