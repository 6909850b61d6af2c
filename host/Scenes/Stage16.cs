// Stage 16: the paper on the table's lace, the butterfly dragged onto its mark on the picture,
// the paper laid on the picture, and five tilts of the picture.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage16
	{
		[Scene("st16")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St16>(false);

			// Room 1: the table's close-up, the paper on the lace and, under it, the mark it hid.
			GameObject tableUp = f.CloseUp("Table");
			f.Rooms[1].transform.FindChild("Table").GetComponent<GimmicEventBase>().Set("UpObj", tableUp);
			GameObject paper = StageFrame.Gimmick("Item0", tableUp);
			GameObject noteAt = StageFrame.Gimmick("Note", tableUp);
			noteAt.transform.localPosition = paper.transform.localPosition;
			SpriteRenderer note = noteAt.Add<SpriteRenderer>();
			note.enabled = false;
			noteAt.collider2D.enabled = false;
			f.ItemCloseUp("item_memo_s");

			// Room 3: the frame's flower, its mark, and the flower in its two states.
			GameObject baseFlowerUp = f.CloseUp("BaseFlowr");
			GameObject flowerMarkUp = f.CloseUp("FlowerMark");
			StageFrame.Gimmick("BaseFlower", f.Rooms[3], baseFlowerUp);
			StageFrame.Gimmick("FlowerMark", baseFlowerUp, flowerMarkUp);
			GameObject flower0 = StageFrame.Gimmick("Flower0", flowerMarkUp);
			GameObject flower1 = StageFrame.Gimmick("Flower1", flowerMarkUp);
			flower1.transform.localPosition = flower0.transform.localPosition;
			flower1.SetActive(false);

			// Room 2: the picture, with the room's copies of the paper (hidden) and the butterfly.
			GameObject picture = f.Rooms[2].transform.FindChild("Picture1").gameObject;
			GameObject pictureUp = f.CloseUp("Picture1");
			picture.GetComponent<GimmicEventBase>().Set("UpObj", pictureUp);
			SpriteRenderer roomMemo = Obj("Memo1", picture).Add<SpriteRenderer>();
			roomMemo.enabled = false;
			GameObject mini = Obj("MiniButterfly", picture, -1.5f, -0.8f, -1f);
			mini.Add<SpriteRenderer>();

			// The picture's close-up: the picture that tilts, the spot for the paper under the
			// butterfly's mark (shown once the butterfly sits there), the butterfly, and two rows of
			// five lamps.
			GameObject tilting = Obj("PictureUp", pictureUp);
			GameObject memoAt = Obj("Memo", tilting, 1.5f, 1f).Tappable();
			memoAt.Add<GimmicEventBase>();
			SpriteRenderer memo = memoAt.Add<SpriteRenderer>();
			memo.enabled = false;
			memoAt.SetActive(false);
			GameObject mark = Obj("ButterflyPos", pictureUp, 1.5f, 1f);
			mark.Add<Collider2D>();
			GameObject butterfly = Obj("Butterfly", pictureUp, -1.5f, -0.8f, -1f);
			butterfly.Add<Collider2D>();
			butterfly.Add<SpriteRenderer>();
			st16_Butterfly1Move move = butterfly.Add<st16_Butterfly1Move>();
			st16_Butterfly col = butterfly.Add<st16_Butterfly>().Set("Butterfly", move);
			move.Set("GM", f.Gm).Set("ButterflyCol", col).Set("ButterflyPos", mark).Set("MiniButterfly", mini);
			var lamps = new tk2dSprite[10];
			for (int i = 0; i < lamps.Length; i++)
			{
				lamps[i] = Obj("Lamp" + i, pictureUp, -10f + 5f * (i % 5), -8f - 3f * (i / 5)).Add<tk2dSprite>();
				lamps[i].SetSprite("tenkey_lamp_blanc");
			}

			f.Gm.Set("Item", new[] { paper.Add<SpriteRenderer>() }).Set("Note", note).Set("Flower", new[] { flower0, flower1 })
				.Set("Memo", new[] { memo, roomMemo }).Set("Lamp", lamps).Set("PictureUp", tilting).Set("Butterfly", butterfly);
		}
	}
}
