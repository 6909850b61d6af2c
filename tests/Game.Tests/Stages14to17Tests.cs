using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class Stages14to17Tests
	{

		[Fact]
		public void Stage14PlayedThrough()
		{
			using (var host = Boot("st14"))
			{
				host.Do("tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, Right, "tap Pic", "tap Light", "tap Light");
				Assert.Equal(Line(39), Text());
				Assert.True(Get<SpriteRenderer>("Pics2").enabled);
				Assert.False(Get<SpriteRenderer>("Pics0").enabled);

				// The letters: the first two forward to i and c, the third back from a round to e.
				host.Do(Close, Right, "tap IceBase0", "tap IceTenkey");
				// Five taps forward on the first letter and two on the second. One back on the
				// third shows r and no message yet, and three more back reach e.
				TapTimes(host, "TenkeyBtn0", 5, "0.3");
				TapTimes(host, "TenkeyBtn1", 2, "0.3");
				TapTimes(host, "TenkeyBtn5", 1, "0.3");
				Assert.Equal("r", Sprite("Number2"));
				Assert.Null(Text());
				TapTimes(host, "TenkeyBtn5", 3, "0.3");
				Assert.Equal(new[] { "i", "c", "e" }, Enumerable.Range(0, 3).Select(i => Sprite("Number" + i)));
				Assert.Equal(Line(61), Text());
				Assert.False(Shown("TextCloseBtn"));
				host.Do("wait 1");
				Assert.True(Open("IceBase"));
				Assert.False(Open("IceTenkey"));
				host.Do("wait 8");
				Assert.Equal(Line(41), Text());
				Assert.False(Get<SpriteRenderer>("Base2").enabled);
				Assert.Equal(1f, Get<SpriteRenderer>("Base3").color.a);
				Assert.Equal(1f, Get<SpriteRenderer>("Item0").color.a);
				Assert.True(Shown("IceBase1"));
				Assert.False(Shown("IceBase0"));

				host.Do(Close, "tap IceBase1", "tap Item0");
				Assert.Equal(Line(6), Text());
				host.Do(Close, Back, Use(0), Right, Right);
				host.Do("tap DoorClose");
				Leave(host, 14);
			}
		}

		[Fact]
		public void Stage15PlayedThrough()
		{
			using (var host = Boot("st15"))
			{
				NGUI_Toolbar_B toolB = Get<NGUI_Toolbar_B>("Toolbar_B");
				host.Do(Right, "tap Base", "tap Pole", "tap PoleUp");
				// Six taps bring PoleBtn's z angle back to 0 and disable it.
				TapTimes(host, "PoleBtn", 6);
				Assert.Equal(0f, Obj("PoleBtn").transform.localEulerAngles.z);
				Assert.False(Obj("PoleBtn").collider2D.enabled);

				// The views close and the rooms turn two to the left, to the curtain, which opens.
				host.Do("wait 0.6");
				Assert.False(Open("PoleUp"));
				Assert.Equal(3, toolB.StageState);
				host.Do("wait 1");
				Assert.Equal(Line(44), Text());
				Assert.False(Shown("Curtain0"));
				Assert.True(Shown("Curtain1"));
				host.Do("wait 2");
				Assert.Equal(1, toolB.StageState);
				Assert.True(Open("Pole"));

				host.Do(Back, Back, Left, Left, "tap TrickPicture");
				Assert.Equal(Line(43), Text());
				Assert.True(Open("TrickPicture"));

				// A wrong second reading lights its lamps red; after the third all go blank again.
				string[] lamps = Enumerable.Range(0, 6).Select(i => "TenkeyLamp" + i).ToArray();
				// Each reading tilts down or up, taps the button and waits 0.3 seconds. Two downs
				// leave lamp 3 clear and lamp 4 error.
				foreach (string y in new[] { "-1", "-1" })
				{
					host.Do("tilt 0 " + y, "tap TenkeyBtn", "wait 0.3");
				}
				Assert.Equal("tenkey_lamp_clear", Sprite("TenkeyLamp3"));
				Assert.Equal("tenkey_lamp_error", Sprite("TenkeyLamp4"));
				host.Do("tap TenkeyBtn", "wait 0.3");
				Assert.Equal(Line(59), Text());
				Assert.All(lamps, l => Assert.Equal("tenkey_lamp_blanc", Sprite(l)));

				foreach (string y in new[] { "-1", "1", "-1" })
				{
					host.Do("tilt 0 " + y, "tap TenkeyBtn", "wait 0.3");
				}
				Assert.Equal(Line(60), Text());
				Assert.All(lamps, l => Assert.Equal("tenkey_lamp_clear", Sprite(l)));
				host.Do(Close, Right);
				host.Do("tap DoorClose");
				Leave(host, 15);
			}
		}

		[Fact]
		public void Stage16PlayedThrough()
		{
			using (var host = Boot("st16"))
			{
				host.Do(Right, "tap Table", "tap Item0");
				Assert.Equal(Line(45), Text());
				Assert.True(Open("item_memo_s"));
				host.Do(Close, "tap Note");
				Assert.Equal(Line(46), Text());

				// The butterfly, dragged onto its mark, stays there and shows the spot for the paper.
				host.Do(Close, Right, "tap Picture1");
				Assert.False(Shown("Memo"));
				host.Do("drag Butterfly 1.5 1");
				Assert.True(Shown("Memo"));
				Assert.False(Obj("Butterfly").collider2D.enabled);
				// MiniButterfly takes the butterfly's resting spot, local 1.5, 1, 0.
				Assert.Equal(new Vector3(1.5f, 1f, 0f), Obj("MiniButterfly").transform.localPosition);
				host.Do(Use(0), "tap Memo");
				Assert.Equal(Line(47), Text());
				Assert.True(Get<SpriteRenderer>("Memo1").enabled);
				Assert.Equal("PictureUp", Obj("Butterfly").transform.parent.name);

				// A wrong second tilt lights its lamps red; after the fifth all go blank again.
				string[] lamps = Enumerable.Range(0, 10).Select(i => "Lamp" + i).ToArray();
				foreach (string round in new[] { "RR", "LRL", "RLLRL" })
				{
					foreach (char c in round)
					{
						host.Do("tilt " + (c == 'R' ? "1" : "-1") + " 0", "tilt 0 0", "wait 1");
					}
					host.Do("wait 0.6");
					if (round == "RR")
					{
						Assert.Equal("tenkey_lamp_clear", Sprite("Lamp5"));
						Assert.Equal("tenkey_lamp_error", Sprite("Lamp6"));
					}
					if (round == "LRL")
					{
						Assert.Equal(Line(59), Text());
						Assert.All(lamps, l => Assert.Equal("tenkey_lamp_blanc", Sprite(l)));
					}
				}
				Assert.Equal(Line(60), Text());
				Assert.All(lamps, l => Assert.Equal("tenkey_lamp_clear", Sprite(l)));
				host.Do(Close, Right, Right);
				host.Do("tap DoorClose");
				Leave(host, 16);
			}
		}

		[Fact]
		public void Stage17PlayedThrough()
		{
			using (var host = Boot("st17"))
			{
				host.Do("tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, Left, "tap Item0");
				Assert.Equal(Line(48), Text());
				host.Do(Close, Right, "tap Shelf", "tap Hock", "tap Item1");
				Assert.Equal(Line(49), Text());
				Assert.False(Shown("Hock0"));
				Assert.False(Shown("Hock1"));

				// The umbrella selected, the clasp tapped: the two become the joined umbrella.
				host.Do(Use(0), "tap UmbrellaHock");
				NGUI_Toolbar_T toolT = Get<NGUI_Toolbar_T>("Toolbar_T");
				// The joined umbrella takes slot 0, slot 1 empties, and its close-up opens.
				// Tapping Umbrella0 there shows Umbrella1.
				Assert.Equal("item_umbrella02_1_s", toolT.ItemBox[0].spriteName);
				Assert.False(toolT.ItemBox[1].enabled);
				Assert.True(Open("item_umbrella02_1_s"));
				host.Do("tap Umbrella0");
				Assert.True(Shown("Umbrella1"));
				host.Do(ItemClose, Back, Back);

				// The umbrella set on the sign shows the book; taking it gives the umbrella back.
				host.Do(Right, Use(0), "tap Screen0");
				// Setting the umbrella shows Screen1 and empties slot 0. Taking Item2 restores
				// Screen0 and returns the umbrella to slot 0.
				Assert.True(Shown("Screen1"));
				Assert.False(toolT.ItemBox[0].enabled);
				host.Do("tap Item2");
				Assert.True(Shown("Screen0"));
				Assert.False(Shown("Item2"));
				Assert.Equal("item_umbrella02_1_s", toolT.ItemBox[0].spriteName);

				// The safe at 8, 6, 4 turns the blackboard, which drops the ball.
				host.Do(ItemClose, Right, "tap BaseBall0", "tap Tenkey");
				TapTimes(host, "TenkeyBtn0", 8);
				TapTimes(host, "TenkeyBtn1", 6);
				TapTimes(host, "TenkeyBtn2", 3);
				Assert.Null(Text());
				host.Do("tap TenkeyBtn2");
				Assert.Equal(new[] { "8", "6", "4" }, Enumerable.Range(0, 3).Select(i => Sprite("TenkeyBtn" + i)));
				Assert.Equal(Line(61), Text());
				// 1.1 seconds later Blackboard opens with no close button. One more second shows
				// BaseAnimationObj2 and BaseBall1, and slot 0 can't be pressed meanwhile.
				host.Do("wait 1.1");
				Assert.True(Open("Blackboard"));
				Assert.False(Shown("UpCloseBtn"));
				host.Do("wait 1");
				Assert.True(Shown("BaseAnimationObj2"));
				Assert.True(Shown("BaseBall1"));
				Assert.Equal("ItemBox0 can't be pressed now", host.Run(Use(0)));

				host.Do("tap Item3", "tap Ball0", "tap Item4");
				Assert.True(Obj("ItemBox0").collider2D.enabled);
				Assert.Equal(Line(6), Text());
				Assert.Equal("item_key_s", toolT.ItemBox[1].spriteName);
				host.Do(Close, Back, Use(1), Right, Right);
				host.Do("tap DoorClose");
				Leave(host, 17);
			}
		}
	}
}
