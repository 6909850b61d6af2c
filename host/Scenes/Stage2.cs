// Stage 2: the street. One chick stands on the shelf, the other under the garden tree; the table in
// room 1 holds the chicken, whose close-up has a spot for each chick. With both chicks placed the
// chicken turns into the egg chicken, and tapping it gives the key.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage2
	{
		[Scene("st2")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St2>(true);
			GameObject shelf = f.GimmicGroup.transform.FindChild("Shelf").gameObject;
			GameObject tree = f.CloseUp("GardenTree");
			f.Rooms[3].transform.FindChild("GardenTree").GetComponent<GimmicEventBase>().Set("UpObj", tree);
			GameObject chicken = f.CloseUp("Chicken");
			f.Rooms[1].transform.FindChild("Table").GetComponent<GimmicEventBase>().Set("UpObj", chicken);

			SpriteRenderer chick0 = StageFrame.Gimmick("Item0", shelf).Add<SpriteRenderer>();
			SpriteRenderer chick1 = StageFrame.Gimmick("Item1", tree).Add<SpriteRenderer>();

			// The plain chicken and, at its place, the egg chicken: hidden and untouchable until both
			// chicks sit on it; tapping it (Item2) gives the key.
			SpriteRenderer hen = StageFrame.Place("Hen", chicken).Add<SpriteRenderer>();
			GameObject eggHen = StageFrame.Gimmick("Item2", chicken);
			eggHen.transform.localPosition = hen.transform.localPosition;
			SpriteRenderer egg = eggHen.Add<SpriteRenderer>();
			egg.enabled = false;
			eggHen.collider2D.enabled = false;

			// Each chick shows on the chicken in the close-up (0, 1), on its spot, the spot being the
			// tap target (2, 3), and on the table seen from the room (4, 5).
			var chick = new SpriteRenderer[6];
			for (int i = 0; i < 2; i++)
			{
				chick[i] = StageFrame.Place("ChickOn" + i, chicken).Add<SpriteRenderer>();
				chick[i + 2] = StageFrame.Gimmick("Chicken" + (i + 1), chicken).Add<SpriteRenderer>();
				chick[i + 4] = StageFrame.Place("ChickRoom" + i, f.Rooms[1]).Add<SpriteRenderer>();
			}
			foreach (SpriteRenderer c in chick)
			{
				c.enabled = false;
			}

			f.ItemCloseUp("item_chick_01_s");
			f.ItemCloseUp("item_chick_02_s");
			f.Gm.Set("Item", new[] { chick0, chick1, egg }).Set("Chick", chick).Set("Chicken", new[] { hen, egg });
		}
	}
}
