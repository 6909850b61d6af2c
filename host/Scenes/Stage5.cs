// Stage 5: the teapot's two views on the table, the pot's maker on the shelf, the plate lifted off
// the statue's base, and the three-dial lock by the door that opens it at 1-4-7.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage5
	{
		[Scene("st5")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St5>(true);
			GameObject shelf = f.GimmicGroup.transform.FindChild("Shelf").gameObject;

			// Table (room 1) > Teapot > the teapot turned one way or the other.
			GameObject table = f.CloseUp("Table");
			GameObject teapot = f.CloseUp("Teapot");
			f.Rooms[1].transform.FindChild("Table").GetComponent<GimmicEventBase>().Set("UpObj", table);
			StageFrame.Gimmick("Teapot", table, teapot);
			GameObject teapot0 = StageFrame.Gimmick("TeapotUp0", teapot);
			GameObject teapot1 = StageFrame.Gimmick("TeapotUp1", teapot).Hidden();
			teapot1.transform.localPosition = teapot0.transform.localPosition;

			// Shelf > Pot > the maker's name under it.
			GameObject pot = f.CloseUp("Pot");
			StageFrame.Gimmick("Pot", shelf, pot);
			StageFrame.Gimmick("UpPot", pot, f.CloseUp("PotName"));

			// Statue (room 2) > the plate over its base; the base shows once the plate is lifted.
			GameObject statue = f.CloseUp("Statue");
			StageFrame.Gimmick("Statue", f.Rooms[2], statue);
			GameObject plate = StageFrame.Gimmick("Plate", statue);
			plate.Add<SpriteRenderer>();
			GameObject plateBase = StageFrame.Gimmick("PlateBase", statue, f.CloseUp("PlateBase"));
			Vector3 at = plate.transform.localPosition;
			plateBase.transform.localPosition = at;
			plate.transform.localPosition = at + new Vector3(0f, 0f, -0.1f);
			plateBase.collider2D.enabled = false;
			GameObject mask = Obj("Mask", statue, at.x, at.y, -0.05f);
			mask.Add<SpriteRenderer>();
			SpriteRenderer shadow = Obj("PlateShadow", statue, at.x, at.y - 0.6f).Add<SpriteRenderer>();

			// The dial lock beside the door (room 0): three dials and two lamps.
			GameObject tenkey = f.CloseUp("Tenkey");
			StageFrame.Gimmick("Tenkey", f.Rooms[0], tenkey);
			tk2dSprite[] dials = StageFrame.Row("TenkeyBtn", tenkey, 3, "0", true);
			tk2dSprite[] lamps = StageFrame.Row("Lamp", tenkey, 2, "tenkey_lamp_blanc");

			f.Gm.Set("TeapotUpObj", new[] { teapot0, teapot1 }).Set("Plate", plate).Set("PlateBase", plateBase)
				.Set("Mask", mask).Set("PlateShadow", shadow).Set("TenkeyBtn", dials).Set("Lamp", lamps);
		}
	}
}
