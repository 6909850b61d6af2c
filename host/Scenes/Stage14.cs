// Stage 14: the light that cycles the pictures, three letter dials that melt the ice layer by
// layer, and the key under the ice.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage14
	{
		[Scene("st14")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St14>(false);

			// Room 1: the picture; its close-up holds the light and the pictures it cycles, the first shown.
			GameObject pic = f.CloseUp("Pic");
			StageFrame.Gimmick("Pic", f.Rooms[1], pic);
			StageFrame.Gimmick("Light", pic);
			GameObject picsAt = StageFrame.Place("Pics", pic);
			var pics = new SpriteRenderer[3];
			for (int i = 0; i < pics.Length; i++)
			{
				pics[i] = Obj("Pics" + i, picsAt).Add<SpriteRenderer>();
				pics[i].enabled = i == 0;
			}

			// Room 2: the ice block and its melted state at one place, and the dials on it.
			GameObject iceUp = f.CloseUp("IceBase");
			GameObject tenkeyUp = f.CloseUp("IceTenkey");
			GameObject ice0 = StageFrame.Gimmick("IceBase0", f.Rooms[2], iceUp);
			GameObject ice1 = StageFrame.Gimmick("IceBase1", f.Rooms[2], iceUp);
			ice1.transform.localPosition = ice0.transform.localPosition;
			ice1.SetActive(false);
			GameObject iceBaseTenkey = StageFrame.Gimmick("IceBaseTenkey", f.Rooms[2], tenkeyUp);

			// The ice close-up: the ice and the three melt layers over it, transparent, and the key
			// under them, transparent and untouchable until the ice is gone.
			GameObject base0 = StageFrame.Gimmick("Base0", iceUp);
			var layers = new SpriteRenderer[4];
			layers[0] = base0.Add<SpriteRenderer>();
			for (int i = 1; i < layers.Length; i++)
			{
				layers[i] = Obj("Base" + i, iceUp).Add<SpriteRenderer>();
				layers[i].transform.localPosition = base0.transform.localPosition;
				layers[i].color = new Color(1f, 1f, 1f, 0f);
			}
			GameObject key = StageFrame.Gimmick("Item0", iceUp);
			key.transform.localPosition = base0.transform.localPosition;
			SpriteRenderer item = key.Add<SpriteRenderer>();
			item.color = new Color(1f, 1f, 1f, 0f);
			key.collider2D.enabled = false;
			GameObject iceTenkey = StageFrame.Gimmick("IceTenkey", iceUp, tenkeyUp);

			// The dials: a forward button above and a back button below each letter; their pressed
			// sprites show only while pressed.
			var buttons = new SpriteRenderer[6];
			var letters = new tk2dSprite[3];
			for (int i = 0; i < 3; i++)
			{
				buttons[i] = Obj("TenkeyBtn" + i, tenkeyUp, -5f + 5f * i, 5f).Tappable().Add<SpriteRenderer>();
				buttons[i + 3] = Obj("TenkeyBtn" + (i + 3), tenkeyUp, -5f + 5f * i, -5f).Tappable().Add<SpriteRenderer>();
				letters[i] = Obj("Number" + i, tenkeyUp, -5f + 5f * i, 0f).Add<tk2dSprite>();
				letters[i].SetSprite("a");
			}
			foreach (SpriteRenderer b in buttons)
			{
				b.gameObject.Add<GimmicEventBase>();
				b.enabled = false;
			}

			f.Gm.Set("Item", new[] { item }).Set("Pics", pics)
				.Set("IceBase", new[] { ice0.Add<SpriteRenderer>(), ice1.Add<SpriteRenderer>() }).Set("Base", layers)
				.Set("Tenkey", new[] { iceTenkey, iceBaseTenkey }).Set("TenkeyBtn", buttons).Set("Number", letters);
		}
	}
}
