/*
 * Plays the menu scenes through the host's typed commands: Title, StageSelect, Result and the card
 * popup on the title. Each test boots a fresh host, sets PlayerPrefs to force one case (an ad rate
 * of 0 or 100, cleared stages, held cards), moves time on with wait commands, and then checks the
 * log lines, the objects shown, fade alphas and the loaded scene. Ads and sounds are counted from
 * Engine.Log, and each test ends with no errors logged.
 */
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class MenuTests
	{
		[Fact]
		public void TitleShowsTheActAdAfterItsFadeAndLeavesOnceForTheTappedScene()
		{
			using (var host = Boot())
			{
				string act = "Act ad shown: com.example.gallery";
				// Booting may already have logged this line, so only the lines added after this
				// count are compared.
				int acts = Count(act);
				// A rate of 100 forces the act ad, and the rate of 0 set further down rules it
				// out.
				PlayerPrefs.SetInt("actadRate", 100);
				host.Do("load Title", "wait 0.1");
				Assert.Equal(acts, Count(act));
				Assert.True(Shown("FeadOutBG"));
				Assert.NotNull(Get<DestroyMyself>("Effect"));
				// At 0.3 s the Effect object has lost its DestroyMyself component but is still
				// shown, and the title effect has started.
				host.Do("wait 0.2");
				Assert.Null(Get<DestroyMyself>("Effect"));
				Assert.True(Shown("Effect"));
				Assert.NotNull(Get<TitleEfect>("TitleEfect"));
				// At 0.4 s the act ad has been logged exactly once and the fade has gone.
				host.Do("wait 0.1");
				Assert.Equal(acts + 1, Count(act));
				Assert.False(Shown("FeadOutBG"));
				PlayerPrefs.SetInt("actadRate", 0);
				host.Do("load Title", "wait 0.5");
				Assert.Equal(acts + 1, Count(act));

				// Half a second after the press, the fade is shown at an alpha between 0.4 and
				// 0.6.
				host.Do("press BtnStart", "wait 0.5");
				UISprite bg = Get<UISprite>("FeadOutBG");
				Assert.True(Shown("FeadOutBG"));
				Assert.InRange(bg.color.a, 0.4f, 0.6f);
				// These presses come while the fade runs. The alpha keeps rising and the scene
				// stays Title, and at 1.0 s st1 is loaded rather than StageSelect, so only the
				// first press chooses the scene.
				host.Do("press BtnStageSelect", "press BtnStart", "wait 0.2");
				Assert.InRange(bg.color.a, 0.7f, 0.85f);
				Assert.Equal("Title", Application.loadedLevelName);
				host.Do("wait 0.3");
				Assert.Equal("st1", Application.loadedLevelName);

				host.Do("load Title", "wait 0.5", "press BtnStageSelect", "wait 1.1");
				Assert.Equal("StageSelect", Application.loadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void StageSelectFadesInShowsTheSecondModesAdAndLoadsTheStageOnce()
		{
			using (var host = Boot())
			{
				string goodad = "Ad interstitial shown: goodad";
				// At rate 0 the goodad interstitial must not appear even after the whole fade.
				PlayerPrefs.SetInt("interstitialselectrate", 0);
				host.Do("load StageSelect", "wait 1.1");
				Assert.False(Logged(goodad));
				PlayerPrefs.SetInt("interstitialselectrate", 100);
				host.Do("load StageSelect", "wait 0.5");
				// At 0.5 s the toolbar is offset, the fade is still half done, and the ad has not
				// been shown yet.
				Assert.Contains("Toolbar_B offset 0,120", Host.GameHost.Look());
				Assert.True(Shown("Fead"));
				Assert.InRange(Get<UISprite>("FeadOutBG").color.a, 0.4f, 0.6f);
				Assert.False(Logged(goodad));
				// At 1.1 s the fade has ended and goodad has been shown once, with the lower
				// banner up.
				host.Do("wait 0.6");
				Assert.False(Shown("Fead"));
				Assert.Equal(1, Count(goodad));
				Assert.True(Banner("下段バナー"));
				// After resume, one nend interstitial must be logged.
				host.Do("resume");
				Assert.Equal(1, Count("Ad interstitial shown: nend"));

				// Of the three presses during the fade, only the first plays the button sound.
				int sounds = Count("Audio plays: ボタン");
				host.Do("press st1", "wait 0.5", "press st1", "press BtnTitle");
				Assert.Equal(sounds + 1, Count("Audio plays: ボタン"));
				host.Do("wait 0.6");
				Assert.Equal("st1", Application.loadedLevelName);
				// A second later the scene is still st1 and its level time is over 0.9 s, which
				// shows that st1 was not loaded a second time.
				host.Do("wait 1");
				Assert.Equal("st1", Application.loadedLevelName);
				Assert.True(Time.timeSinceLevelLoad > 0.9f);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void StageButtonsOpenUpToTheStageAfterTheLastClearedAndShowClearBoards()
		{
			using (var host = Boot())
			{
				host.Do("load StageSelect");
				Assert.False(Part(1, "Rock").enabled);
				Assert.True(Part(2, "Rock").enabled);
				Assert.False(Part(1, "Clear").enabled);
				// With no stage cleared, stage 2 is locked: its rock is shown and pressing it is
				// refused with this message.
				Assert.Equal("st2 can't be pressed now", host.Run("press st2"));
				host.OpenStage1();
				ClearStage1(host);
				host.Do("press Home", "wait 0.6", "press BtnStageSelect", "wait 1.1", "press st2", "wait 1.1");
				Assert.Equal("st2", Application.loadedLevelName);

				// Worked case: ClearStageNo 3 opens stages 1 to 4 (the stage after the last one
				// cleared) and puts rocks on 5 to 20. Only stages 1 and 3 have a "clear" key, so
				// only they show the clear board.
				PlayerPrefs.SetInt("ClearStageNo", 3);
				PlayerPrefs.SetString("ClearStage_1", "clear");
				PlayerPrefs.SetString("ClearStage_3", "clear");
				host.Do("load StageSelect");
				for (int n = 1; n <= 20; n++)
				{
					Assert.Equal(n <= 4, Obj("st" + n).collider2D.enabled);
					Assert.Equal(n > 4, Part(n, "Rock").enabled);
					Assert.Equal(n == 1 || n == 3, Part(n, "Clear").enabled);
				}
				Assert.Empty(Engine.Errors);
			}
		}

		/// <summary>
		/// The named child sprite (Rock or Clear) under stage button st followed by the number.
		/// </summary>
		private static UISprite Part(int stage, string part)
		{
			return Obj("st" + stage).transform.FindChild(part).GetComponent<UISprite>();
		}

		[Fact]
		public void ResultFadesInOffersTheReviewSharesAndLeaves()
		{
			using (var host = Boot())
			{
				host.Do("load Result", "wait 0.5");
				// At 0.5 s the review popup is still hidden behind the half-done fade, and it
				// appears once the fade ends.
				Assert.False(Shown("ReviewPopUp"));
				Assert.InRange(Get<UISprite>("FeadOutBG").color.a, 0.4f, 0.6f);
				host.Do("wait 0.6");
				Assert.True(Shown("ReviewPopUp"));
				Assert.False(Shown("FeadOutBG"));
				Assert.True(Banner("上段バナー"));
				int sounds = Count("Audio plays: ボタン");
				// Each of the four buttons plays the button sound once. Closing the review stores
				// "Fin" in ReviewFin, and the review and LINE buttons log their URLs.
				host.Do("press BtnReview", "press BtnLine", "press BtnTweet", "press BtnReviewClose");
				Assert.Equal(sounds + 4, Count("Audio plays: ボタン"));
				Assert.False(Shown("ReviewPopUp"));
				Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
				Assert.True(Logged("OpenURL https://store.example/app?from=review"));
				Assert.True(Logged("OpenURL http://line.me/R/msg/text/?%E3%80%8E%E8%84%B1%E5%87%BA%E3%82%B2%E3%83%BC%E3%83%A0Gallery"
					+ "%E3%80%8F%E2%86%92https%3A%2F%2Fstore.example%2Fapp%3Ffrom%3Dline"));
				host.Do("resume");
				Assert.Equal(1, Count("Ad interstitial shown: nend"));

				// At 0.3 s the fade is shown and the scene is still Result, and at 0.6 s
				// StageSelect has loaded.
				host.Do("press BtnStageSelect", "wait 0.3");
				Assert.True(Shown("FeadOutBG"));
				Assert.Equal("Result", Application.loadedLevelName);
				host.Do("wait 0.3");
				Assert.Equal("StageSelect", Application.loadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void CardScreenOpensHeldCardsAddsTheNextAndOpensTouchedPictures()
		{
			using (var host = Boot())
			{
				// One card is held, with Card1 set, before the title loads.
				PlayerPrefs.SetInt("CardGetCnt", 1);
				PlayerPrefs.SetInt("Card1", 1);
				host.Do("load Title", "wait 0.1");
				Assert.False(Shown("MoviePopUp"));
				// Card 1 shows its sprite and can be touched, while card 2 cannot.
				tk2dSprite[] cards = Get<MoviePopUp>("MoviePopUp").CardSprite;
				Assert.Equal("movie_card_1", cards[0].GetCurrentSpriteDef().name);
				Assert.True(cards[0].collider.enabled);
				Assert.False(cards[1].collider.enabled);

				// Tapping picture_2 before card 2 is held opens nothing.
				host.Do("press MovieBtn", "tap picture_2");
				Assert.True(Shown("MoviePopUp"));
				Assert.False(Shown("PictureUp"));
				// The CardGetAction message adds the next card. The count goes to 2, Card2 is
				// stored as 2, card 2 gets its sprite and collider, and its picture opens with the
				// popup.
				host.Do("send MoviePopUp CardGetAction");
				Assert.Equal(2, PlayerPrefs.GetInt("CardGetCnt"));
				Assert.Equal(2, PlayerPrefs.GetInt("Card2"));
				Assert.Equal("movie_card_2", cards[1].GetCurrentSpriteDef().name);
				Assert.True(cards[1].collider.enabled);
				Assert.True(Shown("Picture2"));
				Assert.False(Shown("Picture1"));
				Assert.True(Shown("PicturePopUp"));

				host.Do("press PictureUpClose", "press PicturePopUpClose");
				Assert.False(Shown("PictureUp"));
				Assert.False(Shown("PicturePopUp"));
				// A picture that is open turns its own collider off.
				host.Do("tap picture_1");
				Assert.True(Shown("Picture1"));
				Assert.False(Obj("Picture1").collider.enabled);
				Assert.True(Shown("PicturePopUp"));
				// With Picture1 pressed, MovieAllCollider is on and a tap on picture_2 opens
				// nothing, and closing the movie screen turns that collider off again.
				host.Do("press PicturePopUpClose", "press Picture1", "tap picture_2");
				Assert.True(Obj("MovieAllCollider").collider.enabled);
				Assert.False(Shown("Picture2"));
				host.Do("press PictureUpClose", "press MovieClose");
				Assert.False(Obj("MovieAllCollider").collider.enabled);
				Assert.False(Shown("MoviePopUp"));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
