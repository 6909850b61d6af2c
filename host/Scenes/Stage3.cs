// Stage 3: a frame on the wall of rooms 1 to 3, each turned a quarter at a tap in its close-up, and
// by the door a keypad of four keys with two lamps; the code 0, 0, 2, 0 opens the door.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage3
	{
		[Scene("st3")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St3>(true);

			// Picture[0..2] are the frames in the close-ups, Picture[3..5] the same frames on the walls,
			// turned as the code's starting counters (3, 2, 1) say: 90, 180 and 270 degrees.
			var picture = new SpriteRenderer[6];
			for (int i = 0; i < 3; i++)
			{
				GameObject up = f.CloseUp("Picture" + i);
				GameObject wall = f.Rooms[i + 1].transform.FindChild("Picture" + i).gameObject;
				wall.GetComponent<GimmicEventBase>().Set("UpObj", up);
				picture[i] = StageFrame.Gimmick("PictureUp" + i, up).Add<SpriteRenderer>();
				picture[i + 3] = wall.Add<SpriteRenderer>();
				picture[i].transform.localRotation = picture[i + 3].transform.localRotation = Quaternion.Euler(0f, 0f, 90f * (i + 1));
			}

			GameObject tenkeyUp = f.CloseUp("Tenkey");
			GameObject tenkey = StageFrame.Gimmick("Tenkey", f.Rooms[0], tenkeyUp);
			SpriteRenderer[] keys = StageFrame.Keys("TenkeyBtn", tenkeyUp, 4);
			tk2dSprite[] lamps = StageFrame.Row("Lamp", tenkeyUp, 2, "tenkey_lamp_blanc");
			f.Gm.Set("Tenkey", tenkey).Set("TenkeyBtn", keys).Set("Picture", picture).Set("Lamp", lamps);
		}
	}
}
