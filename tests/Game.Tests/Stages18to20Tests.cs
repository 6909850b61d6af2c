/*
 * Plays stages 18, 19 and 20 from boot to the open door, and for stage 19 on to the Result scene.
 * Each test drives the game host with scripted taps, waits and tilts, and checks texts, sprites,
 * colliders and logs after each step. Each test owns its host in a using block, so the host is
 * disposed at the end. Stage 19's sliding picture starts from whatever layout the shuffle left, so
 * Solve reads that layout from the scene and works out the taps by breadth-first search.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Stages18to20Tests
	{
		/// <summary>
		/// The cells to tap, from the layout the shuffle left, to a picture the code takes as solved
		/// (its pieces in order, or with 0 and 7 swapped), in one tap or more; piece 5 is the gap.
		/// </summary>
		private static List<int> Solve()
		{
			// cells[c] is the piece in slot P c, as a digit char. A piece is matched to the slot
			// whose local position equals its own exactly, and First throws if no slot matches.
			var cells = new char[8];
			for (int piece = 0; piece < 8; piece++)
			{
				Vector3 at = Obj("Puzzle" + piece).transform.localPosition;
				cells[Enumerable.Range(0, 8).First(c => Obj("P" + c).transform.localPosition == at)] = (char)('0' + piece);
			}
			string start = new string(cells), s = start;
			var from = new Dictionary<string, (string state, int cell)>();
			var queue = new Queue<string>(new[] { start });
			// The search is breadth-first over layouts of a 2-row, 4-column board, so the first
			// goal it reaches takes the fewest taps. The start is never put in from, so a start
			// that is already solved is accepted only when it is reached again by moving away and
			// back, which gives two taps. Example: in 01234657 the gap is at cell 6, and tapping
			// cell 5 gives 01234567, recorded as from = (start, 5); the result is the single tap
			// 5.
			while (!(s == "01234567" || s == "71234560") || !from.ContainsKey(s))
			{
				s = queue.Dequeue();
				int gap = s.IndexOf('5');
				// The gap's neighbours are one row up or down (±4), and left or right unless that
				// would wrap past the row's edge. A tap slides the tapped cell's piece into the
				// gap.
				foreach (int c in new[] { gap - 4, gap + 4, gap % 4 > 0 ? gap - 1 : -1, gap % 4 < 3 ? gap + 1 : -1 }.Where(c => c >= 0 && c < 8))
				{
					char[] next = s.ToCharArray();
					next[gap] = s[c];
					next[c] = '5';
					string t = new string(next);
					if (!from.ContainsKey(t))
					{
						from[t] = (s, c);
						queue.Enqueue(t);
					}
				}
			}
			var taps = new List<int>();
			// Walks the recorded moves back from the goal to the start, inserting each at the
			// front so the taps come out in playing order.
			do
			{
				taps.Insert(0, from[s].cell);
				s = from[s].state;
			}
			while (s != start);
			return taps;
		}

		[Fact]
		public void Stage18PlayedThrough()
		{
			using (var host = Boot("st18"))
			{
				host.Do("tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, Right, "tap Base", "tap Item0");
				Assert.Equal(Line(50), Text());
				host.Do(Close, Back, Left, "tap Tenkey");
				TapTimes(host, "TenkeyBtn0", 3);
				TapTimes(host, "TenkeyBtn1", 1);
				TapTimes(host, "TenkeyBtn2", 4);
				Assert.Equal("Graphic_4", Sprite("TenkeyBtn2"));
				Assert.Null(Text());
				host.Do("tap TenkeyBtn2");
				Assert.Equal(Line(61), Text());
				Assert.False(Obj("TenkeyBtn0").collider2D.enabled);
				Assert.False(Shown("TextCloseBtn"));
				host.Do("wait 1.2");
				Assert.Null(Text());
				Assert.True(Open("Tenkey"));
				// Item1 appears at scale 0.48 and can't be tapped, and it reaches full scale 0.4 s
				// later.
				Assert.Contains("Item1 shown scale 0.48,0.48,1 (untouchable)", Host.GameHost.Look());
				host.Do("wait 0.4");
				Assert.Equal(1f, Obj("Item1").transform.localScale.x);
				host.Do("tap Item1");
				Assert.Equal(Line(52), Text());
				Assert.True(Open("item_pencil_01_s"));

				// The unsharpened pencil doesn't go in the safe.
				host.Do(Close, Use(1), "tap TenkeyPen");
				Assert.Equal("tenkey_lamp_blanc", Sprite("Lamp0"));
				host.Do(Use(1), Use(0), "tap Pencil0");
				Assert.Equal(Line(72), Text());
				Assert.True(Open("item_pencil_s"));
				// Item 1 used with item 0 on Pencil0 leaves one item, the sharpened pencil, in
				// slot 0 and empties slot 1.
				NGUI_Toolbar_T toolT = Get<NGUI_Toolbar_T>("Toolbar_T");
				Assert.Equal("item_pencil_s", toolT.ItemBox[0].spriteName);
				Assert.False(toolT.ItemBox[1].enabled);

				host.Do(Close, Use(0), "tap TenkeyPen");
				Assert.Equal(Line(60), Text());
				Assert.Equal("tenkey_lamp_clear", Sprite("Lamp1"));
				Assert.True(Get<SpriteRenderer>("TenkeyPenRoom").enabled);
				Assert.False(toolT.ItemBox[0].enabled);
				host.Do(Close);
				Assert.False(Obj("Room0").transform.FindChild("Tenkey").collider2D.enabled);
				host.Do("tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				Leave(host, 18);
			}
		}
		[Fact]
		public void Stage19PlayedThroughToResult()
		{
			using (var host = Boot("st19"))
			{
				// The hollow of the heart base wants the red piece.
				host.Do(Right, "tap HeartBase", "tap Base0");
				Assert.Equal(Line(55), Text());
				Assert.False(Shown("Base1"));

				// Tapping slot P0 slides nothing yet. Tapping piece 5 takes it away and leaves its
				// place as the gap that Solve moves around.
				host.Do(Close, Right, "tap Picture1", "tap P0");
				Assert.False(Logged("Audio plays: スライド"));
				host.Do("tap Puzzle5");
				Assert.Equal(Line(54), Text());
				Assert.False(Shown("Puzzle5"));
				Assert.False(Shown("GPuzzle5"));
				host.Do(Close);
				Assert.True(Open("Picture1"));
				// Item2 must stay hidden until the last tap. Once the picture is solved, each
				// GPuzzle piece sits 5 units below its Puzzle piece and the slots stop taking
				// taps.
				foreach (int cell in Solve())
				{
					Assert.False(Get<SpriteRenderer>("Item2").enabled);
					host.Do("tap P" + cell);
				}
				Assert.All(Enumerable.Range(0, 8), i => Assert.Equal(Obj("Puzzle" + i).transform.localPosition + new Vector3(0f, -5f),
					Obj("GPuzzle" + i).transform.localPosition));
				Assert.True(Get<SpriteRenderer>("KeyRoom").enabled);
				Assert.False(Obj("P0").collider2D.enabled);
				// 1.1 s later the picture has turned to 320 degrees, compared to one decimal
				// place.
				host.Do("wait 1.1");
				Assert.Equal(320f, Obj("Picture1").transform.localEulerAngles.z, 1);
				host.Do("tap Item2");
				Assert.Equal(Line(6), Text());
				Assert.False(Shown("KeyRoom"));

				host.Do(Close, Back, Left, "tap HeartBase", Use(0), "tap Base0");
				Assert.True(Shown("Base1"));
				Assert.True(Get<SpriteRenderer>("HeartPink").enabled);
				// The first tilt after opening the hint shows nothing. Each left-then-right tilt
				// after it reveals the next digit, with the same sprite in Hint i and Hint i+3.
				host.Do(Back, "tap Hint", "tilt 1 0");
				Assert.Null(Text());
				string[] digits = { "up_hint_2", "up_hint_1", "up_hint_6" };
				for (int i = 0; i < 3; i++)
				{
					host.Do("tilt -1 0", "tilt 1 0");
					Assert.Equal(Line(53), Text());
					Assert.Equal(digits[i], Sprite("Hint" + i));
					Assert.Equal(digits[i], Sprite("Hint" + (i + 3)));
				}
				host.Do(Close, Left, Use(1), "tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				// One second after the door is tapped, the clear is saved and the fade is over
				// half opaque while st19 is still loaded; 0.6 s more reaches Result.
				host.Do("tap DoorOpen", "wait 1");
				Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_19"));
				Assert.Equal("st19", Application.loadedLevelName);
				Assert.True(Get<UISprite>("FeadBG").color.a > 0.5f);
				host.Do("wait 0.6");
				Assert.Equal("Result", Application.loadedLevelName);
				Assert.False(Logged("Ad rectangle shown: クリア"));
				Assert.Empty(Engine.Errors);
			}
		}
		[Fact]
		public void Stage20PlayedThrough()
		{
			using (var host = Boot("st20"))
			{
				// AntlersUp3 shows A2 after one tap and A0 after the second, which is the right
				// setting. The other antler, its up button and the menu then stop taking taps.
				host.Do(Left, "tap Antlers0", "tap AntlersUp0", "tap AntlersUp1", "tap AntlersUp3");
				Assert.Equal("A2", Sprite("Antlers3"));
				host.Do("tap AntlersUp3");
				Assert.Equal("A0", Sprite("Antlers3"));
				Assert.True(Logged("Audio plays: 正解"));
				Assert.False(Obj("AntlersUp2").collider2D.enabled);
				Assert.False(Obj("Antlers2").collider2D.enabled);
				Assert.False(Obj("MenuBtn").collider2D.enabled);

				// The view turns to the pedestal of room 1, whose lock opens.
				host.Do("wait 1");
				Assert.Equal(Vector3.zero, Obj("Room1").transform.position);
				Assert.True(Open("Base"));
				Assert.False(Shown("UpCloseBtn"));
				Assert.False(Shown("RightBtn"));
				host.Do("wait 1");
				Assert.True(Shown("BaseUp0"));
				Assert.False(Shown("BaseLock"));
				host.Do("wait 0.6");
				Assert.Equal(Line(56), Text());
				Assert.True(Obj("Antlers2").collider2D.enabled);
				Assert.True(Obj("MenuBtn").collider2D.enabled);
				host.Do(Close, "tap Base1", "tap BaseUp0", "tap Item0");
				Assert.Equal(Line(57), Text());
				host.Do(Close, Back, Back);
				Assert.False(Shown("UpCollider"));

				host.Do(Left, "tap Shelf", "tap Bottle", "tap Bottle1");
				Assert.Equal("B1", Sprite("Bottle1"));
				// Item 0 used on Bottle1 turns its sprite from B1 to B2.
				host.Do(Use(0), "tap Bottle1");
				Assert.True(Obj("Bottle1").renderer.enabled);
				Assert.Equal("B2", Sprite("Bottle1"));

				// A wrong code: the button lights and is given back, nothing opens.
				host.Do("tap BottleBtn");
				Assert.True(Get<SpriteRenderer>("BottleBtn").enabled);
				host.Do("wait 0.3");
				Assert.False(Get<SpriteRenderer>("BottleBtn").enabled);
				Assert.True(Obj("BottleBtn").collider2D.enabled);
				Assert.Null(Text());
				TapTimes(host, "Bottle1", 4);
				TapTimes(host, "Bottle2", 4);
				Assert.Equal("B5", Sprite("Bottle2"));
				host.Do("tap BottleBtn", "wait 0.3");
				Assert.Equal(Line(60), Text());
				Assert.False(Obj("Bottle0").collider2D.enabled);
				host.Do(Close, Back, "tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				Leave(host, 20);
			}
		}
	}
}
