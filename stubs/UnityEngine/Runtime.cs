// Stand-in for Unity's engine (UnityEngine): time, scenes, the screen, the device's input,
// preferences, logging and resources.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeSinceLevelLoad { get { return (float)Engine.levelTime; } }
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		/// <summary>Loads the scene at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(name);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public enum AndroidActivityIndicatorStyle
	{
		Small = 2
	}

	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style)
		{
		}

		public static void StartActivityIndicator()
		{
			Debug.Log("Handheld: activity indicator on");
		}

		public static void StopActivityIndicator()
		{
			Debug.Log("Handheld: activity indicator off");
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message == null ? "Null" : message.ToString());
		}

		public static void LogWarning(object message)
		{
			Write("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Engine.Errors.Add(message.ToString());
			Write("Error: " + message);
		}

		public static void LogException(Exception e)
		{
			LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		private static void Write(string line)
		{
			Engine.Log.Add(line);
			Console.WriteLine(line);
		}
	}

	/// <summary>Preferences, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// The art is missing: every path gives a blank placeholder prefab of that name, whose clones,
		/// like an effect that has played, are gone at the end of their frame.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject go = Engine.Prefab(path);
			go.blank = true;
			return go;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>
	/// The device. The host sets the pointer and the tilt before a frame; a held pointer is also
	/// the one touch. Presses and releases last one frame.
	/// </summary>
	public static class Input
	{
		private static bool held, down, up;
		private static Vector3 lastPosition;

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

		public static Touch[] touches
		{
			get
			{
				if (!held && !up)
				{
					return new Touch[0];
				}
				TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended
					: mousePosition == lastPosition ? TouchPhase.Stationary : TouchPhase.Moved;
				return new[] { new Touch { position = mousePosition, phase = phase } };
			}
		}

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		/// <summary>Moves the pointer and presses or releases it for the next frame.</summary>
		public static void SetPointer(Vector3 position, bool press)
		{
			mousePosition = position;
			down = press && !held;
			up = !press && held;
			held = press;
		}

		internal static void EndFrame()
		{
			down = up = false;
			lastPosition = mousePosition;
		}

		internal static void Reset()
		{
			held = down = up = false;
			mousePosition = lastPosition = acceleration = Vector3.zero;
		}
	}
}
