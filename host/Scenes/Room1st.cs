// The prototype room 1st: a plain GM_Base frame with GameManager's cell in room 0 (the chair,
// table, bin, sink, toilet, tank, pipe, window, bunk beds with the pillow, the hole and the
// poster) and their close-ups with the parts its handlers move.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Room1st
	{
		[Scene("1st")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_Base>(false);
			GameObject room = f.Rooms[0];
			GameManager gm = f.GameManager.Add<GameManager>();

			// The frame's Table comes from room 1 into the cell; it and the frame's Window open views.
			GameObject table = f.Rooms[1].transform.FindChild("Table").gameObject;
			int at = room.transform.childCount;
			table.transform.parent = room.transform;
			table.transform.localPosition = new Vector3(-15f + 5f * (at % 7), 15f - 5f * (at / 7));
			table.GetComponent<GimmicEventBase>().Set("UpObj", Table(f));
			room.transform.FindChild("Window").GetComponent<GimmicEventBase>().Set("UpObj", f.CloseUp("Window"));

			GameObject chair = f.CloseUp("Chair");
			StageFrame.Gimmick("Chair2", chair, f.CloseUp("Chair2"));
			StageFrame.Gimmick("Chair", room, chair);
			StageFrame.Gimmick("Trush", room, f.CloseUp("Trush"));

			GameObject sink = f.CloseUp("Sink");
			GameObject tap = StageFrame.Gimmick("Tap", sink);
			GameObject[] caps = { StageFrame.Gimmick("Cap0", sink), StageFrame.Gimmick("Cap1", sink) };
			GameObject water = StageFrame.Place("SinkWater", sink);
			water.Add<SpriteRenderer>();
			SpriteRenderer full = StageFrame.Place("SinkCapSprite", sink).Add<SpriteRenderer>();
			full.color = new Color(1f, 1f, 1f, 0f);
			StageFrame.Gimmick("Sink", room, sink);

			GameObject toilet = f.CloseUp("Toilet");
			GameObject code = StageFrame.Gimmick("Code", toilet);
			GameObject cover0 = StageFrame.Gimmick("Cover0", toilet);
			GameObject cover1 = StageFrame.Gimmick("Cover1", toilet);
			cover1.transform.localPosition = cover0.transform.localPosition;
			var bowl = new[] { StageFrame.Place("ToiletWater0", toilet).Add<SpriteRenderer>(), StageFrame.Place("ToiletWater1", toilet).Add<SpriteRenderer>() };
			bowl[1].color = new Color(1f, 1f, 1f, 0f);
			StageFrame.Gimmick("Toilet", room, toilet);

			// The cover lifts to y 1.58 of the view, clear of anything else there.
			GameObject tank = f.CloseUp("Tank");
			GameObject tankCover = StageFrame.Gimmick("TankCover", tank);
			tankCover.transform.localPosition = Vector3.zero;
			StageFrame.Gimmick("Tank", room, tank);
			StageFrame.Gimmick("Pipe", room, f.CloseUp("Pipe"));

			GameObject bedB = f.CloseUp("Bed_B");
			GameObject sheet0 = StageFrame.Gimmick("Sheet0", bedB);
			GameObject sheet1 = StageFrame.Gimmick("Sheet1", bedB);
			sheet1.transform.localPosition = sheet0.transform.localPosition;
			StageFrame.Gimmick("Bed_B", room, bedB);
			GameObject bedT = StageFrame.Gimmick("Bed_T", room, f.CloseUp("Bed_T"));
			// The pillow lies on the top bunk beside its place and lifts 3.7 up from there.
			GameObject pillow = Obj("Pillow", bedT, 1.5f).Tappable();
			pillow.Add<GimmicEventBase>();

			GameObject holeUp = f.CloseUp("Hole");
			GameObject holeCover = StageFrame.Gimmick("HoleCover", holeUp);
			GameObject hole = Obj("HoleInside", holeUp, holeCover.transform.localPosition.x, holeCover.transform.localPosition.y);
			hole.Add<SpriteRenderer>();
			StageFrame.Gimmick("Hole", room, holeUp);
			StageFrame.Gimmick("Poster", room, f.CloseUp("Poster"));

			gm.Set("gimmic_group", f.GimmicGroup.GetComponent<GimmicGroup>()).Set("stage_group", f.StageGroup.GetComponent<StageGroup>())
				.Set("sink_tap", tap).Set("sink_cap", caps).Set("sink_water", water).Set("sink_cap_sprite", full)
				.Set("toilet_code", code).Set("toilet_cover", new[] { cover0, cover1 }).Set("toilet_water", bowl)
				.Set("tank_cover", tankCover)
				.Set("bed_sheets", new[] { sheet0.Add<SpriteRenderer>(), sheet1.Add<SpriteRenderer>() }).Set("bed_pillow", pillow)
				.Set("hole", hole).Set("hole_cover", holeCover);
		}

		/// <summary>The table's view, its top, left, centre and right each opening a closer view.</summary>
		private static GameObject Table(StageFrame f)
		{
			GameObject table = f.CloseUp("Table");
			foreach (string part in new[] { "TableTop", "TableLeft", "TableCenter", "TableRight" })
			{
				StageFrame.Gimmick(part, table, f.CloseUp(part));
			}
			return table;
		}
	}
}
