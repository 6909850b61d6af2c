// Stage 18 (the school kitchen): a pencil sharpener at the back of the desk (room 1), and by the
// door a safe with three dials and two lamps. The dials at 3, 1, 5 grow an unsharpened pencil in
// the safe's close-up; the pencil and the sharpener joined in an item close-up give the sharpened
// pencil, which, put in the safe's hole, opens the door.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage18
	{
		[Scene("st18")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St18>(false);

			GameObject desk = f.CloseUp("Base");
			StageFrame.Gimmick("Base", f.Rooms[1], desk);
			GameObject sharpener = StageFrame.Gimmick("Item0", desk);
			sharpener.Add<SpriteRenderer>();

			// The safe: its dials (at Graphic_0), its lamps, the hole the sharpened pencil goes in
			// (shown once it is in, as on the safe in the room) and the pencil that grows in,
			// untouchable until it has grown.
			GameObject safe = f.CloseUp("Tenkey");
			GameObject tenkey = StageFrame.Gimmick("Tenkey", f.Rooms[0], safe);
			tk2dSprite[] dials = StageFrame.Row("TenkeyBtn", safe, 3, "Graphic_0", true);
			tk2dSprite[] lamps = StageFrame.Row("Lamp", safe, 2, "tenkey_lamp_blanc");
			SpriteRenderer hole = StageFrame.Gimmick("TenkeyPen", safe).Add<SpriteRenderer>();
			SpriteRenderer inRoom = StageFrame.Place("TenkeyPenRoom", f.Rooms[0]).Add<SpriteRenderer>();
			hole.enabled = inRoom.enabled = false;
			GameObject pencil = StageFrame.Gimmick("Item1", safe);
			pencil.Add<SpriteRenderer>();
			pencil.transform.localScale = new Vector3(0f, 0f, 1f);
			pencil.collider2D.enabled = false;

			StageFrame.Gimmick("Pencil0", f.ItemCloseUp("item_pencil_01_s"));
			StageFrame.Gimmick("Sharpener", f.ItemCloseUp("item_sharpener_s"));
			f.ItemCloseUp("item_pencil_s");

			f.Gm.Set("Item", new[] { sharpener, pencil }).Set("TenkeyBtn", dials).Set("Tenkey", tenkey)
				.Set("TenkeyLamp", lamps).Set("TenkeyPen", new[] { hole, inRoom });
		}
	}
}
