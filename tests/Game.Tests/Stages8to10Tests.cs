using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Stages8to10Tests
	{

		/// <summary>Taps each button in turn, waiting out the 0.25 s the buttons are off after a press.</summary>
		private static string[] Press(params string[] buttons)
		{
			return buttons.SelectMany(b => new[] { "tap " + b, "wait 0.3" }).ToArray();
		}

		[Fact]
		public void Stage8PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st8", "wait 3", "tap DoorClose");
				Assert.Equal(Line(0), Text());
				Assert.True(Logged("Audio plays: ドア開かない"));

				host.Do(Close, Right, Right, "tap Statue", "tap Item0");
				NGUI_Toolbar_T toolT = Get<NGUI_Toolbar_T>("Toolbar_T");
				Assert.Equal(new[] { "item_celo01_s", "item_celo02_s", "item_celo03_s" }, toolT.SpriteName.Take(3));
				Assert.Equal(Line(24), Text());
				Assert.True(Open("Statue"));
				Assert.False(Shown("Item0"));

				// The picture's line stays up over its close-up while the sheets are laid on it.
				host.Do(Close, Left, "tap Picture0");
				Assert.Equal(Line(1), Text());
				for (int i = 0; i < 3; i++)
				{
					host.Do(Use(i), "tap Celo" + i);
				}
				Assert.All(toolT.ItemBox, b => Assert.False(b.enabled));
				Assert.True(Obj("CeloOnPicture1").renderer.enabled);
				Assert.Equal("item_celo02_s", Sprite("CeloOnPicture1"));

				// Tapped with nothing selected, a sheet comes back into the bag.
				host.Do("tap Celo1");
				Assert.False(Obj("Celo1").renderer.enabled);
				Assert.False(Obj("CeloOnPicture1").renderer.enabled);
				Assert.Equal("item_celo02_s", toolT.ItemBox[0].spriteName);
				Assert.True(toolT.ItemBox[0].enabled);
				Assert.True(Open("Picture0"));
				host.Do(Use(0), "tap Celo1");
				Assert.True(Obj("CeloOnPicture1").renderer.enabled);

				// The letter dials: the middle one down to r (9), the right one up to t (4).
				host.Do(Close, Left, "tap Tenkey");
				host.Do(Press("TenkeyBtn4", "TenkeyBtn2", "TenkeyBtn2", "TenkeyBtn2"));
				Assert.Null(Text());
				host.Do(Press("TenkeyBtn2"));
				Assert.Equal(new[] { "a", "r", "t" }, new[] { Sprite("Number0"), Sprite("Number1"), Sprite("Number2") });
				Assert.Equal("tenkey_lamp_clear", Sprite("TenkeyLamp0"));
				Assert.Equal(Line(60), Text());
				Assert.False(Obj("TenkeyBtn0").collider2D.enabled);

				host.Do(Close, "tap DoorClose");
				Leave(host, 8);
			}
		}

		[Fact]
		public void Stage9PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st9", "wait 3", Right, "tap RedWall_L", "tap Nail0");
				Assert.Equal(Line(25), Text());
				Assert.False(Get<SpriteRenderer>("Nail0").enabled);

				host.Do(Close, Right, "tap Statue", "tap Item0");
				Assert.Equal(Line(27), Text());
				host.Do(Close, Back, Right, Right,
					"tap Bench", "tap Item2", ItemClose, Back,
					"tap Shelf", "tap PictureB", "tap Item1", ItemClose, Back);
				NGUI_Toolbar_T toolT = Get<NGUI_Toolbar_T>("Toolbar_T");
				Assert.Equal(new[] { "item_box_s", "item_picture_a_s", "item_picture_b_s" }, toolT.SpriteName.Take(3));
				Assert.False(Shown("PictureA"));
				Assert.False(Shown("PictureBOnShelf"));

				// Two fittings on the left wall take picture A.
				host.Do(Right, Use(0), "tap RedWall_L", "tap Nail0");
				Assert.Equal(Line(26), Text());
				Assert.False(Obj("PicA").collider2D.enabled);
				host.Do(Close, "tap RedWall_L", "tap Nail1", Close, "tap RedWall_L", Use(1), "tap PicA");
				Assert.Equal(Line(65), Text());
				Assert.True(Obj("PicAOnWall").renderer.enabled);

				// The last of the four fittings uses the box up.
				host.Do(Close, Use(0), "tap RedWall_R", "tap Nail2", Close, "tap RedWall_R", "tap Nail3");
				Assert.False(toolT.ItemBox[0].enabled);
				host.Do(Close, "tap RedWall_R", Use(2), "tap PicB");
				Assert.Equal(Line(65), Text());
				Assert.All(toolT.ItemBox, b => Assert.False(b.enabled));
				Assert.All(Enumerable.Range(0, 4), n => Assert.True(Get<SpriteRenderer>("NailOnWall" + n).enabled));
				Assert.True(Obj("PicBOnWall").renderer.enabled);

				// The dials: 8 (two down), 1 (one up), 6 (four down).
				host.Do(Close, Left, "tap Tenkey");
				host.Do(Press("TenkeyBtn3", "TenkeyBtn3", "TenkeyBtn1", "TenkeyBtn5", "TenkeyBtn5", "TenkeyBtn5", "TenkeyBtn5"));
				Assert.Equal(new[] { "8", "1", "6" }, new[] { Sprite("Number0"), Sprite("Number1"), Sprite("Number2") });
				Assert.Equal("tenkey_lamp_clear", Sprite("TenkeyLamp1"));
				Assert.Equal(Line(60), Text());

				host.Do(Close, "tap DoorClose");
				Leave(host, 9);
			}
		}

		[Fact]
		public void Stage10PlayedThrough()
		{
			using (var host = Boot())
			{
				host.Do("load st10", "wait 3", Right, "tap Table", "tap Item0");
				Assert.Equal(Line(28), Text());
				Assert.False(Shown("Mushimegane"));

				// The card behind the chick is read only through the magnifier.
				host.Do(Close, Back, Left, "tap Shelf", "tap Chick", "tap Card");
				Assert.Equal(Line(67), Text());
				host.Do(Use(0), "tap CardUp");
				Assert.True(Open("Card2"));
				Assert.Equal(Line(30), Text());
				Assert.True(Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[0].enabled);

				// The clock, turned in two moves: a quarter past is not yet right, on to 18 minutes is.
				host.Do(Close, Back, Back, Back, "tap Bench", "tap Clock",
					"drag NeedleTip 1.5 0");
				Assert.Equal(270f, Obj("Needle").transform.localEulerAngles.z, 1);
				Assert.Null(Text());
				host.Do("drag NeedleTip 0.46 1.43");
				Assert.InRange(Obj("Needle").transform.localEulerAngles.z, 249f, 255.5f);
				Assert.Equal(Line(69), Text());
				Assert.False(Shown("TextCloseBtn"));
				Assert.False(Obj("ClockFace").collider2D.enabled);

				// The chick leaves the egg, and the game comes back to the clock.
				host.Do("wait 1.5");
				Assert.True(Open("Chick"));
				Assert.False(Shown("Item1"));
				Assert.False(Obj("MenuBtn").collider2D.enabled);
				host.Do("wait 1");
				Assert.True(Shown("Item1"));
				Assert.False(Obj("Item1").collider2D.enabled);
				Assert.Equal(0.52f, Obj("Chicken0").transform.localPosition.y, 2);
				host.Do("wait 1");
				Assert.True(Open("Clock"));
				Assert.True(Obj("Item1").collider2D.enabled);
				Assert.True(Obj("MenuBtn").collider2D.enabled);

				host.Do(Back, "tap Shelf", "tap Chick", "tap Item1");
				Assert.Equal(Line(29), Text());
				host.Do(Close, Use(1), Use(1), "tap Egg0");
				Assert.True(Shown("EggBtn0"));
				host.Do(Press("EggBtn0", "EggBtn1", "EggBtn3", "EggBtn2"));
				Assert.Equal(Line(59), Text());
				Assert.False(Shown("Item2"));
				host.Do(Press("EggBtn0", "EggBtn1", "EggBtn2", "EggBtn3"));
				Assert.Equal(Line(68), Text());
				Assert.False(Shown("EggBtn0"));

				host.Do("tap Item2");
				Assert.Equal(Line(6), Text());
				Assert.Equal("item_key_s", Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[1].spriteName);
				host.Do(Close, Back, Back, Use(1), "tap DoorClose");
				Assert.False(Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[1].enabled);
				Leave(host, 10);
			}
		}
	}
}
