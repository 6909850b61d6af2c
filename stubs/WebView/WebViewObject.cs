// Stand-in for the web-view plug-in: nothing is shown on screen. It fetches the page it is asked
// to load, and logs what it loads and whether it is visible.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	public bool visibility { get; private set; }

	/// <summary>The page never calls back: there is no page script here.</summary>
	public void Init(Action<string> cb)
	{
	}

	public void LoadURLWithData(string url)
	{
		Debug.Log("WebView loads " + url);
		using (var www = new WWW(url))
		{
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogWarning("WebView could not load " + url + ": " + www.error);
			}
		}
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Debug.Log(string.Format("WebView margins {0},{1},{2},{3}", left, top, right, bottom));
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
		Debug.Log("WebView " + (v ? "shown" : "hidden"));
	}
}
