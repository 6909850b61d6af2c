// Stage 15: the handle on the stand turned to its sixth step opens the curtain on the trick
// picture, whose button records three tilt readings.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage15
	{
		[Scene("st15")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St15>(false);

			// Room 1: the stand, its pole, the pole's top with the handle at its first step.
			GameObject baseUp = f.CloseUp("Base");
			GameObject poleUp = f.CloseUp("Pole");
			GameObject poleTop = f.CloseUp("PoleUp");
			GameObject stand = StageFrame.Gimmick("Base", f.Rooms[1], baseUp);
			GameObject pole = StageFrame.Gimmick("Pole", baseUp, poleUp);
			StageFrame.Gimmick("PoleUp", poleUp, poleTop);
			GameObject handle = StageFrame.Gimmick("PoleBtn", poleTop);
			handle.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);

			// Room 3, two rooms left of the stand: the closed curtain, and behind it the open curtain and
			// the trick picture, both hidden.
			GameObject curtain0 = StageFrame.Gimmick("Curtain0", f.Rooms[3]);
			GameObject curtain1 = StageFrame.Place("Curtain1", f.Rooms[3]);
			curtain1.transform.localPosition = curtain0.transform.localPosition;
			GameObject trickUp = f.CloseUp("TrickPicture");
			GameObject trick = StageFrame.Gimmick("TrickPicture", f.Rooms[3], trickUp);
			trick.transform.localPosition = curtain0.transform.localPosition;
			var curtains = new[] { curtain0.Add<SpriteRenderer>(), curtain1.Add<SpriteRenderer>() };
			curtain1.SetActive(false);
			trick.SetActive(false);

			// The trick picture's button, lit only while pressed, and its two rows of three lamps.
			GameObject button = StageFrame.Gimmick("TenkeyBtn", trickUp);
			SpriteRenderer pressed = button.Add<SpriteRenderer>();
			pressed.enabled = false;
			var lamps = new tk2dSprite[6];
			for (int i = 0; i < lamps.Length; i++)
			{
				lamps[i] = Obj("TenkeyLamp" + i, trickUp, -5f + 5f * (i % 3), -5f - 5f * (i / 3)).Add<tk2dSprite>();
				lamps[i].SetSprite("tenkey_lamp_blanc");
			}

			f.Gm.Set("Base", stand).Set("Pole", pole).Set("Curtain", curtains)
				.Set("Picture2", f.Rooms[3].transform.FindChild("Picture2").gameObject).Set("PoleBtn", handle)
				.Set("TrickPicture", trick).Set("TenkeyBtn", pressed).Set("TenkeyLamp", lamps);
		}
	}
}
