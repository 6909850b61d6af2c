// Stage 4: a pen on the table (room 1), a balloon with a key inside (room 2) and a statue with a
// keyhole (room 3). The pen pops the balloon and the key falls; the key unlocks the statue, which
// then turns through four poses; at the third (pose 2) the door button in its close-up can be
// pressed, and the door opens.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage4
	{
		[Scene("st4")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St4>(true);
			GameObject table = f.CloseUp("Table");
			f.Rooms[1].transform.FindChild("Table").GetComponent<GimmicEventBase>().Set("UpObj", table);
			SpriteRenderer penItem = StageFrame.Gimmick("Item0", table).Add<SpriteRenderer>();
			// The pen as the room shows it, lying on the table.
			SpriteRenderer pen = StageFrame.Place("Pen", f.Rooms[1]).Add<SpriteRenderer>();

			// The balloon and, at its place, the popped one; the key (Item1) hidden below until it falls.
			GameObject balloon = StageFrame.Gimmick("Baloon0", f.Rooms[2]);
			balloon.Add<SpriteRenderer>();
			GameObject popped = StageFrame.Place("Baloon1", f.Rooms[2]);
			popped.transform.localPosition = balloon.transform.localPosition;
			popped.Add<SpriteRenderer>();
			popped.SetActive(false);
			GameObject key = StageFrame.Gimmick("Item1", f.Rooms[2]);
			SpriteRenderer keyItem = key.Add<SpriteRenderer>();
			Animation fall = key.Add<Animation>();
			key.SetActive(false);

			// The statue's close-up: the locked statue and, at its place, its four poses (hidden
			// until the key turns it); the door button, untouchable but at pose 2, lit when pressed.
			GameObject statue = f.CloseUp("Statue");
			StageFrame.Gimmick("Statue", f.Rooms[3], statue);
			GameObject locked = StageFrame.Gimmick("StatueUp", statue);
			locked.Add<SpriteRenderer>();
			var poses = new GameObject[4];
			for (int i = 0; i < poses.Length; i++)
			{
				poses[i] = StageFrame.Gimmick("StatueUp" + i, statue);
				poses[i].transform.localPosition = locked.transform.localPosition;
				poses[i].Add<SpriteRenderer>();
				poses[i].SetActive(false);
			}
			SpriteRenderer doorBtn = StageFrame.Gimmick("DoorBtn", statue).Add<SpriteRenderer>();
			doorBtn.enabled = false;
			doorBtn.collider2D.enabled = false;

			f.ItemCloseUp("item_pen_s");
			f.ItemCloseUp("item_key_ws");
			f.Gm.Set("Pen", pen).Set("Item", new[] { penItem, keyItem }).Set("Baloon", new[] { balloon, popped })
				.Set("Key", fall).Set("StatueUpObj", locked).Set("StatueObj", poses).Set("DoorBtn", doorBtn);
		}
	}
}
