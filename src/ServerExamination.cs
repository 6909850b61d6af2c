using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Finds the game server: the GAME_SERVER_URL setting names where to ask, and the answer is the
/// base URL every request is built on. BaseURL stays empty when the server can't be asked.
/// </summary>
public static class ServerExamination
{
	public static string BaseURL = string.Empty;

	public static IEnumerator IRequestWWW()
	{
		BaseURL = string.Empty;
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			yield break;
		}
		using (WWW www = new WWW(url))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				BaseURL = www.text;
			}
			else
			{
				Debug.LogWarning("ServerExamination: " + www.error);
			}
		}
	}
}
