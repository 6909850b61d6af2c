// Stage 19, the last: a sliding picture in the frame of room 2 (two rows of four pieces, shuffled
// at the start; the red piece 5 is taken out and leaves the gap), a heart base in room 1 where the
// red piece goes, after which the heart shows its digits to three shakes of the device; the solved
// picture turns its frame aside and shows the key, and the open door saves the stage and fades
// to Result.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage19
	{
		[Scene("st19")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St19>(false);

			// The frame's close-up: the frame that turns, the key behind it (hidden, untouchable
			// until the frame has turned), the eight pieces and, at each piece's cell, its button
			// (untouchable until the red piece is out). Cell i is row i / 4, column i % 4.
			GameObject frameUp = f.CloseUp("Picture1");
			GameObject frame = f.Rooms[2].transform.FindChild("Picture1").gameObject;
			frame.GetComponent<GimmicEventBase>().Set("UpObj", frameUp);
			GameObject frameInUp = StageFrame.Place("Frame", frameUp);
			frameInUp.Add<SpriteRenderer>();
			SpriteRenderer key = StageFrame.Gimmick("Item2", frameUp).Add<SpriteRenderer>();
			SpriteRenderer keyInRoom = StageFrame.Place("KeyRoom", f.Rooms[2]).Add<SpriteRenderer>();
			key.enabled = keyInRoom.enabled = false;
			key.collider2D.enabled = false;
			var pieces = new SpriteRenderer[8];
			var roomPieces = new SpriteRenderer[8];
			var buttons = new GameObject[8];
			for (int i = 0; i < pieces.Length; i++)
			{
				float x = -7.5f + 5f * (i % 4), y = -5f * (i / 4);
				GameObject piece = i == 5 ? StageFrame.Gimmick("Puzzle5", frameUp) : Obj("Puzzle" + i, frameUp);
				piece.transform.localPosition = new Vector3(x, y);
				pieces[i] = piece.Add<SpriteRenderer>();
				buttons[i] = StageFrame.Gimmick("P" + i, frameUp);
				buttons[i].transform.localPosition = new Vector3(x, y);
				buttons[i].collider2D.enabled = false;
				// The same picture as the room shows it, below the frame's place.
				roomPieces[i] = Obj("GPuzzle" + i, f.Rooms[2], x, y - 5f).Add<SpriteRenderer>();
			}

			// The heart base: its hollow, the red piece set in it (hidden) and the heart turning
			// pink; the heart on the base in the room (hidden until the piece is in) with its three
			// digits, and its close-up with the same digits.
			GameObject heartUp = f.CloseUp("HeartBase");
			StageFrame.Gimmick("HeartBase", f.Rooms[1], heartUp);
			GameObject hollow = StageFrame.Gimmick("Base0", heartUp);
			GameObject set = StageFrame.Gimmick("Base1", heartUp);
			set.transform.localPosition = hollow.transform.localPosition;
			set.SetActive(false);
			SpriteRenderer pink = StageFrame.Place("HeartPink", heartUp).Add<SpriteRenderer>();
			pink.enabled = false;
			GameObject hintUp = f.CloseUp("Hint");
			GameObject heart = StageFrame.Gimmick("Hint", f.Rooms[1], hintUp);
			var digits = new tk2dSprite[6];
			for (int i = 0; i < 3; i++)
			{
				digits[i] = StageFrame.Place("Hint" + i, hintUp).Add<tk2dSprite>();
				digits[i + 3] = Obj("Hint" + (i + 3), heart, i - 1f, 0f).Add<tk2dSprite>();
			}
			heart.SetActive(false);

			f.ItemCloseUp("item_puzzle_s");
			f.Gm.Set("Item", new[] { pieces[5].gameObject, roomPieces[5].gameObject, key.gameObject, keyInRoom.gameObject })
				.Set("Base", new[] { hollow, set }).Set("HintObj", heart).Set("HintPink", pink).Set("Hint", digits)
				.Set("Picture", new[] { frameInUp, frame }).Set("Key", new[] { key, keyInRoom }).Set("P", buttons)
				.Set("Puzzle", pieces).Set("GPuzzle", roomPieces);
		}
	}
}
