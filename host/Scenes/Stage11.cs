// Stage 11: the wheel in the partitions' close-up unlocks them, the tilt slides them off the
// picture (in room 1), and the word typed into the keypad's input field opens the door.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class Stage11
	{
		[Scene("st11")]
		public static void Build()
		{
			StageFrame f = StageFrame.Build<GM_St11>(true);

			// Room 1: the picture, and beside it the two partitions that hide the rest of it; they
			// start at the right end of their slide (local x 1.4 and -1.8).
			GameObject hint = StageFrame.Gimmick("Hint", f.Rooms[1]);
			GameObject partitions = StageFrame.Place("Partitions", f.Rooms[1]);
			GameObject wheelUp = f.CloseUp("Wheel");
			GameObject partaion0 = StageFrame.Gimmick("Partaion", partitions, wheelUp);
			partaion0.transform.localPosition = new Vector3(1.4f, 0f);
			var partaion = new[] { partaion0.Add<SpriteRenderer>(), Obj("Partaion1", partitions, -1.8f).Add<SpriteRenderer>() };

			// The partitions' lock: the wheel, and the wheel turned (shown once tapped).
			SpriteRenderer wheelTurned = StageFrame.Place("Wheel1", wheelUp).Add<SpriteRenderer>();
			wheelTurned.enabled = false;
			var wheel = new[] { StageFrame.Gimmick("Wheel0", wheelUp).Add<SpriteRenderer>(), wheelTurned };

			// Room 0: the keypad; its close-up holds the enter button (lit while pressed), two lamps
			// and the place the input field is shown at.
			GameObject tenkeyUp = f.CloseUp("Tenkey");
			GameObject tenkey = StageFrame.Gimmick("Tenkey", f.Rooms[0], tenkeyUp);
			SpriteRenderer tenkeyBtn = StageFrame.Gimmick("TenkeyBtn", tenkeyUp).Add<SpriteRenderer>();
			tenkeyBtn.enabled = false;
			tk2dSprite[] lamps = StageFrame.Row("TenkeyLamp", tenkeyUp, 2, "tenkey_lamp_blanc");
			GameObject inputPlace = StageFrame.Place("InputPlace", tenkeyUp);

			// The input field (UI): its label shows what is typed, and the GameManager receives it as
			// OnAnswerInput. The close-up's close button, and the message's that closes the close-up with
			// it, hide the field as well.
			GameObject inputText = Obj("InputText", f.UIRoot);
			UIInput input = inputText.Add<UIInput>();
			inputText.Add<Collider2D>();
			UILabel answer = Obj("Answer", inputText).Add<UILabel>();
			input.label = answer;
			input.target = f.GameManager;
			input.functionName = "OnAnswerInput";
			f.ToolbarB.transform.FindChild("UpCloseBtn").Calls(f.GameManager, "GimmicUnDisp");
			f.ToolbarB.transform.FindChild("TextCloseBtn").Calls(f.GameManager, "GimmicUnDisp");

			f.Gm.Set("Partaion", partaion).Set("Wheel", wheel).Set("Hint", hint)
				.Set("ui_camera", GameObject.Find("UI Camera").GetComponent<Camera>())
				.Set("view_camera", GameObject.Find("View Camera").GetComponent<Camera>())
				.Set("DisplayObj", inputPlace.transform).Set("InputText", inputText).Set("UIInputText", input)
				.Set("Answer", answer).Set("Tenkey", tenkey).Set("TenkeyBtn", tenkeyBtn).Set("TenkeyLamp", lamps);
		}
	}
}
