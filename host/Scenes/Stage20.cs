// Stage 20: a bear's head in room 3 with four antlers, each turning through three shapes in their
// close-up; at 0, 1, 2, 0 the view turns to the pedestal of room 1, whose lock opens and shows a
// bottle. On the shelf (room 0) a rack of three whisky bottles, the middle one missing, with a
// button: the placed bottle and the dials at 1, 0, 5 open the door. A photo in room 2 is the hint.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage20
	{
		[Scene("st20")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St20>(false);
			StageFrame.Gimmick("Hint", f.Rooms[2]);

			// The antlers in their close-up and on the bear, at the code's starting shapes 2, 0, 2, 1.
			GameObject antlersUp = f.CloseUp("Antlers");
			var antlers = new tk2dSprite[8];
			int[] shapes = { 2, 0, 2, 1 };
			for (int i = 0; i < 4; i++)
			{
				antlers[i] = StageFrame.Gimmick("AntlersUp" + i, antlersUp).Add<tk2dSprite>();
				antlers[i + 4] = StageFrame.Gimmick("Antlers" + i, f.Rooms[3], antlersUp).Add<tk2dSprite>();
				antlers[i].SetSprite("A" + shapes[i]);
				antlers[i + 4].SetSprite("A" + shapes[i]);
			}
			var bear = new GameObject[4];
			for (int i = 0; i < bear.Length; i++)
			{
				bear[i] = antlers[i + 4].gameObject;
			}

			// The pedestal, locked and (hidden, at its place) open, in the room and in its close-up;
			// the open one leads to the bottle inside.
			GameObject pedestalUp = f.CloseUp("Base");
			GameObject inside = f.CloseUp("BaseUp");
			GameObject locked = StageFrame.Gimmick("Base0", f.Rooms[1], pedestalUp);
			GameObject open = StageFrame.Gimmick("Base1", f.Rooms[1], pedestalUp);
			open.transform.localPosition = locked.transform.localPosition;
			GameObject lockedUp = StageFrame.Place("BaseLock", pedestalUp);
			lockedUp.Add<SpriteRenderer>();
			GameObject openUp = StageFrame.Gimmick("BaseUp0", pedestalUp, inside);
			openUp.transform.localPosition = lockedUp.transform.localPosition;
			SpriteRenderer bottleInOpen = Obj("BottleSmall", openUp).Add<SpriteRenderer>();
			open.SetActive(false);
			openUp.SetActive(false);
			SpriteRenderer bottle = StageFrame.Gimmick("Item0", inside).Add<SpriteRenderer>();

			// The rack on the shelf: three bottles at B1, the middle one not there yet, and the
			// button, lit while pressed.
			GameObject rack = f.CloseUp("Bottle");
			StageFrame.Gimmick("Bottle", f.GimmicGroup.transform.FindChild("Shelf").gameObject, rack);
			var bottles = new tk2dSprite[3];
			for (int i = 0; i < bottles.Length; i++)
			{
				bottles[i] = StageFrame.Gimmick("Bottle" + i, rack).Add<tk2dSprite>();
				bottles[i].SetSprite("B1");
			}
			bottles[1].renderer.enabled = false;
			SpriteRenderer button = StageFrame.Gimmick("BottleBtn", rack).Add<SpriteRenderer>();
			button.enabled = false;

			f.ItemCloseUp("item_bottle_s");
			f.Gm.Set("Item", new[] { bottle, bottleInOpen }).Set("AntlersSprite", antlers).Set("BG3Obj", bear)
				.Set("BaseObj", new[] { locked, open, lockedUp, openUp }).Set("BottleSprite", bottles).Set("BottleBtn", button);
		}
	}
}
