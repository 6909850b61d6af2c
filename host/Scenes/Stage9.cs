// Stage 9: the box of fittings in the statue, pictures A (on the bench) and B (behind the shelf),
// hung on the two red walls once each has its two fittings, and the number dials.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage9
	{
		[Scene("st9")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St9>(true);
			GameObject statueUp = f.CloseUp("Statue");
			StageFrame.Gimmick("Statue", f.Rooms[2], statueUp);
			SpriteRenderer box = StageFrame.Gimmick("Item0", statueUp).Add<SpriteRenderer>();

			// Picture A lies on the bench: seen in the room, taken in the bench's close-up.
			GameObject pictureA = Obj("PictureA", f.Rooms[0].transform.FindChild("Bench").gameObject);
			SpriteRenderer itemA = StageFrame.Gimmick("Item2", f.GimmicGroup.transform.FindChild("Bench").gameObject).Add<SpriteRenderer>();

			// Picture B stands on the shelf; its back is a close-up where it is taken.
			GameObject pictureBUp = f.CloseUp("PictureB");
			GameObject pictureB = StageFrame.Gimmick("PictureB", f.GimmicGroup.transform.FindChild("Shelf").gameObject, pictureBUp);
			GameObject pictureBInRoom = Obj("PictureBOnShelf", f.Rooms[0].transform.FindChild("Shelf").gameObject);
			SpriteRenderer itemB = StageFrame.Gimmick("Item1", pictureBUp).Add<SpriteRenderer>();

			// The red walls: each close-up has two places for a fitting (Nail 0 to 3) and a place for
			// its picture (Pic 0, 1), which takes the picture once both fittings are on; what is
			// fitted and hung shows on the wall in the room too (Nail 4 to 7, Pic 2, 3).
			var nails = new SpriteRenderer[8];
			var pics = new tk2dSprite[4];
			string[] walls = { "RedWall_L", "RedWall_R" };
			for (int w = 0; w < 2; w++)
			{
				GameObject up = f.CloseUp(walls[w]);
				GameObject wall = StageFrame.Gimmick(walls[w], f.Rooms[1], up);
				for (int n = 2 * w; n < 2 * w + 2; n++)
				{
					nails[n] = StageFrame.Gimmick("Nail" + n, up).Add<SpriteRenderer>();
					nails[n + 4] = Obj("NailOnWall" + n, wall).Add<SpriteRenderer>();
				}
				GameObject pic = StageFrame.Gimmick(w == 0 ? "PicA" : "PicB", up);
				pic.collider2D.enabled = false;
				pics[w] = pic.Add<tk2dSprite>();
				pics[w + 2] = Obj(w == 0 ? "PicAOnWall" : "PicBOnWall", wall).Add<tk2dSprite>();
			}
			foreach (SpriteRenderer nail in nails)
			{
				nail.enabled = false;
			}
			foreach (tk2dSprite pic in pics)
			{
				pic.renderer.enabled = false;
			}
			foreach (string item in new[] { "item_box_s", "item_picture_a_s", "item_picture_b_s" })
			{
				f.ItemCloseUp(item);
			}

			Stage8.Dials(f, f.Rooms[0], "0");
			f.Gm.Set("Item", new[] { box, itemB, itemA }).Set("PictureA", pictureA).Set("PictureB", new[] { pictureB, pictureBInRoom })
				.Set("Nail", nails).Set("Pic", pics);
		}
	}
}
