// Stage 6: the magnet under the table, the toy helicopter on the shelf that flies out of the window
// with the magnet for its foot and brings back the block, and the lock by the door that takes the
// magnet and the block.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage6
	{
		[Scene("st6")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St6>(true);
			GameObject shelfBtn = f.Rooms[0].transform.FindChild("Shelf").gameObject;
			GameObject shelf = f.GimmicGroup.transform.FindChild("Shelf").gameObject;
			f.ItemCloseUp("item_magnet_s");
			f.ItemCloseUp("item_tree_block_s");

			// Under the table (room 1): the magnet, also seen from the room.
			GameObject tableBtm = f.CloseUp("TableBtm");
			GameObject tableBtmBtn = StageFrame.Gimmick("TableBtm", f.Rooms[1], tableBtm);
			SpriteRenderer tableMagnet = Obj("TableMagnet", tableBtmBtn).Add<SpriteRenderer>();
			SpriteRenderer magnet = StageFrame.Gimmick("Item0", tableBtm).Add<SpriteRenderer>();

			// The shelf: the helicopter (after the flight with the block under it, Helicopter1) and
			// the block lying outside the window beside it.
			GameObject heli = f.CloseUp("Helicopter");
			GameObject shelfHeli0 = shelf.transform.FindChild("Helicopter").gameObject;
			shelfHeli0.GetComponent<GimmicEventBase>().Set("UpObj", heli);
			GameObject shelfHeli1 = StageFrame.Gimmick("Helicopter1", shelf, heli);
			shelfHeli1.transform.localPosition = shelfHeli0.transform.localPosition;
			GameObject block = Obj("Block", shelfHeli1, 0f, -0.6f);
			block.Add<SpriteRenderer>();
			shelfHeli1.SetActive(false);
			SpriteRenderer outside = StageFrame.Gimmick("Item1", shelf).Add<SpriteRenderer>();

			// The helicopter close-up: without and with the magnet foot, the whole of it (started by
			// the game once the magnet is on, never by a tap) and the block it brings back.
			GameObject heli0 = StageFrame.Gimmick("HelicopterUp0", heli);
			GameObject heli1 = StageFrame.Gimmick("HelicopterUp1", heli);
			heli1.transform.localPosition = heli0.transform.localPosition;
			heli1.collider2D.enabled = false;
			heli1.SetActive(false);
			GameObject anime = f.CloseUp("HelicopterAnime");
			GameObject heliAll = StageFrame.Gimmick("Helicopters", heli, anime);
			heliAll.collider2D.enabled = false;
			SpriteRenderer brought = StageFrame.Gimmick("Item2", heli).Add<SpriteRenderer>();
			brought.gameObject.SetActive(false);

			// The flight, a frame at a time, with a black fade between frames, and the fade that
			// covers the screen while the shelf is shown again.
			var frames = new GameObject[6];
			for (int i = 0; i < frames.Length; i++)
			{
				frames[i] = Obj("HeliFrame" + i, anime);
				frames[i].Add<SpriteRenderer>();
				frames[i].SetActive(i == 0);
			}
			SpriteRenderer fead0 = Obj("HeliFead0", anime, 0f, 0f, -0.5f).Add<SpriteRenderer>();
			fead0.color = new Color(0f, 0f, 0f, 0f);
			SpriteRenderer fead1 = Obj("HeliFead1", null, 0f, 0f, -4f).Add<SpriteRenderer>();
			fead1.color = new Color(0f, 0f, 0f, 1f);
			fead1.enabled = false;

			// The lock beside the door (room 0): a place for the magnet and one for the block, each
			// also seen from the room, and two lamps.
			GameObject tenkey = f.CloseUp("Tenkey");
			GameObject tenkeyBtn = StageFrame.Gimmick("Tenkey", f.Rooms[0], tenkey);
			SpriteRenderer[] tenkeyMagnet = { StageFrame.Gimmick("TenkeyMagnet", tenkey).Add<SpriteRenderer>(), Obj("RoomMagnet", tenkeyBtn, -0.2f).Add<SpriteRenderer>() };
			SpriteRenderer[] tenkeyBlock = { StageFrame.Gimmick("TenkeyBlock", tenkey).Add<SpriteRenderer>(), Obj("RoomBlock", tenkeyBtn, 0.2f).Add<SpriteRenderer>() };
			foreach (SpriteRenderer s in new[] { tenkeyMagnet[0], tenkeyMagnet[1], tenkeyBlock[0], tenkeyBlock[1] })
			{
				s.enabled = false;
			}
			tk2dSprite[] lamps = StageFrame.Row("Lamp", tenkey, 2, "tenkey_lamp_blanc");

			f.Gm.Set("Item", new[] { magnet, outside, brought }).Set("TableMagnet", tableMagnet).Set("Shelf", shelfBtn)
				.Set("ShelfHelicoptr", new[] { shelfHeli0, shelfHeli1 }).Set("Block", block)
				.Set("Helicoptr", new[] { heli0, heli1, heliAll }).Set("HelicoptrAnime", frames)
				.Set("Fead", new[] { fead0, fead1 }).Set("TenkeyMagnet", tenkeyMagnet).Set("TenkeyBlock", tenkeyBlock).Set("Lamp", lamps);
		}
	}
}
