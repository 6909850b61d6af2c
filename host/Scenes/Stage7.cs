// Stage 7: the pencil on the table, the note behind the books that the pencil brings out, the box
// whose pendulum lock is swung by tilting the device, the balloons it lets out, and the three-button
// keypad by the door that opens to five presses.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage7
	{
		[Scene("st7")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St7>(true);
			GameObject shelf = f.GimmicGroup.transform.FindChild("Shelf").gameObject;
			f.ItemCloseUp("item_pencil_s");

			// The table (room 1) with the pencil on it, also seen from the room.
			GameObject tableBtn = f.Rooms[1].transform.FindChild("Table").gameObject;
			GameObject table = f.CloseUp("Table");
			tableBtn.GetComponent<GimmicEventBase>().Set("UpObj", table);
			SpriteRenderer pen = Obj("Pen", tableBtn, 0f, 0.3f).Add<SpriteRenderer>();
			SpriteRenderer pencil = StageFrame.Gimmick("Item0", table).Add<SpriteRenderer>();

			// The note behind the books on the shelf: blank until the pencil is rubbed over it.
			SpriteRenderer note = StageFrame.Gimmick("Note", shelf).Add<SpriteRenderer>();
			note.color = new Color(1f, 1f, 1f, 0f);

			// The balloons seen from the rooms once they are out; the first stands before the window.
			SpriteRenderer[] ballon = { StageFrame.Place("Ballon0", f.Rooms[0]).Add<SpriteRenderer>(), StageFrame.Place("Ballon1", f.Rooms[2]).Add<SpriteRenderer>() };
			ballon[0].transform.localPosition = f.Rooms[0].transform.FindChild("Window").localPosition + new Vector3(0f, 0f, 0.5f);
			ballon[0].enabled = false;
			ballon[1].enabled = false;

			// The box (room 1): its lid, which leads to the pendulum lock, the open box and what it
			// holds, and the three balloons that come out of it.
			GameObject box = f.CloseUp("Box");
			GameObject boxBtn = StageFrame.Gimmick("Box", f.Rooms[1], box);
			GameObject boxTenkey = f.CloseUp("BoxTenkey");
			SpriteRenderer lid = StageFrame.Gimmick("BoxUp0", box, boxTenkey).Add<SpriteRenderer>();
			SpriteRenderer open = Obj("BoxUp1", box, lid.transform.localPosition.x, lid.transform.localPosition.y, 0.1f).Add<SpriteRenderer>();
			open.enabled = false;
			SpriteRenderer inside = StageFrame.Gimmick("BoxUp2", box).Add<SpriteRenderer>();
			inside.color = new Color(1f, 1f, 1f, 0f);
			inside.collider2D.enabled = false;
			var colors = new GameObject[3];
			string[] names = { "BallonRed", "BallonBlue", "BallonPurpule" };
			for (int i = 0; i < colors.Length; i++)
			{
				colors[i] = StageFrame.Gimmick(names[i], box);
				colors[i].Add<SpriteRenderer>();
				colors[i].SetActive(false);
			}

			// The pendulum lock: the pendulum and a lamp for each of its four swings.
			GameObject furiko = StageFrame.Place("Furiko", boxTenkey);
			furiko.Add<SpriteRenderer>();
			tk2dSprite[] lamps = StageFrame.Row("Lamp", boxTenkey, 4, "tenkey_lamp_blanc");

			// The keypad beside the door (room 0): three buttons that light while pressed, two lamps.
			GameObject tenkey = f.CloseUp("Tenkey");
			GameObject tenkeyBtn = StageFrame.Gimmick("Tenkey", f.Rooms[0], tenkey);
			SpriteRenderer[] buttons = StageFrame.Keys("TenkeyBtn", tenkey, 3);
			tk2dSprite[] tenkeyLamps = StageFrame.Row("TenkeyLamp", tenkey, 2, "tenkey_lamp_blanc");

			f.Gm.Set("Pen", pen).Set("Box", boxBtn).Set("BoxTenkey", boxTenkey).Set("Tenkey", tenkeyBtn).Set("TenkeyBtn", buttons)
				.Set("TenkeyLamp", tenkeyLamps).Set("Ballon", ballon).Set("BallonColor", colors).Set("Item", new[] { pencil })
				.Set("Note", note).Set("BoxUp", new[] { lid, open, inside }).Set("Furiko", furiko).Set("Lamp", lamps);
		}
	}
}
