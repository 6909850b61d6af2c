// Stage 8: three cellophane sheets in the statue, laid on the picture and taken back, and the
// letter dials that unlock the door.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage8
	{
		[Scene("st8")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St8>(true);
			GameObject statueUp = f.CloseUp("Statue");
			GameObject statue = StageFrame.Gimmick("Statue", f.Rooms[2], statueUp);
			SpriteRenderer sheets = StageFrame.Gimmick("Item0", statueUp).Add<SpriteRenderer>();
			StageFrame.Gimmick("Hint", f.Rooms[3]);

			// The picture opens a close-up with three places for a sheet; a sheet laid there shows
			// on the picture in the room too (Celo 3 to 5).
			GameObject picture = f.Rooms[1].transform.FindChild("Picture0").gameObject;
			GameObject pictureUp = f.CloseUp("Picture0");
			picture.GetComponent<GimmicEventBase>().Set("UpObj", pictureUp);
			var celo = new tk2dSprite[6];
			for (int i = 0; i < 3; i++)
			{
				celo[i] = StageFrame.Gimmick("Celo" + i, pictureUp).Add<tk2dSprite>();
				celo[i + 3] = Obj("CeloOnPicture" + i, picture).Add<tk2dSprite>();
				f.ItemCloseUp("item_celo0" + (i + 1) + "_s");
			}
			foreach (tk2dSprite c in celo)
			{
				c.renderer.enabled = false;
			}

			Dials(f, f.Rooms[0], "a");
			f.Gm.Set("Item", new[] { sheets }).Set("Statue", statue).Set("Picture0", picture).Set("Celo", celo);
		}

		/// <summary>
		/// The dial pad of stages 8 and 9: a room gimmick Tenkey opening its close-up, where the
		/// buttons TenkeyBtn 0 to 2 above the three dials step them up and 3 to 5 below step them
		/// down (each button's sprite lights while pressed), and two lamps.
		/// </summary>
		internal static void Dials(StageFrame f, GameObject room, string first)
		{
			GameObject up = f.CloseUp("Tenkey");
			GameObject tenkey = StageFrame.Gimmick("Tenkey", room, up);
			var buttons = new SpriteRenderer[6];
			var numbers = new tk2dSprite[3];
			for (int i = 0; i < 6; i++)
			{
				GameObject button = StageFrame.Gimmick("TenkeyBtn" + i, up);
				button.transform.localPosition = new Vector3(5f * (i % 3) - 5f, i < 3 ? 5f : -5f);
				buttons[i] = button.Add<SpriteRenderer>();
				buttons[i].enabled = false;
			}
			for (int i = 0; i < 3; i++)
			{
				numbers[i] = Obj("Number" + i, up, 5f * i - 5f).Add<tk2dSprite>();
				numbers[i].SetSprite(first);
			}
			var lamps = new tk2dSprite[2];
			for (int i = 0; i < 2; i++)
			{
				lamps[i] = Obj("TenkeyLamp" + i, up, 10f * i - 5f, 10f).Add<tk2dSprite>();
				lamps[i].SetSprite("tenkey_lamp_blanc");
			}
			f.Gm.Set("Tenkey", tenkey).Set("TenkeyBtn", buttons).Set("Number", numbers).Set("TenkeyLamp", lamps);
		}
	}
}
