// Stand-in for the audio toolkit's AudioController: no sound, it keeps the set of playing names
// and logs what plays.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	private static readonly HashSet<string> playing = new HashSet<string>();

	public static void Play(string audioID)
	{
		playing.Add(audioID);
		Debug.Log("Audio plays: " + audioID);
	}

	public static void Stop(string audioID)
	{
		playing.Remove(audioID);
		Debug.Log("Audio stops: " + audioID);
	}

	public static bool IsPlaying(string audioID)
	{
		return playing.Contains(audioID);
	}
}
