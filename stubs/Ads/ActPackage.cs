// Stand-in for the in-house app ad: it only logs the package it would open.
using UnityEngine;

public class ActPackage : MonoBehaviour
{
	/// <summary>True with the chance, in percent, that the actadRate setting gives.</summary>
	public bool EnableDisplay()
	{
		return Random.Range(0, 100) < PlayerPrefs.GetInt("actadRate", 0);
	}

	public void Display()
	{
		Debug.Log("Act ad shown: " + PlayerPrefs.GetString("actadPackage", string.Empty));
	}
}
