// The boot scene (LoadXml) and Title.
using UnityEngine;
using static Host.Scenes.Kit;

namespace Host.Scenes
{
	public static class BootScenes
	{
		[Scene("Load")]
		public static void Load()
		{
			GameObject prefab = Engine.Prefab("AdManager");
			prefab.Add<AdManager>();
			Obj("LoadXml").Add<LoadXml>().Set("admanager_prefab", prefab);
			GameObject fade = Obj("FadeManager");
			UISprite bg = Black("FeadBG", fade, 0f);
			bg.gameObject.SetActive(false);
			fade.Add<FadeManager>().Set("FeadBG", bg);
		}

		[Scene("Title")]
		public static void Title()
		{
			GameObject title = Obj("Title");
			UISprite bg = Black("FeadOutBG", title, 1f);
			ActPackage act = title.Add<ActPackage>();
			title.Add<Title>().Set("FeadOutBG", bg).Set("actpackage", act);
			StageFrame.Button("BtnStart", title, "btn_start", 0f, -5f).Calls(title, "GoStage");
			StageFrame.Button("BtnStageSelect", title, "btn_stageselect", 0f, -10f).Calls(title, "GoStageSelect");

			TitleEfect efect = Obj("TitleEfect").Add<TitleEfect>();
			efect.ManSprite = new tk2dSprite[3];
			for (int i = 0; i < efect.ManSprite.Length; i++)
			{
				efect.ManSprite[i] = Obj("Man" + i, efect.gameObject, -6f + 6f * i, -10f).Add<tk2dSprite>();
				efect.ManSprite[i].SetSprite("title_man_" + i);
			}
			efect.EffectFlg = new bool[3];
			Obj("Effect", efect.gameObject, 0f, 10f).Add<DestroyMyself>().TE = efect;

			// The card screen (z -1) hides itself once its cards are set; MovieBtn opens it. The cards
			// are touched through PictureCamera; MovieAllCollider (z -2) blocks them while a picture
			// popup is up; the enlarged pictures (z -3) share one place, each a button that brings
			// the popup back. The screen, the enlarged view and the popup each have a close button.
			MoviePopUp movie = Obj("MoviePopUp", null, 0f, 0f, -1f).Add<MoviePopUp>();
			movie.MoviePopUpObj = movie.gameObject;
			movie.CardSprite = new tk2dSprite[3];
			movie.PictureObj = new GameObject[3];
			movie.PictureUpObj = Obj("PictureUp", movie.gameObject, 0f, 0f, -2f);
			for (int i = 0; i < 3; i++)
			{
				movie.CardSprite[i] = Obj("picture_" + (i + 1), movie.gameObject, -6f + 6f * i).Add<tk2dSprite>();
				movie.CardSprite[i].SetSprite("movie_card_0");
				movie.CardSprite[i].gameObject.Add<Collider>().enabled = false;
				movie.PictureObj[i] = Obj("Picture" + (i + 1), movie.PictureUpObj, 0f, 8f).Hidden();
				movie.PictureObj[i].Add<Collider>();
				movie.PictureObj[i].transform.Calls(movie.gameObject, "PicturePopUpOn");
			}
			StageFrame.Button("PictureUpClose", movie.PictureUpObj, "btn_close", 6f, 8f).Calls(movie.gameObject, "PictureUpOff");
			movie.PictureUpObj.SetActive(false);
			movie.MovieAllCollider = Obj("MovieAllCollider", movie.gameObject, 0f, 0f, -1f);
			movie.MovieAllCollider.Add<Collider>().size = new Vector3(40f, 40f, 1f);
			movie.MovieAllCollider.collider.enabled = false;
			movie.PicturePopUpObj = Obj("PicturePopUp", movie.gameObject, 0f, -8f, -3f).Hidden();
			StageFrame.Button("PicturePopUpClose", movie.PicturePopUpObj, "btn_close", 6f).Calls(movie.gameObject, "PicturePopUpOff");
			StageFrame.Button("MovieClose", movie.gameObject, "btn_close", 12f, 8f).Calls(movie.gameObject, "MoviePopUpOff");
			movie.MovieBtn = Obj("MovieBtn", title, 0f, -15f).Add<tk2dSprite>();
			movie.MovieBtn.SetSprite("btn_movie");
			movie.MovieBtn.gameObject.Add<Collider2D>();
			movie.MovieBtn.Calls(movie.gameObject, "MoviePopUpOn");
			movie.PictureCamera = Obj("PictureCamera", null, 0f, 0f, -10f).Add<Camera>();
			movie.PicturePopUpCamera = Obj("PicturePopUpCamera", null, 0f, 0f, -10f).Add<Camera>();
		}
	}
}
