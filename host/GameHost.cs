// Unity's part: starts the game server stand-in, registers the scenes, boots the game and plays it
// with the commands a user types. The tests drive the game through this class too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GameServerStub;
using UnityEngine;

namespace Host
{
	public class GameHost : IDisposable
	{
		/// <summary>The part of the world the screen shows; the rooms not shown lie outside it.</summary>
		public const float ScreenHalf = 20f;

		public GameServer Server { get; private set; }

		/// <summary>Points the game at the server stand-in, or at the server the user names.</summary>
		public GameHost(string serverUrl = null)
		{
			Engine.Reset();
			Server = new GameServer();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl ?? Server.BaseURL);
			Scenes.SceneList.Register();
		}

		/// <summary>Boots from the boot scene to Title, then goes to the given scene, if any.</summary>
		public void Boot(string scene = null)
		{
			Engine.LoadLevel("Load");
			for (int i = 0; i < 1000 && Application.loadedLevelName != "Title"; i++)
			{
				Engine.Frame();
			}
			Engine.Run(0.5f);
			if (scene != null)
			{
				Run("load " + scene);
				Engine.Run(1f);
			}
		}

		/// <summary>Runs one command and gives what it prints.</summary>
		public string Run(string line)
		{
			List<string> words = Split(line);
			if (words.Count == 0)
			{
				return string.Empty;
			}
			try
			{
				switch (words[0])
				{
					case "tap":
						return Drag(words[1], null);
					case "drag":
						return Drag(words[1], new Vector3(Number(words[2]), Number(words[3])));
					case "press":
						return Press(words[1]);
					case "type":
						return Type(words[1], words[2]);
					case "send":
						return Send(words[1], words[2], words.Count > 3 ? words[3] : null);
					case "tilt":
						Input.acceleration = new Vector3(Number(words[1]), Number(words[2]));
						Engine.Frame();
						return string.Empty;
					case "wait":
						Engine.Run(Number(words[1]));
						return string.Empty;
					case "pause":
					case "resume":
						Engine.ApplicationPause(words[0] == "pause");
						Engine.Frame();
						return string.Empty;
					case "load":
						Engine.LoadLevel(words[1]);
						Engine.Frame();
						return string.Empty;
					case "look":
						return Look();
				}
			}
			catch (ArgumentOutOfRangeException)
			{
				return "missing argument: " + line;
			}
			catch (FormatException)
			{
				return "not a number: " + line;
			}
			return "unknown command: " + words[0];
		}

