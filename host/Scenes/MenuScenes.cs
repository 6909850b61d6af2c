// The stage select and the result screen. Their UI lies off the screen at y 1000, its buttons
// pressed with `press`.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class MenuScenes
	{
		/// <summary>
		/// Twenty stage buttons st1 … st20, five to a row, each with its Rock and Clear sprites: only
		/// stage 1 is open until MyStageSelect reads what was cleared.
		/// </summary>
		[Scene("StageSelect")]
		public static void StageSelect()
		{
			GameObject root = Obj("UI Root", null, 0f, 1000f);
			GameObject stages = Obj("Stages", root, -8f, 8f);
			GameObject select = Obj("StageSelect", root);
			for (int n = 1; n <= 20; n++)
			{
				UISprite st = StageFrame.Button("st" + n, stages, "stage_" + n, 4f * ((n - 1) % 5), -4f * ((n - 1) / 5))
					.Calls(select, "SelectSecene", "st" + n);
				st.collider2D.enabled = n == 1;
				Sprite("Rock", st.gameObject, "stage_rock").enabled = n != 1;
				Sprite("Clear", st.gameObject, "stage_clear").enabled = false;
				st.gameObject.Add<MyStageSelect>();
			}
			GameObject toolbar = Obj("Toolbar_B", root, 0f, -20f);
			UIAnchor anchor = toolbar.Add<UIAnchor>();
			StageFrame.Button("BtnTitle", toolbar, "btn_title").Calls(select, "SelectSecene", "Title");
			GameObject fead = Obj("Fead", root, 0f, 40f);
			UISprite bg = Black("FeadOutBG", fead, 1f);
			select.Add<StageSelect>().Set("Fead", fead).Set("FeadOutBG", bg).Set("Toolbar_B", anchor);
		}

		[Scene("Result")]
		public static void Result()
		{
			GameObject result = Obj("Result", null, 0f, 1000f);
			GameObject buttons = Obj("Buttons", result);
			StageFrame.Button("BtnLine", buttons, "btn_line").Calls(result, "BtnLinePush");
			StageFrame.Button("BtnTweet", buttons, "btn_tweet", 3f).Calls(result, "BtnTweetPush");
			StageFrame.Button("BtnStageSelect", buttons, "btn_stageselect", 6f).Calls(result, "SceneChange", "StageSelect");
			StageFrame.Button("BtnTitle", buttons, "btn_title", 9f).Calls(result, "SceneChange", "Title");
			GameObject review = Obj("ReviewPopUp", result, 0f, 10f);
			StageFrame.Button("BtnReview", review, "btn_review").Calls(result, "ReviewPush");
			StageFrame.Button("BtnReviewClose", review, "btn_close", 3f).Calls(result, "ReviewPopUpUnDisp");
			review.SetActive(false);
			UISprite bg = Black("FeadOutBG", result, 1f);
			result.Add<Result>().Set("FeadOutBG", bg).Set("ReviewPopUp", review);
		}
	}
}
