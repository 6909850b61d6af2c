/*
 * Plays stages 2, 3 and 4 through to the open door. Each test boots a host, loads its stage and
 * waits 3 s, then plays it with scripted taps and item uses. After the steps it checks the shown
 * text, the item bar, sprites, colliders and logged sounds. Stage 3's keypad entries go through
 * Press, which spaces the key taps 0.3 s apart.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Stages2to4Tests
	{
		[Fact]
		public void Stage2PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st2", "wait 3", "tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, "tap Shelf", "tap Item0");
				Assert.Equal(Line(7), Text());
				Assert.True(Open("item_chick_01_s"));
				host.Do(Close, Back, Left, "tap GardenTree", "tap Item1", Close, Back);
				// Slot 1 holds the second chick, so Use(1) below picks it and Use(0) picks the
				// first.
				NGUI_Toolbar_T toolT = Get<NGUI_Toolbar_T>("Toolbar_T");
				Assert.Equal("item_chick_02_s", toolT.ItemBox[1].spriteName);

				// The second chick doesn't go on the first one's spot.
				host.Do(Right, Right, "tap Table", Use(1), "tap Chicken1");
				Assert.True(toolT.ItemBox[1].enabled);
				Assert.False(Get<SpriteRenderer>("Chicken1").enabled);
				// The first chick fits Chicken1, which shows the room's chick and stops the spot
				// taking taps. The second then goes on Chicken2, and 0.1 s later Item2 shows while
				// the hen is hidden.
				host.Do(Use(0), "tap Chicken1");
				Assert.False(toolT.ItemBox[0].enabled);
				Assert.True(Get<SpriteRenderer>("ChickRoom0").enabled);
				Assert.False(Obj("Chicken1").collider2D.enabled);
				Assert.False(Get<SpriteRenderer>("Item2").enabled);
				host.Do(Use(1), "tap Chicken2", "wait 0.1");
				Assert.False(Get<SpriteRenderer>("Hen").enabled);
				Assert.True(Get<SpriteRenderer>("Item2").enabled);

				host.Do("tap Item2");
				Assert.Equal(Line(6), Text());
				Assert.True(Get<SpriteRenderer>("Hen").enabled);
				Assert.False(Shown("Item2"));
				host.Do(Close, Back, Left, Use(0), "tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				Assert.False(toolT.ItemBox[0].enabled);
				Leave(host, 2);
			}
		}

		[Fact]
		public void Stage3PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st3", "wait 3", Right, "tap Picture0");
				Assert.Equal(Line(1), Text());
				// Picture0 starts turned 90 degrees. The first tap on its close-up brings both to
				// 0, and the second turns Picture0 to 270, which Look also reports.
				Assert.Equal(90f, Obj("Picture0").transform.localEulerAngles.z);
				host.Do("tap PictureUp0");
				Assert.Equal(0f, Obj("PictureUp0").transform.localEulerAngles.z);
				Assert.Equal(0f, Obj("Picture0").transform.localEulerAngles.z);
				Assert.True(Logged("Audio plays: 額縁"));
				host.Do("tap PictureUp0", Close, Right, "tap Picture1", "tap PictureUp1");
				Assert.Equal(270f, Obj("Picture0").transform.localEulerAngles.z);
				Assert.Contains("Picture0 shown rotated 0,0,270", Host.GameHost.Look());
				Assert.Equal(90f, Obj("Picture1").transform.localEulerAngles.z);
				host.Do(Close, Left, Left, "tap Tenkey");

				// A wrong code: the error lamps, its message, and the keys locked for a second.
				host.Do("tap TenkeyBtn1");
				Assert.True(Get<SpriteRenderer>("TenkeyBtn1").enabled);
				Assert.False(Obj("TenkeyBtn0").collider2D.enabled);
				host.Do("wait 0.3");
				Assert.False(Get<SpriteRenderer>("TenkeyBtn1").enabled);
				Press(host, 0, 2, 0);
				Assert.Equal(Line(59), Text());
				Assert.Equal("tenkey_lamp_error", Get<tk2dSprite>("Lamp1").GetCurrentSpriteDef().name);
				Assert.False(Obj("TenkeyBtn0").collider2D.enabled);
				host.Do("wait 1");
				Assert.Equal("tenkey_lamp_blanc", Get<tk2dSprite>("Lamp0").GetCurrentSpriteDef().name);
				Assert.True(Obj("TenkeyBtn0").collider2D.enabled);

				Press(host, 0, 0, 2, 0);
				Assert.Equal(Line(60), Text());
				Assert.Equal("tenkey_lamp_clear", Get<tk2dSprite>("Lamp0").GetCurrentSpriteDef().name);
				Assert.False(Obj("TenkeyBtn2").collider2D.enabled);
				host.Do(Close);
				Assert.False(Obj("Room0").transform.FindChild("Tenkey").collider2D.enabled);
				host.Do("tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				Leave(host, 3);
			}
		}

		[Fact]
		public void Stage4PlayedThrough()
		{
			using (var host = Boot())
			{
				// The close button also forgets the close-up, so taking the room's key won't reopen it.
				host.Do("load st4", "wait 3", Right, "tap Table", "tap Item0", Close, Back);
				Assert.False(Get<SpriteRenderer>("Pen").enabled);
				Assert.False(Shown("Item0"));
				host.Do(Right, "tap Baloon0");
				Assert.True(Shown("Baloon0"));
				// Used on the balloon, item 0 pops it: its sound is logged, Baloon1 replaces
				// Baloon0 and Item1's animation is running.
				host.Do(Use(0), "tap Baloon0");
				Assert.True(Logged("Audio plays: パン"));
				Assert.False(Shown("Baloon0"));
				Assert.True(Shown("Baloon1"));
				Assert.True(Get<Animation>("Item1").isPlaying);
				host.Do("tap Item1");
				Assert.Equal(Line(10), Text());

				// The statue's key doesn't fit the door.
				host.Do(Close, Left, Left, Use(0), "tap DoorClose");
				Assert.Equal(Line(9), Text());
				host.Do(Close, Left, "tap Statue", "tap StatueUp");
				Assert.Equal(Line(11), Text());
				Assert.False(Shown("StatueUp"));
				host.Do("tap StatueUp0", "tap DoorBtn");
				Assert.Null(Text());
				Assert.True(Shown("StatueUp1"));
				host.Do("tap StatueUp1", "tap DoorBtn");
				Assert.True(Get<SpriteRenderer>("DoorBtn").enabled);
				host.Do("wait 0.3");
				Assert.Equal(Line(61), Text());
				Assert.False(Shown("DoorBtn"));
				host.Do(Close, Right, "tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				Leave(host, 4);
			}
		}

		/// <summary>
		/// Taps each listed keypad button in order and waits 0.3 s after each, so the keys are back
		/// on before the next tap.
		/// </summary>
		private static void Press(Host.GameHost host, params int[] keys)
		{
			foreach (int key in keys)
			{
				host.Do("tap TenkeyBtn" + key, "wait 0.3");
			}
		}
	}
}
