/*
 * Plays stages 11 to 13 from start to clear with the Play helpers, checking each puzzle's pieces
 * on the way. Lamp reads the sprite a keypad lamp shows, which is how the stage 11 and 13 runs
 * tell a clear lamp from an error or blank one. Stage 11 checks its clear inline, while 12 and 13
 * end at the door by calling Leave with their number.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Stages11to13Tests
	{
		/// <summary>
		/// Returns the name of the sprite definition TenkeyLamp{n} shows now, such as
		/// tenkey_lamp_clear, tenkey_lamp_error or tenkey_lamp_blanc.
		/// </summary>
		private static string Lamp(int n)
		{
			return Get<tk2dSprite>("TenkeyLamp" + n).GetCurrentSpriteDef().name;
		}

		[Fact]
		public void Stage11PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st11", "wait 3", Right, "tap Hint");
				Assert.Equal(Line(31), Text());
				Transform partaion = Obj("Partaion").transform, partaion1 = Obj("Partaion1").transform;
				host.Do(Close, "tilt -1 0", "wait 0.2");
				Assert.Equal(1.4f, partaion.localPosition.x);

				host.Do("tap Partaion", "tap Wheel0", "wait 0.2");
				Assert.Equal(Line(32), Text());
				Assert.False(Shown("Wheel0"));
				Assert.True(Get<SpriteRenderer>("Wheel1").enabled);
				Assert.Equal(1.4f, partaion.localPosition.x);
				// In the left room the partition holds still for 0.2 seconds. Back in the right
				// room it slides at least 1 further left, down to no less than -1, with Partaion1
				// kept 3.2 to its left.
				host.Do(Close, Left);
				float x = partaion.localPosition.x;
				host.Do("wait 0.2");
				Assert.Equal(x, partaion.localPosition.x);
				host.Do(Right, "wait 0.2");
				Assert.InRange(partaion.localPosition.x, -1f, x - 1f);
				Assert.Equal(partaion.localPosition.x - 3.2f, partaion1.localPosition.x, 3);
				// After 0.6 seconds more both partition pieces are gone, and the hint tap shows no
				// text.
				host.Do("wait 0.6", "tap Hint");
				Assert.False(Shown("Partaion"));
				Assert.False(Shown("Partaion1"));
				Assert.Null(Text());

				// The answer field takes text only while the keypad's close-up shows it.
				Assert.Equal("InputText can't be typed in now", host.Run("type InputText kuchibiru"));
				host.Do("tilt 0 0", Left, "tap Tenkey");
				Assert.True(Open("Tenkey"));
				host.Do("type InputText kuchibiru");
				Assert.Equal("kuchibiru", Get<UILabel>("Answer").text);
				host.Do("tap TenkeyBtn");
				Assert.Equal(Line(59), Text());
				Assert.Equal("tenkey_lamp_error", Lamp(1));
				Assert.Equal(string.Empty, Get<UIInput>("InputText").value);
				Assert.Equal(string.Empty, Get<UILabel>("Answer").text);
				host.Do("wait 0.3");
				Assert.Equal("tenkey_lamp_blanc", Lamp(0));

				// Typing alone shows no text, and leaving the close-up hides the field. The typed
				// value, full-width with a trailing full-width space, survives until the keypad is
				// reopened.
				host.Do("type InputText \"クチビル　\"");
				Assert.Null(Text());
				host.Do(Back);
				Assert.False(Shown("InputText"));
				host.Do("tap Tenkey", "tap TenkeyBtn");
				Assert.Equal(Line(60), Text());
				Assert.Equal("tenkey_lamp_clear", Lamp(0));
				Assert.False(Obj("Room0").transform.FindChild("Tenkey").collider2D.enabled);
				Assert.Equal("InputText can't be typed in now", host.Run("type InputText kuchibiru"));
				host.Do("wait 0.3", Close);
				Assert.False(Shown("InputText"));
				// By the time the stage is cleared, lamp 1 reads clear as well.
				host.Do("tap DoorClose", "tap DoorOpen", "tap Clear", "wait 1");
				Assert.Equal("tenkey_lamp_clear", Lamp(1));
				Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_11"));
				Assert.True(Shown("Rectangle"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void Stage12PlayedThrough()
		{
			using (var host = Boot("st12"))
			{
				// The stage number shows on both digits, 1 and 2, and no cut-in plays.
				Assert.Equal("1", Get<UISprite>("Num0").spriteName);
				Assert.Equal("2", Get<UISprite>("Num1").spriteName);
				Assert.False(Shown("Cutin"));
				host.Do("tap Shelf", "tap Aquarium");
				Assert.Equal(Line(5), Text());
				host.Do("tap Anchor", "tap Item0");
				Assert.Equal(Line(34), Text());
				host.Do(Close, Back);
				Assert.True(Open("Aquarium"));
				Assert.True(Get<SpriteRenderer>("AquariumView1").enabled);
				Assert.False(Shown("Anchor"));

				host.Do(Back, Back, Left,
					Left, "tap Bar");
				Assert.False(Open("Bar"));
				host.Do("tap Picture1", Use(0), "tap PictureUp1");
				Assert.Equal(Line(33), Text());
				Assert.True(Get<SpriteRenderer>("Anchor3").enabled);
				host.Do("wait 1.1");
				Assert.True(Get<Animation>("Picture1").isPlaying);
				Assert.Equal("LeftBtn can't be pressed now", host.Run(Left));
				Assert.False(Obj("Room2").transform.FindChild("Bar").collider2D.enabled);
				host.Do("wait 1", "tap Bar");
				Assert.False(Get<Animation>("Picture1").isPlaying);
				Assert.True(Open("Bar"));

				// Red a step too far: two red in each row; three more wrap it round to none.
				var red = new Color(0.843f, 0.086f, 0.16f);
				host.Do("tap Lamp0", "tap Lamp0");
				Assert.Equal(red, Get<SpriteRenderer>("Red5").color);
				Assert.Contains("Red5 shown colour 0.84,0.09,0.16", Host.GameHost.Look());
				Assert.Equal(Color.white, Get<SpriteRenderer>("Red6").color);
				host.Do("tap Lamp0", "tap Lamp0", "tap Lamp0");
				Assert.Equal(Color.white, Get<SpriteRenderer>("Red4").color);
				// One more Lamp0 tap, then two on Lamp1 and three on Lamp2, finish the pattern.
				// Lamp2 locks and no close button shows.
				host.Do("tap Lamp0", "tap Lamp1", "tap Lamp1", "tap Lamp2", "tap Lamp2", "tap Lamp2");
				Assert.Equal(red, Get<SpriteRenderer>("Red4").color);
				Assert.False(Obj("Lamp2").collider2D.enabled);
				Assert.False(Shown("UpCloseBtn"));

				// The fan turns the aquarium through its frames; the yacht lies in the last.
				host.Do("wait 1.1");
				Assert.Equal(0, Get<NGUI_Toolbar_B>("Toolbar_B").StageState);
				Assert.True(Open("Aquarium"));
				Assert.Equal(Line(66), Text());
				host.Do("wait 6.5");
				Assert.True(Shown("AquariumsAnime2"));
				Assert.False(Shown("AquariumsAnime0"));
				Assert.True(Obj("MenuBtn").collider2D.enabled);
				host.Do("tap Item1");
				Assert.Equal(Line(70), Text());
				host.Do(Close, Use(0), Use(0), "tap Item2");
				Assert.Equal(Line(35), Text());
				Assert.Equal("item_key_s", Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[0].spriteName);

				host.Do(Close, Back, Back,
					Use(0), "tap DoorClose");
				Leave(host, 12);
			}
		}

		[Fact]
		public void Stage13PlayedThrough()
		{
			using (var host = Boot("st13"))
			{
				Assert.False(Shown("Cutin"));
				host.Do("tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, Right, "tap Base", "tap BaseUp");
				Assert.True(Open("BaseUp"));

				// l e m o n: dial 0 up three, dial 1 back four, dial 2 back one, dial 3 back three,
				// dial 4 up one (the back buttons are 5 to 9).
				foreach (int b in new[] { 0, 0, 0, 6, 6, 6, 6, 7, 8, 8, 8, 4 })
				{
					host.Do("tap TenkeyBtn" + b, "wait 0.3");
				}
				// The five dial sprites read lemon, and the dial buttons lock. A second later
				// BaseTop opens in its BaseTop1 state with no close button.
				Assert.Equal("lemon", string.Concat(new[] { 0, 1, 2, 3, 4 }.Select(i => Get<tk2dSprite>("Number" + i).GetCurrentSpriteDef().name)));
				Assert.False(Obj("TenkeyBtn0").collider2D.enabled);
				host.Do("wait 1");
				Assert.True(Open("BaseTop"));
				Assert.True(Shown("BaseTop1"));
				Assert.False(Shown("BaseTop0"));
				Assert.False(Shown("UpCloseBtn"));

				host.Do("tap Item0");
				Assert.Equal(Line(37), Text());
				host.Do("tap Lemon0", "tap Lemon1");
				Assert.Equal(Line(38), Text());
				Assert.Equal("item_lemon_key_s", Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[0].spriteName);
				host.Do(Close, Back, Back);
				Assert.False(Shown("UpCollider"));

				host.Do(Left, "tap Tenkey", Use(0), "tap TenkeyBtn");
				Assert.Equal(Line(60), Text());
				Assert.Equal("tenkey_lamp_clear", Lamp(1));
				Assert.True(Get<SpriteRenderer>("TenkeyKey").enabled);
				host.Do(Close, "tap DoorClose");
				Leave(host, 13);
			}
		}
	}
}
