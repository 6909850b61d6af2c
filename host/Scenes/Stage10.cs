// Stage 10: the magnifier and a note on the table, the card behind the shelf's chick that the
// magnifier reads, the clock on the bench set by turning its needle, the egg the chick then
// leaves, its four buttons and the key inside.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage10
	{
		[Scene("st10")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St10>(true);
			GameObject bench = f.Rooms[0].transform.FindChild("Bench").gameObject;
			GameObject shelf = f.Rooms[0].transform.FindChild("Shelf").gameObject;
			GameObject chick = f.GimmicGroup.transform.FindChild("Shelf").FindChild("Chick").gameObject;

			// The table: the magnifier, seen in the room and taken in the close-up, and the note.
			GameObject table = f.Rooms[1].transform.FindChild("Table").gameObject;
			GameObject tableUp = f.CloseUp("Table");
			table.GetComponent<GimmicEventBase>().Set("UpObj", tableUp);
			GameObject magnifier = Obj("Mushimegane", table);
			SpriteRenderer magnifierItem = StageFrame.Gimmick("Item0", tableUp).Add<SpriteRenderer>();
			StageFrame.Gimmick("Note", tableUp);

			// The chick's close-up: the chick, the egg it leaves (hidden, not touchable until the
			// clock is set) and the card, whose close-up shows the second card only through the
			// magnifier (Card2 is opened by the game, not by a touch).
			GameObject chickUp = f.CloseUp("Chick");
			chick.GetComponent<GimmicEventBase>().Set("UpObj", chickUp);
			GameObject chicken = StageFrame.Place("Chicken0", chickUp);
			chicken.Add<SpriteRenderer>();
			GameObject egg = StageFrame.Gimmick("Item1", chickUp);
			SpriteRenderer eggItem = egg.Add<SpriteRenderer>();
			egg.collider2D.enabled = false;
			egg.SetActive(false);
			GameObject cardUp = f.CloseUp("Card");
			StageFrame.Gimmick("Card", chickUp, cardUp);
			StageFrame.Gimmick("CardUp", cardUp);
			GameObject card2 = StageFrame.Gimmick("Card2", cardUp, f.CloseUp("Card2"));
			card2.collider2D.enabled = false;

			// The clock on the bench: its face turns the needle (Needle's tip marks where a finger
			// takes it, the needle pointing up at the start).
			GameObject clockUp = f.CloseUp("Clock");
			GameObject clock = StageFrame.Gimmick("Clock", f.GimmicGroup.transform.FindChild("Bench").gameObject, clockUp);
			GameObject face = Obj("ClockFace", clockUp).Tappable(4f, 4f);
			GameObject needle = Obj("Needle", face);
			Obj("NeedleTip", needle, 0f, 1.5f);
			face.Add<st10_Rote>().Set("Needle", new[] { needle });

			// The egg's close-up: the closed egg, which opens to show the four buttons (lit while
			// pressed), and the key that lies there once they are pressed in order.
			f.ItemCloseUp("item_mushimegane_s");
			GameObject eggUp = f.ItemCloseUp("item_egg01_s");
			GameObject closed = StageFrame.Gimmick("Egg0", eggUp);
			GameObject open = Obj("Egg1", eggUp, 0f, -5f);
			SpriteRenderer[] buttons = StageFrame.Keys("EggBtn", open, 4);
			open.SetActive(false);
			GameObject key = StageFrame.Gimmick("Item2", eggUp);
			SpriteRenderer keyItem = key.Add<SpriteRenderer>();
			key.SetActive(false);

			f.Gm.Set("Item", new[] { magnifierItem, eggItem, keyItem }).Set("Mushimegane", magnifier).Set("Card2", card2)
				.Set("Egg", new[] { closed, open }).Set("EggBtn", buttons).Set("Chicken0", chicken)
				.Set("Shelf", shelf).Set("Chick", chick).Set("Bench", bench).Set("Clock", clock);
		}
	}
}
