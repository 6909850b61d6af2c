using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Starts the game through the host and plays it with the commands a user types.</summary>
	public static class Play
	{
		/// <summary>
		/// The stage screen's buttons: the message's close, the close-up's close, the room arrows, the
		/// item close-up's close.
		/// </summary>
		public const string Close = "press TextCloseBtn", Back = "press UpCloseBtn", Right = "press RightBtn", Left = "press LeftBtn",
			ItemClose = "press UpItemCloseBtn";

		/// <summary>The item slot's button.</summary>
		public static string Use(int slot)
		{
			return "press ItemBox" + slot;
		}

		public static void TapTimes(GameHost host, string name, int times, string wait = "0")
		{
			for (int i = 0; i < times; i++)
			{
				host.Do("tap " + name, "wait " + wait);
			}
		}

		/// <summary>Through the open door to the clear popup, the stage saved, no error on the way.</summary>
		public static void Leave(GameHost host, int stage)
		{
			host.Do("tap DoorOpen", "tap Clear", "wait 1");
			Assert.True(Shown("Rectangle"));
			Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_" + stage));
			Assert.Empty(Engine.Errors);
		}

		/// <summary>Stage 1's key under the cushion opens the door, and the exit clears the stage.</summary>
		public static void ClearStage1(GameHost host)
		{
			host.Do("tap Bench", "tap BenchUp0", "tap Item0", Close, Back, Use(0), "tap DoorClose");
			Leave(host, 1);
		}

		/// <summary>The sprite a tk2d sprite shows.</summary>
		public static string Sprite(string name)
		{
			return Get<tk2dSprite>(name).GetCurrentSpriteDef().name;
		}

		public static GameHost Boot(string scene = null)
		{
			var host = new GameHost();
			host.Boot(scene);
			return host;
		}

		/// <summary>Stage 1 with its opening dismissed and the room shown.</summary>
		public static GameHost Stage1()
		{
			GameHost host = Boot();
			host.OpenStage1();
			return host;
		}

		public static void OpenStage1(this GameHost host)
		{
			host.Do("load st1", "wait 1", "press OpeningGoEnd", "wait 2");
		}

		/// <summary>Runs the commands; each must be taken without complaint.</summary>
		public static void Do(this GameHost host, params string[] commands)
		{
			foreach (string command in commands)
			{
				Assert.Equal(string.Empty, host.Run(command));
			}
		}

		/// <summary>The object of that name, shown or not.</summary>
		public static GameObject Obj(string name)
		{
			return Engine.Objects.First(o => o.name == name);
		}

		public static bool Shown(string name)
		{
			return GameObject.Find(name) != null;
		}

		/// <summary>Whether the close-up (or item close-up) of that name is open.</summary>
		public static bool Open(string closeUp)
		{
			return Engine.Objects.Any(o => o.name == closeUp && o.activeInHierarchy && o.transform.parent != null
				&& (o.transform.parent.name == "GimmicGroup" || o.transform.parent.name == "GimmicItemGroup"));
		}

		public static T Get<T>(string name) where T : Component
		{
			return Obj(name).GetComponent<T>();
		}

		/// <summary>The message shown in the text box, or null when it is closed.</summary>
		public static string Text()
		{
			return Shown("Text") ? Get<UILabel>("Text").text : null;
		}

		/// <summary>Message line n of the stage's text list.</summary>
		public static string Line(int n)
		{
			return Get<NGUI_Text>("UI Root").Line(n);
		}

		public static bool Logged(string line)
		{
			return Engine.Log.Contains(line);
		}

		public static int Count(string line)
		{
			return Engine.Log.Count(l => l == line);
		}

		public static bool Banner(string name)
		{
			return Singleton<AdManager>.Instance.Banners.Contains(name);
		}
	}
}
