// Stage 12: the anchor from the aquarium fits the picture in room 2, which falls and bares the
// bar of lamps; the lamps set to red 1, purple 2, green 3 start the aquarium's fan, which blows
// the yacht within reach, and the yacht's key opens the door.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage12
	{
		[Scene("st12")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St12>(false);
			GameObject shelf = f.Rooms[0].transform.FindChild("Shelf").gameObject;
			GameObject aquarium = f.GimmicGroup.transform.FindChild("Shelf").FindChild("Aquarium").gameObject;

			// The aquarium's close-up: its view with the anchor and without, the anchor, the fan
			// (started by the lamps only) with its three frames and the cover that fades between
			// them; the yacht with the key lies in the last frame.
			GameObject aquariumUp = f.CloseUp("Aquarium");
			aquarium.GetComponent<GimmicEventBase>().Set("UpObj", aquariumUp);
			var aquariumViews = new[] { Shows(StageFrame.Place("AquariumView0", aquariumUp), true), Shows(StageFrame.Place("AquariumView1", aquariumUp), false) };
			GameObject anchorUp = f.CloseUp("Anchor");
			SpriteRenderer anchor0 = Shows(StageFrame.Gimmick("Anchor", aquariumUp, anchorUp), true);
			GameObject fan = StageFrame.Gimmick("Aquariums", aquariumUp);
			fan.collider2D.enabled = false;
			var frames = new GameObject[3];
			for (int i = 0; i < frames.Length; i++)
			{
				frames[i] = StageFrame.Place("AquariumsAnime" + i, aquariumUp);
				Shows(frames[i], true);
				frames[i].SetActive(i == 0);
			}
			GameObject yacht = StageFrame.Gimmick("Item1", frames[2]);
			yacht.transform.localPosition = Vector3.zero;
			GameObject aquariumKey = Obj("AquariumKey", frames[2], 0f, -1f);
			Shows(aquariumKey, true);
			SpriteRenderer cover = Shows(StageFrame.Place("AquariumFead", aquariumUp), true);
			cover.color = new Color(0f, 0f, 0f, 0f);

			// The anchor's close-up: the anchor item.
			GameObject item0 = StageFrame.Gimmick("Item0", anchorUp);
			SpriteRenderer anchor1 = Shows(item0, true);

			// Room 2: the picture that falls (its clip's end relayed by st12_Fall), its close-up with
			// the anchor's place, and the bar behind it, untouchable until the fall ends.
			GameObject picture1 = f.Rooms[2].transform.FindChild("Picture1").gameObject;
			GameObject pictureUp = f.CloseUp("Picture1");
			picture1.GetComponent<GimmicEventBase>().Set("UpObj", pictureUp);
			Animation fall = picture1.Add<Animation>();
			fall.clip = new AnimationClip { length = 1f, eventName = "AnimationEnd" };
			picture1.Add<st12_Fall>();
			SpriteRenderer anchor3 = Shows(Obj("Anchor3", picture1, 0f, 0f, -0.1f), false);
			StageFrame.Gimmick("PictureUp1", pictureUp);
			SpriteRenderer anchor2 = Shows(StageFrame.Place("Anchor2", pictureUp), false);

			GameObject barUp = f.CloseUp("Bar");
			GameObject bar = StageFrame.Gimmick("Bar", f.Rooms[2], barUp);
			bar.collider2D.enabled = false;
			var barLamps = new GameObject[3];
			var lamps = new SpriteRenderer[3][];
			string[] colours = { "Red", "Purple", "Green" };
			for (int n = 0; n < barLamps.Length; n++)
			{
				// Each counter lights its colour in two rows of four lamps.
				barLamps[n] = StageFrame.Gimmick("Lamp" + n, barUp);
				lamps[n] = new SpriteRenderer[8];
				for (int i = 0; i < lamps[n].Length; i++)
				{
					lamps[n][i] = Shows(Obj(colours[n] + i, barLamps[n], -1.5f + i % 4, i < 4 ? 1.5f : -1.5f), true);
				}
			}

			f.ItemCloseUp("item_anchor_s");
			StageFrame.Gimmick("Item2", f.ItemCloseUp("item_yacht_s"));

			f.Gm.Set("Item", new[] { item0, yacht }).Set("Anchor", new[] { anchor0, anchor1, anchor2, anchor3 })
				.Set("aquariumUp", aquariumViews).Set("Aquariums", fan).Set("AquariumsAnime", frames).Set("Fead", new[] { cover })
				.Set("Picture1", fall).Set("Bar", bar).Set("BarLamp", barLamps)
				.Set("RedLamp", lamps[0]).Set("PurpleLamp", lamps[1]).Set("GreenLamp", lamps[2])
				.Set("AquariumKey", aquariumKey).Set("Shelf", shelf).Set("Aquarium", aquarium);
		}

		private static SpriteRenderer Shows(GameObject go, bool shown)
		{
			SpriteRenderer sprite = go.Add<SpriteRenderer>();
			sprite.enabled = shown;
			return sprite;
		}
	}
}
