// Stand-in for the maker's log client: it posts the player's hash, the os and the given data to
// the game's server at ServerExamination.BaseURL.
using System;
using System.Collections;
using UnityEngine;

namespace ActTransmission
{
	public class PostData
	{
		public string key;
		public string value;

		public PostData(string key, string value)
		{
			this.key = key;
			this.value = value;
		}
	}

	public static class DataTransmission
	{
		/// <summary>Makes the player's hash once and keeps it in the "hash" preference.</summary>
		public static void SetHash()
		{
			if (!PlayerPrefs.HasKey("hash"))
			{
				PlayerPrefs.SetString("hash", Guid.NewGuid().ToString("N"));
			}
		}

		/// <summary>The launch log.</summary>
		public static IEnumerator LogToServer()
		{
			return LogToServer(true, new PostData[0]);
		}

		public static IEnumerator LogToServer(bool launch, PostData[] data)
		{
			WWWForm form = new WWWForm();
			form.AddField("hash", PlayerPrefs.GetString("hash"));
			form.AddField("os", "android");
			form.AddField("launch", launch ? 1 : 0);
			foreach (PostData d in data)
			{
				form.AddField(d.key, d.value);
			}
			using (WWW www = new WWW(ServerExamination.BaseURL + "log.php", form))
			{
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					Debug.LogWarning("log: " + www.error);
				}
			}
		}
	}
}