		private static float Number(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		/// <summary>Words split at spaces; a quoted name keeps its spaces.</summary>
		private static List<string> Split(string line)
		{
			var words = new List<string>();
			var word = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in line.Trim())
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (c == ' ' && !quoted)
				{
					if (any)
					{
						words.Add(word.ToString());
					}
					word.Clear();
					any = false;
				}
				else
				{
					word.Append(c);
					any = true;
				}
			}
			if (any)
			{
				words.Add(word.ToString());
			}
			return words;
		}

		/// <summary>The active object of that name, one that can be touched first.</summary>
		private static GameObject Named(string name)
		{
			return Engine.Objects.Where(o => o.activeInHierarchy && o.name == name)
				.OrderBy(o => CanTouch(o) ? 0 : 1)
				.FirstOrDefault();
		}

		/// <summary>
		/// Presses the pointer on the object, moves it to the end point over ten frames, if there is
		/// one, and lets go: a press, a held and a release frame for a tap.
		/// </summary>
		private static string Drag(string name, Vector3? to)
		{
			GameObject go = Named(name);
			if (go == null)
			{
				return "no " + name + " here";
			}
			Vector3 from = go.transform.position;
			if (Math.Abs(from.x) > ScreenHalf || Math.Abs(from.y) > ScreenHalf)
			{
				return name + " is off the screen";
			}
			Vector3 end = to ?? from;
			Input.SetPointer(from, true);
			Engine.Frame();
			for (int i = 1; i <= (to == null ? 1 : 10); i++)
			{
				Input.SetPointer(Vector3.Lerp(from, end, i / (to == null ? 1f : 10f)), true);
				Engine.Frame();
			}
			Input.SetPointer(end, false);
			Engine.Frame();
			return string.Empty;
		}

		/// <summary>
		/// Presses a UI button: each call it carries runs, in order, while it and its parents are
		/// shown, its collider is on and no blocker lies in front of it.
		/// </summary>
		private static string Press(string name)
		{
			GameObject go = Engine.Objects.Where(o => o.name == name && o.GetComponent<UIButtonMessage>() != null)
				.OrderBy(o => CanTouch(o) ? 0 : 1).FirstOrDefault();
			if (go == null)
			{
				return "no button " + name + " here";
			}
			if (!CanPress(go))
			{
				return name + " can't be pressed now";
			}
			foreach (UIButtonMessage call in go.GetComponents<UIButtonMessage>())
			{
				call.Press();
			}
			Engine.Frame();
			return string.Empty;
		}

		/// <summary>Types the text into an input field while it is shown and its collider is on.</summary>
		private static string Type(string name, string text)
		{
			GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name && o.GetComponent<UIInput>() != null);
			if (go == null)
			{
				return "no field " + name + " here";
			}
			if (!CanTouch(go))
			{
				return name + " can't be typed in now";
			}
			go.GetComponent<UIInput>().Submit(text);
			Engine.Frame();
			return string.Empty;
		}

		private static bool CanTouch(GameObject go)
		{
			return go.activeInHierarchy && (go.collider2D != null ? go.collider2D.enabled : go.collider != null && go.collider.enabled);
		}

		/// <summary>
		/// As NGUI gives a press to the front collider under it: a button can be pressed while no shown
		/// collider that carries no calls (a blocker) and was built after it (in front) holds its place.
		/// </summary>
		private static bool CanPress(GameObject button)
		{
			return CanTouch(button) && !Engine.Objects.SkipWhile(o => o != button).Any(o => o.collider2D != null && CanTouch(o)
				&& o.GetComponent<UIButtonMessage>() == null && o.GetComponent<UIInput>() == null
				&& o.collider2D.OverlapPoint(button.transform.position));
		}

		/// <summary>A call from outside the scenes: the function sent to the object, shown or hidden.</summary>
		private static string Send(string name, string method, string arg)
		{
			GameObject go = Named(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
			if (go == null)
			{
				return "no " + name + " here";
			}
			go.SendMessage(method, arg);
			Engine.Frame();
			return string.Empty;
		}

		/// <summary>The active objects, as a tree, with what each shows and where the world's objects lie.</summary>
		public static string Look()
		{
			var sb = new StringBuilder();
			sb.AppendFormat(CultureInfo.InvariantCulture, "{0} at {1:F2} s", Application.loadedLevelName, Time.timeSinceLevelLoad);
			AdManager ads = Singleton<AdManager>.Instance;
			if (ads != null)
			{
				sb.Append(", banners: " + string.Join(", ", ads.Banners));
			}
			sb.AppendLine();
			foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null))
			{
				Describe(sb, go, 0);
			}
			return sb.ToString().TrimEnd();
		}

		private static void Describe(StringBuilder sb, GameObject go, int depth)
		{
			var widget = go.GetComponent<UIWidget>();
			if (!go.activeSelf || widget != null && !widget.enabled && go.transform.childCount == 0)
			{
				return;
			}
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			if (widget != null)
			{
				sb.Append(widget is UISprite ? " sprite " + ((UISprite)widget).spriteName : string.Empty)
					.Append(widget is UILabel ? " \"" + ((UILabel)widget).text + "\"" : string.Empty)
					.Append(widget.enabled ? string.Empty : " (hidden)")
					.Append(Colour(widget.color));
			}
			var sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				sb.Append(sprite.enabled ? " shown" : " (hidden)").Append(Colour(sprite.color));
			}
			var tk2d = go.GetComponent<tk2dSprite>();
			if (tk2d != null)
			{
				sb.Append(" sprite " + tk2d.GetCurrentSpriteDef().name).Append(go.renderer.enabled ? string.Empty : " (hidden)")
					.Append(Colour(tk2d.color));
			}
			var anchor = go.GetComponent<UIAnchor>();
			if (anchor != null)
			{
				sb.AppendFormat(CultureInfo.InvariantCulture, " offset {0:0.##},{1:0.##}", anchor.pixelOffset.x, anchor.pixelOffset.y);
			}
			Vector3 angles = go.transform.localEulerAngles, scale = go.transform.localScale;
			if (angles != Vector3.zero)
			{
				sb.AppendFormat(CultureInfo.InvariantCulture, " rotated {0:0.##},{1:0.##},{2:0.##}", angles.x, angles.y, angles.z);
			}
			if (scale != Vector3.one)
			{
				sb.AppendFormat(CultureInfo.InvariantCulture, " scale {0:0.##},{1:0.##},{2:0.##}", scale.x, scale.y, scale.z);
			}
			var input = go.GetComponent<UIInput>();
			if (input != null)
			{
				sb.Append(" input \"" + input.value + "\"");
			}
			var web = go.GetComponent<WebViewObject>();
			if (web != null)
			{
				sb.Append(web.visibility ? " web view shown" : " web view hidden");
			}
			if (go.collider2D != null && !go.collider2D.enabled || go.collider != null && !go.collider.enabled)
			{
				sb.Append(" (untouchable)");
			}
			else if (go.GetComponent<UIButtonMessage>() != null && CanPress(go))
			{
				sb.Append(" [press]");
			}
			else if (input != null && CanTouch(go))
			{
				sb.Append(" [type]");
			}
			if (widget == null && (go.collider2D != null || go.renderer != null))
			{
				sb.AppendFormat(CultureInfo.InvariantCulture, " at {0:0.##},{1:0.##}", go.transform.position.x, go.transform.position.y);
			}
			sb.AppendLine();
			foreach (Transform child in go.transform)
			{
				Describe(sb, child.gameObject, depth + 1);
			}
		}

		/// <summary>A colour other than white, and an alpha under 1.</summary>
		private static string Colour(Color c)
		{
			return (c.r == 1f && c.g == 1f && c.b == 1f ? string.Empty : string.Format(CultureInfo.InvariantCulture, " colour {0:F2},{1:F2},{2:F2}", c.r, c.g, c.b))
				+ (c.a < 1f ? string.Format(CultureInfo.InvariantCulture, " alpha {0:F2}", c.a) : string.Empty);
		}

		public void Dispose()
		{
			Server.Dispose();
		}
	}
}
