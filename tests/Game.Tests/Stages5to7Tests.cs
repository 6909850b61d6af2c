/*
 * Plays stages 5, 6 and 7 through to the open door, loading each stage after boot and checking
 * texts, sprites, colliders, animations and logged sounds step by step. A close-up can hold an
 * object with the same name as one in the room, so Gimmick picks the one carrying GimmicEventBase
 * for collider checks. Keys enters a keypad code one character per button, with 0.3 s between
 * taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Stages5to7Tests
	{
		/// <summary>The tappable one of the objects of that name (a close-up may share it).</summary>
		private static GameObject Gimmick(string name)
		{
			// Returns the first object in Engine.Objects with that name and a GimmicEventBase
			// component; First throws if there is none.
			return Engine.Objects.First(o => o.name == name && o.GetComponent<GimmicEventBase>() != null);
		}

		/// <summary>
		/// Each character names a button, so "02210" taps TenkeyBtn0, TenkeyBtn2 twice, TenkeyBtn1
		/// and TenkeyBtn0, waiting 0.3 s after each.
		/// </summary>
		private static void Keys(Host.GameHost host, string code)
		{
			foreach (char c in code)
			{
				host.Do("tap TenkeyBtn" + c, "wait 0.3");
			}
		}


		[Fact]
		public void Stage5PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st5", "wait 3", "tap DoorClose");
				Assert.Equal(Line(0), Text());
				Assert.False(Shown("DoorOpen"));

				host.Do(Close, Right, "tap Table", "tap Teapot", "tap TeapotUp0");
				Assert.Equal(Line(12), Text());
				Assert.True(Open("Teapot"));
				host.Do("tap TeapotUp1");
				Assert.Null(Text());
				Assert.True(Shown("TeapotUp0"));
				host.Do(Back);
				Assert.True(Open("Table"));

				host.Do(Back, Left, "tap Shelf", "tap Pot", "tap UpPot");
				Assert.Equal(Line(14), Text());
				host.Do(Close);
				Assert.True(Open("Pot"));

				// The base under the plate is reached only once the plate is lifted off it.
				host.Do(Back, Back, Right, Right, "tap Statue");
				Assert.False(Gimmick("PlateBase").collider2D.enabled);
				host.Do("tap PlateBase");
				Assert.Null(Text());
				Assert.False(Get<SpriteRenderer>("PlateShadow").enabled);
				Assert.False(Get<SpriteRenderer>("Mask").enabled);
				host.Do("tap PlateBase");
				Assert.Equal(Line(13), Text());
				host.Do(Close, "tap Plate");
				Assert.True(Get<SpriteRenderer>("PlateShadow").enabled);

				host.Do(Back, Left, Left, "tap Tenkey", "tap TenkeyBtn0");
				// One tap on button 0, four on button 1 and six on button 2 leave button 2 showing
				// 6 and the lamp blank. The seventh tap on button 2 clears the lamp.
				host.Do(Enumerable.Repeat("tap TenkeyBtn1", 4).Concat(Enumerable.Repeat("tap TenkeyBtn2", 6)).ToArray());
				Assert.Equal("6", Sprite("TenkeyBtn2"));
				Assert.Equal("tenkey_lamp_blanc", Sprite("Lamp0"));
				host.Do("tap TenkeyBtn2");
				Assert.Equal("tenkey_lamp_clear", Sprite("Lamp1"));
				Assert.Equal(Line(60), Text());
				Assert.False(Obj("TenkeyBtn0").collider2D.enabled);
				host.Do(Close, "tap DoorClose");
				Leave(host, 5);
			}
		}

		[Fact]
		public void Stage6PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st6", "wait 3", "tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, "tap Shelf", "tap Item1");
				Assert.Equal(Line(15), Text());

				host.Do(Close, Right, "tap TableBtm", "tap Item0");
				Assert.Equal(Line(18), Text());
				Assert.False(Get<SpriteRenderer>("TableMagnet").enabled);

				// The magnet becomes the helicopter's foot, and it flies off on its own.
				host.Do(Close, Back, Left, "tap Shelf", "tap Helicopter", "tap HelicopterUp0");
				Assert.True(Shown("HelicopterUp0"));
				host.Do(Use(0), "tap HelicopterUp0");
				Assert.Equal(Line(16), Text());
				Assert.True(Shown("HelicopterUp1"));
				Assert.False(Shown("TextCloseBtn"));
				host.Do("wait 1.2");
				Assert.True(Open("HelicopterAnime"));
				Assert.True(Shown("HeliFrame0"));
				Assert.False(Obj("MenuBtn").collider2D.enabled);
				host.Do("wait 2");
				Assert.InRange(Get<SpriteRenderer>("HeliFead0").color.a, 0.01f, 0.99f);
				host.Do("wait 13");
				Assert.True(Obj("HeliFrame5").activeSelf);
				Assert.True(Logged("Audio plays: コネクト"));
				Assert.Equal(2, Count("Audio plays: ヘリ"));
				Assert.True(Open("Helicopter"));
				Assert.False(Get<SpriteRenderer>("HeliFead1").enabled);
				Assert.False(Obj("Item1").activeSelf);
				Assert.True(Obj("MenuBtn").collider2D.enabled);
				Assert.True(Shown("UpCloseBtn"));

				// The block it brought back, then the magnet off its foot, both onto the lock.
				host.Do("tap Item2");
				Assert.Equal(Line(17), Text());
				Assert.False(Obj("Block").activeSelf);
				// With only the block on the lock the lamp stays blank; it turns clear once the
				// magnet is added.
				host.Do(Close, "tap HelicopterUp1", ItemClose, Back, Back, "tap Tenkey",
					Use(0), "tap TenkeyBlock");
				Assert.True(Get<SpriteRenderer>("TenkeyBlock").enabled);
				Assert.Equal("tenkey_lamp_blanc", Sprite("Lamp0"));
				host.Do(Use(1), "tap TenkeyMagnet");
				Assert.True(Get<SpriteRenderer>("RoomMagnet").enabled);
				Assert.Equal("tenkey_lamp_clear", Sprite("Lamp0"));
				Assert.Equal(Line(60), Text());
				host.Do(Close, "tap DoorClose");
				Leave(host, 6);
			}
		}

		[Fact]
		public void Stage7PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st7", "wait 3", Right, "tap Table", "tap Item0");
				Assert.Equal(Line(19), Text());
				Assert.False(Get<SpriteRenderer>("Pen").enabled);

				// The pencil rubbed over the blank note brings out the pendulum's signs.
				host.Do(Close, Back, Left, "tap Shelf", "tap Note");
				Assert.Null(Text());
				host.Do(Use(0), "tap Note", "wait 0.6");
				Assert.Equal(1f, Get<SpriteRenderer>("Note").color.a);
				Assert.Equal(Line(20), Text());

				// The box's pendulum swings with the device: left, right, left, left.
				host.Do(Close, Right, "tap Box", "tap BoxUp0");
				string[] swings = { "-1", "1", "-1", "-1" };
				for (int i = 0; i < swings.Length; i++)
				{
					host.Do("tilt " + swings[i] + " 0", "tilt 0 0", "wait 1.4");
					Assert.Equal("tenkey_lamp_clear", Sprite("Lamp" + i));
				}
				host.Do("wait 2.5");
				Assert.Equal(Line(63), Text());
				Assert.All(new[] { "BallonRed", "BallonBlue", "BallonPurpule" }, b => Assert.True(Obj(b).activeSelf));
				Assert.False(Obj("BoxUp0").activeSelf);
				Assert.True(Get<SpriteRenderer>("Ballon0").enabled);
				host.Do(Close, "tap Box", "tap BallonBlue");
				Assert.Equal(Line(21), Text());

				// The keypad by the door: a wrong code first, then 0, 2, 2, 1, 0.
				host.Do(Close, Left, "tap Tenkey");
				Keys(host, "00000");
				Assert.Equal(Line(59), Text());
				// The five zeros light the error lamp for one second before it goes back to blank.
				// The right code then clears TenkeyLamp1 and stops the room's keypad gimmick
				// taking taps.
				Assert.Equal("tenkey_lamp_error", Sprite("TenkeyLamp0"));
				host.Do("wait 1");
				Assert.Equal("tenkey_lamp_blanc", Sprite("TenkeyLamp0"));
				Keys(host, "02210");
				Assert.Equal("tenkey_lamp_clear", Sprite("TenkeyLamp1"));
				Assert.Equal(Line(60), Text());
				Assert.False(Gimmick("Tenkey").collider2D.enabled);
				host.Do(Close, "tap DoorClose");
				Leave(host, 7);
			}
		}
	}
}
