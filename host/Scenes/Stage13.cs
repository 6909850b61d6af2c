// Stage 13: the five letter dials on the base spell the fruit and lift the base's top, under
// which lies the lemon; the lemon turned in its close-up gives the lemon key, which on the keypad
// opens the door.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage13
	{
		[Scene("st13")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St13>(false);

			// The fruit on the bench (a close-up of the bench's close-up).
			GameObject fruitUp = f.CloseUp("Fruit");
			StageFrame.Place("Fruits", fruitUp).Add<SpriteRenderer>();
			StageFrame.Gimmick("Fruit", f.GimmicGroup.transform.FindChild("Bench").gameObject, fruitUp);

			// Room 1: the base; its close-up leads to the dials, the top and the pole.
			GameObject baseUp = f.CloseUp("Base");
			GameObject baseObj = StageFrame.Gimmick("Base", f.Rooms[1], baseUp);
			GameObject dialsUp = f.CloseUp("BaseUp");
			GameObject topUp = f.CloseUp("BaseTop");
			GameObject poleUp = f.CloseUp("Pole");
			StageFrame.Gimmick("BaseUp", baseUp, dialsUp);
			GameObject baseTopObj = StageFrame.Gimmick("BaseTop", baseUp, topUp);
			StageFrame.Gimmick("Pole", baseUp, poleUp);
			StageFrame.Place("PoleView", poleUp).Add<SpriteRenderer>();

			// The dials: a letter each (starting at "a"), a step-up button above and a step-back
			// button below, each lit while pressed.
			var numbers = new tk2dSprite[5];
			var baseBtn = new SpriteRenderer[10];
			for (int i = 0; i < numbers.Length; i++)
			{
				numbers[i] = Obj("Number" + i, dialsUp, -10f + 5f * i, 0f).Add<tk2dSprite>();
				numbers[i].SetSprite("a");
				baseBtn[i] = DialButton("TenkeyBtn" + i, dialsUp, -10f + 5f * i, 5f);
				baseBtn[i + 5] = DialButton("TenkeyBtn" + (i + 5), dialsUp, -10f + 5f * i, -5f);
			}

			// The base's top, shut, then lifted with the lemon under it.
			GameObject shut = StageFrame.Place("BaseTop0", topUp);
			shut.Add<SpriteRenderer>();
			GameObject lifted = StageFrame.Place("BaseTop1", topUp);
			lifted.Add<SpriteRenderer>();
			GameObject lemon = StageFrame.Gimmick("Item0", lifted);
			lemon.transform.localPosition = Vector3.zero;
			SpriteRenderer lemonSprite = lemon.Add<SpriteRenderer>();
			lifted.SetActive(false);

			// Room 0: the keypad; its close-up holds the key slot and the key in it (shown once
			// used) and two lamps.
			GameObject tenkeyUp = f.CloseUp("Tenkey");
			GameObject tenkey = StageFrame.Gimmick("Tenkey", f.Rooms[0], tenkeyUp);
			SpriteRenderer slot = StageFrame.Gimmick("TenkeyBtn", tenkeyUp).Add<SpriteRenderer>();
			slot.enabled = false;
			SpriteRenderer key = StageFrame.Place("TenkeyKey", tenkeyUp).Add<SpriteRenderer>();
			key.enabled = false;
			tk2dSprite[] lamps = StageFrame.Row("TenkeyLamp", tenkeyUp, 2, "tenkey_lamp_blanc");

			// The lemon's close-up: the lemon, then turned to show the key in it.
			GameObject lemonUp = f.ItemCloseUp("item_lemon_01_s");
			GameObject lemon0 = StageFrame.Gimmick("Lemon0", lemonUp);
			GameObject lemon1 = StageFrame.Gimmick("Lemon1", lemonUp);
			lemon1.transform.localPosition = lemon0.transform.localPosition;
			lemon1.SetActive(false);
			f.ItemCloseUp("item_lemon_key_s");

			f.Gm.Set("Item", new[] { lemonSprite }).Set("BaseObj", baseObj).Set("BaseTopObj", baseTopObj)
				.Set("BaseTop", new[] { shut, lifted }).Set("Tenkey", tenkey).Set("TenkeyBtn", new[] { slot, key })
				.Set("BaseBtn", baseBtn).Set("Number", numbers).Set("TenkeyLamp", lamps).Set("Lemon", new[] { lemon0, lemon1 });
		}

		private static SpriteRenderer DialButton(string name, GameObject parent, float x, float y)
		{
			GameObject go = Obj(name, parent, x, y).Tappable();
			go.Add<GimmicEventBase>();
			SpriteRenderer lit = go.Add<SpriteRenderer>();
			lit.enabled = false;
			return lit;
		}
	}
}
