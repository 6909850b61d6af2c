// Stage 17: the umbrella and the clasp from the hanger joined, the umbrella set on the sign for
// the book, the safe's dials turning the blackboard, and the key inside the ball it drops.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage17
	{
		[Scene("st17")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St17>(false);
			var items = new SpriteRenderer[5];

			// Room 0: the hanger in the shelf's close-up, the clasp on it shown there and in the room.
			GameObject shelf = f.GimmicGroup.transform.FindChild("Shelf").gameObject;
			GameObject hockUp = f.CloseUp("Hock");
			GameObject hock = StageFrame.Gimmick("Hock", shelf, hockUp);
			GameObject clasp = StageFrame.Gimmick("Item1", hockUp);
			items[1] = clasp.Add<SpriteRenderer>();
			GameObject[] hanging = { Obj("Hock0", hock), Obj("Hock1", f.Rooms[0].transform.FindChild("Shelf").gameObject) };
			foreach (GameObject h in hanging)
			{
				h.Add<SpriteRenderer>();
			}

			// Room 1: the sign, bare and with the umbrella on it (hidden), and the book that shows then.
			GameObject screen0 = StageFrame.Gimmick("Screen0", f.Rooms[1]);
			GameObject screen1 = StageFrame.Gimmick("Screen1", f.Rooms[1]);
			screen1.transform.localPosition = screen0.transform.localPosition;
			screen1.SetActive(false);
			GameObject book = StageFrame.Gimmick("Item2", f.Rooms[1]);
			items[2] = book.Add<SpriteRenderer>();
			book.SetActive(false);

			// Room 2: the blackboard with the ball in it, and without (hidden). Its close-up: the
			// blackboard, the safe, and the three frames of its turn, the last with the dropped ball.
			GameObject boardUp = f.CloseUp("Blackboard");
			GameObject tenkeyUp = f.CloseUp("Tenkey");
			GameObject ball0 = StageFrame.Gimmick("BaseBall0", f.Rooms[2], boardUp);
			GameObject ball1 = StageFrame.Place("BaseBall1", f.Rooms[2]);
			ball1.transform.localPosition = ball0.transform.localPosition;
			ball1.Add<SpriteRenderer>();
			ball1.SetActive(false);
			GameObject board = StageFrame.Gimmick("BaseAnimation", boardUp);
			StageFrame.Gimmick("Tenkey", boardUp, tenkeyUp);
			var frames = new SpriteRenderer[3];
			for (int i = 0; i < frames.Length; i++)
			{
				frames[i] = Obj("BaseAnimationObj" + i, boardUp).Add<SpriteRenderer>();
				frames[i].transform.localPosition = board.transform.localPosition;
				frames[i].gameObject.SetActive(i == 0);
			}
			GameObject ball = Obj("Item3", frames[2].gameObject, 0f, -2.5f).Tappable();
			ball.Add<GimmicEventBase>();
			items[3] = ball.Add<SpriteRenderer>();

			// The safe: three dials at 0.
			var dials = new tk2dSprite[3];
			for (int i = 0; i < dials.Length; i++)
			{
				dials[i] = StageFrame.Gimmick("TenkeyBtn" + i, tenkeyUp).Add<tk2dSprite>();
				dials[i].SetSprite("0");
			}

			// Room 3: the umbrella.
			items[0] = StageFrame.Gimmick("Item0", f.Rooms[3]).Add<SpriteRenderer>();

			// The item close-ups: the umbrella and the clasp, each joined by tapping it with the other
			// selected; the joined umbrella open and closed; the ball with the key inside (hidden).
			StageFrame.Gimmick("Umbrella", f.ItemCloseUp("item_umbrella01_s"));
			StageFrame.Gimmick("UmbrellaHock", f.ItemCloseUp("item_umbrella_hock_s"));
			GameObject joined = f.ItemCloseUp("item_umbrella02_1_s");
			GameObject open = StageFrame.Gimmick("Umbrella0", joined);
			GameObject closed = StageFrame.Gimmick("Umbrella1", joined);
			closed.transform.localPosition = open.transform.localPosition;
			closed.SetActive(false);
			GameObject ballUp = f.ItemCloseUp("item_ball_01_s");
			GameObject itemBall = StageFrame.Gimmick("Ball0", ballUp);
			GameObject key = StageFrame.Gimmick("Item4", ballUp);
			key.transform.localPosition = itemBall.transform.localPosition;
			items[4] = key.Add<SpriteRenderer>();
			key.SetActive(false);

			f.Gm.Set("Item", items).Set("Hock", hanging).Set("BaseBall", new[] { ball0, ball1 })
				.Set("ScreenObj", new[] { screen0, screen1 }).Set("UmbrellaObj", new[] { open, closed }).Set("TenkeyBtn", dials)
				.Set("BaseAnime", ball0).Set("BaseAnimationObj", frames).Set("ItemBall", itemBall);
		}
	}
}
