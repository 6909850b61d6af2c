// The frame every stage scene shares (st1 … st20 and the prototype room 1st): the cameras, the
// game manager, four rooms, the close-ups and item close-ups, the input layer and the NGUI
// interface, with the tags, names and serialized fields the scripts look up.
//
// Places: room n lies at x = 100 n (room 0 on the screen); the close-ups (z -2) and item close-ups
// (z -3) lie on the screen in front of UpCollider (z -1); the fade and cut-in blockers lie in
// front of all; the UI lies off the screen at y 1000, its buttons pressed with `press`. Children
// of a room or a close-up are placed on a grid, each at its own place, unless placed by hand.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public class StageFrame
	{
		public GameObject GameManager, StageGroup, GimmicGroup, GimmicItemGroup, UIRoot, Info, Toolbar, ToolbarT, ToolbarB;
		public readonly GameObject[] Rooms = new GameObject[4];
		public GM_Base Gm;

		/// <summary>
		/// Builds the frame with the stage's game manager T; the cut-in only where the stage has a
		/// chapter title (stages 1 to 11).
		/// </summary>
		public static StageFrame Build<T>(bool cutin) where T : GM_Base
		{
			var f = new StageFrame();
			Obj("View Camera", null, 0f, 0f, -10f, "MainCamera").Add<Camera>();
			Obj("UI Camera", null, 0f, 1000f, -10f, "NGUICamera").Add<Camera>();
			f.GameManager = Obj("GameManager", null, 0f, 0f, 0f, "GameManager");
			f.Gm = f.GameManager.Add<T>();
			Obj("SavetoSaver").Add<SavetoSaver>();

			f.StageGroup = Obj("StageGroup", null, 0f, 0f, 0f, "StageGroup");
			f.StageGroup.Add<StageGroup>();
			for (int i = 0; i < 4; i++)
			{
				f.Rooms[i] = Obj("Room" + i, f.StageGroup, 100f * i, 0f, 0f, "BG" + i);
				f.Rooms[i].Add<ObjGroup>();
			}
			f.GimmicGroup = Obj("GimmicGroup", null, 0f, 0f, -2f, "GimmicGroup");
			f.GimmicGroup.Add<GimmicGroup>();
			f.GimmicItemGroup = Obj("GimmicItemGroup", null, 0f, 0f, -3f, "GimmicItemGroup");
			f.GimmicItemGroup.Add<GimmicItemGroup>();

			// The room gimmicks GM_Base asks for; the door, its open state and the exit share a place.
			GameObject door = Gimmick("DoorClose", f.Rooms[0]);
			Vector3 at = door.transform.localPosition;
			Gimmick("DoorOpen", f.Rooms[0]).transform.localPosition = at;
			GameObject clear = Gimmick("Clear", f.Rooms[0]);
			clear.transform.localPosition = at + new Vector3(0f, 0f, -0.5f);
			clear.collider2D.enabled = false;
			clear.Add<ClearBtn>();
			clear.transform.Calls(clear, "ClearBtnPush");
			GameObject bench = f.CloseUp("Bench");
			GameObject benchDown = f.CloseUp("BenchDown");
			GameObject shelf = f.CloseUp("Shelf");
			Gimmick("Bench", f.Rooms[0], bench).Add<ButtonTweenScale>();
			Gimmick("Window", f.Rooms[0]);
			Gimmick("Shelf", f.Rooms[0], shelf).Add<ButtonTweenScale>();
			Gimmick("Table", f.Rooms[1]).Add<ButtonTweenScale>();
			Gimmick("Picture0", f.Rooms[1]);
			Gimmick("Picture1", f.Rooms[2]);
			Gimmick("GardenTree", f.Rooms[3]);
			Gimmick("Picture2", f.Rooms[3]);
			GameObject cushion = Gimmick("BenchUp0", bench);
			Gimmick("BenchUp1", bench).transform.localPosition = cushion.transform.localPosition;
			Gimmick("BenchDown", bench, benchDown);
			Gimmick("Helicopter", shelf);
			Gimmick("Aquarium", shelf);
			Gimmick("Chick", shelf);
			f.ItemCloseUp("item_key_s");

			Obj("UpCollider", null, 0f, 0f, -1f, "UpCollider").Tappable(40f, 40f);
			Obj("FeadCollider", null, 0f, 0f, -5f, "FeadCollider").Tappable(40f, 40f);
			UISprite feadBG = Black("FeadBG", null, 1f);
			feadBG.tag = "FeadBG";
			InputEventTrigger input = Obj("Input", null, 0f, 0f, 0f, "Input").Add<InputEventTrigger>();
			input.taplayers = 1 << TapLayer;
			input.Set("tapprefab", Resources.Load("TouchBase"));

			f.BuildUI(cutin);
			return f;
		}

		/// <summary>
		/// Builds the UI in NGUI's depth order, the front last: the toolbars and the clear panel, then
		/// MenuCollider with the menu and the tutorial in front of it, then HintCollider with
		/// BtnHintClose alone in front of it, and the cut-in over all.
		/// </summary>
		private void BuildUI(bool cutin)
		{
			UIRoot = Obj("UI Root", null, 0f, 1000f);
			NGUIManager manager = UIRoot.Add<NGUIManager>();
			UIRoot.Add<NGUI_Text>();

			Toolbar = Obj("Toolbar", UIRoot);
			ToolbarT = Obj("Toolbar_T", Toolbar, 0f, 10f, 0f, "Toolbar_T");
			int slots = 8;
			var useItemBox = new UISprite[slots];
			var itemBox = new UISprite[slots];
			for (int i = 0; i < slots; i++)
			{
				useItemBox[i] = Button("ItemBox" + i, ToolbarT, "item_box", 2f * i).Calls(UIRoot, "UseItem", "ItemBox" + i);
				itemBox[i] = Sprite("ItemSprite" + i, useItemBox[i].gameObject);
				itemBox[i].enabled = false;
			}
			UISprite cursor = Sprite("Cursor", ToolbarT, "item_cursor");
			cursor.enabled = false;
			GameObject btnHint = Button("BtnHint", ToolbarT, "btn_hint", 20f).Calls(UIRoot, "HintDisp").gameObject;
			AdWebViewHint hint = Obj("AdWebViewHint", ToolbarT, 22f).Add<AdWebViewHint>();
			NGUI_Toolbar_T toolT = ToolbarT.Add<NGUI_Toolbar_T>().Set("hintview", hint);
			toolT.Cursor = cursor;
			toolT.UseItemBox = useItemBox;
			toolT.ItemBox = itemBox;
			toolT.BtnHint = btnHint;

			ToolbarB = Obj("Toolbar_B", Toolbar, 0f, -10f, 0f, "Toolbar_B");
			ToolbarB.Add<UIAnchor>();
			NGUI_Toolbar_B toolB = ToolbarB.Add<NGUI_Toolbar_B>();
			toolB.LeftBtn = Button("LeftBtn", ToolbarB, "btn_arrow_l", -5f).Calls(UIRoot, "StageArrow", "LeftBtn").gameObject;
			toolB.RightBtn = Button("RightBtn", ToolbarB, "btn_arrow_r", 5f).Calls(UIRoot, "StageArrow", "RightBtn").gameObject;
			toolB.UpCloseBtn = Button("UpCloseBtn", ToolbarB, "btn_close", 0f, 2f)
				.Calls(UIRoot, "GimmicUnDispNameDelete").Calls(UIRoot, "GimmicUnDisp").gameObject.Hidden();
			toolB.UpItemCloseBtn = Button("UpItemCloseBtn", ToolbarB, "btn_close", 0f, 4f).Calls(UIRoot, "GimmicItemUnDisp").gameObject.Hidden();
			toolB.TextCloseBtn = Button("TextCloseBtn", ToolbarB, "btn_close", 0f, 6f).Calls(UIRoot, "TextUnDisp").gameObject.Hidden();
			toolB.Text = Obj("Text", ToolbarB, 0f, 8f).Add<UILabel>();
			toolB.Text.gameObject.SetActive(false);

			GameObject rectangle = Obj("Rectangle", UIRoot, 0f, 60f);
			foreach (string b in new[] { "Next", "Retry", "Home" })
			{
				Button(b, rectangle).Calls(UIRoot, "Scene" + b);
			}
			rectangle.SetActive(false);
			GameObject fead = Obj("Fead", UIRoot, 0f, 80f);
			UISprite feadSprite = Black("FeadSprite", fead, 0f);
			fead.SetActive(false);
			GameObject moreApp = Obj("MoreApp", UIRoot).Hidden();

			GameObject stageNo = Obj("StageNo", UIRoot, 0f, 90f);
			stageNo.Add<NoChange>().Set("Nums", new[] { Sprite("Num0", stageNo), Sprite("Num1", stageNo) });

			Blocker(Obj("MenuCollider", UIRoot, 0f, 0f, 0f, "MenuCollider"));
			Info = Obj("Info", UIRoot, 0f, 20f);
			UISprite menuBtn = Button("MenuBtn", Info, "btn_menu_01").Calls(UIRoot, "MenuBtnPush");
			GameObject menu = Obj("Menu", Info).Hidden();
			GameObject buttons = Obj("Buttons", Info, 0f, -10f);
			string[,] links = { { "BtnReport", "BtnReportPush" }, { "BtnMoreApp", "MoreAppBtnPush" }, { "BtnReview", "ReviewPush" },
				{ "BtnAsobi", "BtnAsobiPush" }, { "BtnTuto", "BtnTutoPush" } };
			for (int i = 0; i < links.GetLength(0); i++)
			{
				Button(links[i, 0], buttons).Calls(UIRoot, links[i, 1]);
			}
			buttons.SetActive(false);
			NGUI_Info info = Info.Add<NGUI_Info>().Set("Menu", menu).Set("Buttons", buttons);
			info.MenuBtn = menuBtn;
			toolT.MenuBtn = menuBtn.gameObject;
			hint.Set("Info", Info);

			GameObject tuto = Obj("Tuto", UIRoot, 0f, 40f);
			var pages = new GameObject[3];
			for (int i = 0; i < pages.Length; i++)
			{
				pages[i] = Sprite("Page" + i, tuto, "tuto_" + i).gameObject;
				pages[i].SetActive(i == 0);
			}
			tuto.Add<NGUITutorial>().Set("Tuto", tuto).Set("BG", pages)
				.Set("RightBtn", Button("TutoRight", tuto).Calls(tuto, "ArrowBtnPush", "RightBtn").gameObject)
				.Set("LeftBtn", Button("TutoLeft", tuto).Calls(tuto, "ArrowBtnPush", "LeftBtn").gameObject);
			Button("TutoClose", tuto).Calls(tuto, "Close");
			tuto.SetActive(false);

			GameObject hintCollider = Blocker(Obj("HintCollider", UIRoot, 0f, 0f, 0f, "HintCollider"));
			GameObject btnHintClose = Button("BtnHintClose", ToolbarT, "btn_hint_close").Calls(UIRoot, "HintUnDisp").gameObject;
			btnHintClose.Add<BtnPos>().Set("Btn", btnHint);
			btnHintClose.SetActive(false);
			toolT.Set("BtnHintClose", btnHintClose).Set("HintCollider", hintCollider);
			manager.Set("info", info).Set("toolT", toolT).Set("toolB", toolB).Set("Tuto", tuto).Set("Rectangle", rectangle)
				.Set("Fead", fead).Set("FeadBG", feadSprite).Set("MoreApp", moreApp);

			if (cutin)
			{
				GameObject cut = Obj("Cutin", UIRoot, 0f, 100f);
				UISprite cover = Black("Collider", cut, 1f);
				Blocker(cover.gameObject);
				cut.Add<NGUI_Cutin>().Set("Cutin", cut).Set("Label", Obj("Label", cut).Add<UILabel>()).Set("Collider", cover);
				Obj("CutinCollider", null, 0f, 0f, -6f, "CutinCollider").Tappable(40f, 40f);
			}
		}

		/// <summary>
		/// A UI blocker: a collider over the whole UI that carries no calls, so it catches the presses
		/// on the buttons built before it.
		/// </summary>
		private static GameObject Blocker(GameObject go)
		{
			go.Add<Collider2D>().size = new Vector2(400f, 400f);
			return go;
		}

		/// <summary>A UI button: a sprite with a collider; its calls are added with Calls.</summary>
		public static UISprite Button(string name, GameObject parent, string sprite = "", float x = 0f, float y = 0f)
		{
			UISprite s = Sprite(name, parent, sprite, x, y);
			s.gameObject.Add<Collider2D>();
			return s;
		}

		/// <summary>A close-up view, hidden by GimmicGroup once the stage starts.</summary>
		public GameObject CloseUp(string name)
		{
			GameObject up = Obj(name, GimmicGroup);
			up.Add<ObjGroup>();
			return up;
		}

		/// <summary>An item's close-up, named by the item's sprite.</summary>
		public GameObject ItemCloseUp(string sprite)
		{
			GameObject up = Obj(sprite, GimmicItemGroup);
			up.Add<ObjGroup>();
			return up;
		}

		/// <summary>
		/// A tappable GimmicEventBase at the next free place of its parent (a room or a close-up);
		/// up is the close-up it opens.
		/// </summary>
		public static GameObject Gimmick(string name, GameObject parent, GameObject up = null)
		{
			GameObject go = Place(name, parent).Tappable();
			go.Add<GimmicEventBase>().Set("UpObj", up);
			return go;
		}

		/// <summary>
		/// n tk2d sprites named name0, name1 … at the parent's next free places, each showing the
		/// sprite: tappable gimmicks (dials) or plain (lamps).
		/// </summary>
		public static tk2dSprite[] Row(string name, GameObject parent, int n, string sprite, bool gimmick = false)
		{
			var row = new tk2dSprite[n];
			for (int i = 0; i < n; i++)
			{
				row[i] = (gimmick ? Gimmick(name + i, parent) : Place(name + i, parent)).Add<tk2dSprite>();
				row[i].SetSprite(sprite);
			}
			return row;
		}

		/// <summary>n tappable keys named name0, name1 … whose lit sprite shows only while pressed.</summary>
		public static SpriteRenderer[] Keys(string name, GameObject parent, int n)
		{
			var keys = new SpriteRenderer[n];
			for (int i = 0; i < n; i++)
			{
				keys[i] = Gimmick(name + i, parent).Add<SpriteRenderer>();
				keys[i].enabled = false;
			}
			return keys;
		}

		/// <summary>An object at the next free place of its parent: seven to a row, 5 apart.</summary>
		public static GameObject Place(string name, GameObject parent)
		{
			int i = parent.transform.childCount;
			return Obj(name, parent, -15f + 5f * (i % 7), 15f - 5f * (i / 7));
		}
	}
}
