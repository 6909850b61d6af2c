/*
 * Drives the game through the Play helpers, one scripted run per fact, to check the frame shared
 * by every stage. It covers close-ups with their close and back buttons, the item toolbar, message
 * text, the menu, the room arrows, the hint page, the clear panel, ads on resume and the chapter
 * cut-in. Each fact boots a host and feeds it commands with Do or Run, then reads scene objects,
 * the engine log, saved PlayerPrefs and the host's server requests. Run returns the refusal text
 * when an input can't be taken, so a fact can assert that string instead of a state change. Every
 * fact ends by checking that the engine logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
	public class StageFrameTests
	{
		[Fact]
		public void TapOpensTheCloseUpAndIsIgnoredBeforeTheStartFadeEnds()
		{
			using (var host = Boot())
			{
				// Before OpeningGoEnd is pressed and the start fade has run, the tap is dropped:
				// no close-up part shows and the touch sound isn't logged.
				host.Do("load st1", "tap Bench");
				Assert.False(Shown("BenchUp0"));
				Assert.False(Logged("Audio plays: タッチ"));

				// The same tap, once the opening is passed and 3 seconds have run, opens the bench
				// close-up with its collider, its close button and the close-up banner in place of
				// the lower one.
				host.Do("press OpeningGoEnd", "wait 3", "tap Bench");
				Assert.True(Open("Bench"));
				Assert.True(Shown("UpCollider"));
				Assert.True(Shown("UpCloseBtn"));
				Assert.True(Banner("アップ画面バナー"));
				Assert.False(Banner("下段バナー"));
				// The tap's effect, placeholder art, is gone once its frame ends.
				Assert.True(Logged("Audio plays: タッチ"));
				Assert.DoesNotContain("TouchBase", Host.GameHost.Look());
				// The bench is reached under Room0 with FindChild. Its scale is off 1 just after
				// the tap and back at 1 within 0.2 seconds, so the press bounce is short.
				Transform bench = Obj("Room0").transform.FindChild("Bench");
				Assert.NotEqual(1f, bench.localScale.x);
				host.Do("wait 0.2");
				Assert.Equal(1f, bench.localScale.x);

				// The room behind the close-up is blocked.
				host.Do("tap Window");
				// With the close-up open, the tap on Window must reach nothing, so no message text
				// appears.
				Assert.False(Shown("Text"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ClosingACloseUpGoesBackToItsParentThenToTheRoom()
		{
			using (var host = Stage1())
			{
				host.Do("tap Bench", "tap BenchDown");
				Assert.True(Open("BenchDown"));
				Assert.Equal(Line(4), Text());
				host.Do(Close);
				Assert.True(Open("Bench"));
				Assert.False(Open("BenchDown"));
				Assert.True(Banner("アップ画面バナー"));

				// Back then leaves Bench for the room: UpCollider goes, LeftBtn returns and the
				// banners swap back.
				host.Do(Back);
				Assert.False(Open("Bench"));
				Assert.False(Shown("UpCollider"));
				Assert.True(Shown("LeftBtn"));
				Assert.True(Banner("下段バナー"));
				Assert.False(Banner("アップ画面バナー"));
				Assert.Empty(Engine.Errors);
			}
		}
	

		[Fact]
		public void ItemsFillSlotsAreSelectedOpenedAndDeletedAndAFullInventoryDropsThem()
		{
			using (var host = Stage1())
			{
				host.Do("tap Bench", "tap BenchUp0", "tap Item0");
				NGUI_Toolbar_T toolT = Get<NGUI_Toolbar_T>("Toolbar_T");
				Assert.Equal("item_key_s", toolT.ItemBox[0].spriteName);
				Assert.True(toolT.ItemBox[0].enabled);
				Assert.True(Open("item_key_s"));
				Assert.False(Open("Bench"));
				Assert.Equal(Line(6), Text());

				// Closing the item's close-up brings back the Bench close-up under it.
				host.Do(Close);
				Assert.False(Open("item_key_s"));
				Assert.True(Open("Bench"));

				// The close button forgets the close-up, so no later item close-up brings it back.
				host.Do(Back);

				// Stage 1 holds one item: the others are handed over as a stage's gimmick does.
				NGUIManager manager = Get<NGUIManager>("UI Root");
				// The pen goes into the next free slot, 1, and closing its close-up doesn't reopen
				// Bench, because Back dropped it.
				manager.ItemGet("item_pen_s");
				host.Do(ItemClose);
				Assert.Equal("item_pen_s", toolT.ItemBox[1].spriteName);
				Assert.False(Open("Bench"));
				// Selecting slot 1 sets its push flag and moves the cursor onto UseItemBox[1].
				host.Do(Use(1));
				Assert.True(toolT.ItemPushFlg[1]);
				Assert.True(toolT.Cursor.enabled);
				Assert.Equal(toolT.UseItemBox[1].transform.localPosition, toolT.Cursor.transform.localPosition);
				// Selecting slot 0 moves the flag and the cursor there. A second press on the
				// selected slot opens the key's close-up, and a third clears the selection and
				// hides the cursor.
				host.Do(Use(0), "wait 0.6");
				Assert.False(toolT.ItemPushFlg[1]);
				Assert.True(toolT.ItemPushFlg[0]);
				Assert.Equal(toolT.UseItemBox[0].transform.localPosition, toolT.Cursor.transform.localPosition);
				host.Do(Use(0));
				Assert.True(Open("item_key_s"));
				host.Do(Use(0));
				Assert.False(toolT.ItemPushFlg[0]);
				Assert.False(toolT.Cursor.enabled);

				// After a second pen is got and the pen is deleted, slots 1 and 2 both show
				// disabled while slot 0 keeps the key.
				manager.ItemGet("item_pen_s");
				manager.ItemDelete("item_pen_s");
				Assert.False(toolT.ItemBox[1].enabled);
				Assert.False(toolT.ItemBox[2].enabled);
				Assert.True(toolT.ItemBox[0].enabled);

				// Distinct names fill slots 1 to the last, so the box is full. item_extra then
				// lands in no slot and raises no error, and every slot stays enabled.
				for (int i = 1; i < toolT.ItemBox.Length; i++)
				{
					manager.ItemGet("item_" + i);
				}
				manager.ItemGet("item_extra");
				Assert.DoesNotContain(toolT.ItemBox, b => b.spriteName == "item_extra");
				Assert.All(toolT.ItemBox, b => Assert.True(b.enabled));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void MessagesShowTheirLineAndClosingTakesTheCloseUpsUnderThem()
		{
			using (var host = Stage1())
			{
				host.Do("tap Shelf", "tap Aquarium");
				Assert.Equal(Line(5), Text());
				Assert.True(Shown("TextCloseBtn"));
				Assert.False(Shown("LeftBtn"));
				Assert.True(AudioController.IsPlaying("水槽"));

				// Closing the message also closes the Shelf close-up under it and goes straight
				// back to the room.
				host.Do(Close);
				Assert.Null(Text());
				Assert.False(Shown("TextCloseBtn"));
				Assert.False(Open("Shelf"));
				Assert.True(Shown("LeftBtn"));
				Assert.False(Shown("UpCollider"));

				host.Do("tap Window");
				Assert.Contains(Text(), new[] { Line(2), Line(3) });
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void MenuSlidesItsButtonsOffersItsLinksAndShowsTheTutorial()
		{
			using (var host = Boot())
			{
				// With the rate at 0, opening the menu shows no interstitial. The rate is raised
				// to 100 before the stage reopens at the end, so that the same press shows one.
				PlayerPrefs.SetInt("interstitialmenurate", 0);
				host.OpenStage1();
				UISprite menuBtn = Get<UISprite>("MenuBtn");
				// While the menu slides in, MenuBtn refuses a second press. After 0.5 seconds its
				// collider is back and Buttons sits at zero. RightBtn stays blocked while the menu
				// is open.
				host.Do("press MenuBtn");
				Assert.Equal("btn_menu_02", menuBtn.spriteName);
				Assert.True(Shown("Menu"));
				Assert.Equal("MenuBtn can't be pressed now", host.Run("press MenuBtn"));
				host.Do("wait 0.5");
				Assert.True(menuBtn.collider2D.enabled);
				Assert.Equal(Vector3.zero, Obj("Buttons").transform.localPosition);
				Assert.False(Logged("Ad interstitial shown: goodad"));
				Assert.Equal("RightBtn can't be pressed now", host.Run(Right));

				// Each link button is checked by the call it logs. The report mail ends in the
				// version and has no plus sign in it, and the review button saves ReviewFin as Fin
				// as well as opening the store page.
				host.Do("press BtnReport", "press BtnMoreApp", "press BtnAsobi", "press BtnReview");
				Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL mailto:bugreport@mail.example?subject=%E8%84%B1") && l.EndsWith("ver100") && !l.Contains("+"));
				Assert.True(Logged("Ad more apps shown"));
				Assert.True(Logged("OpenURL http://apps.example/more"));
				Assert.Equal("Fin", PlayerPrefs.GetString("ReviewFin"));
				Assert.True(Logged("OpenURL https://store.example/app?from=review"));

				// Tutorial pages wrap: left from the first page shows Page2, and two right presses
				// from there reach Page1 and hide Page0.
				host.Do("press BtnTuto", "press TutoLeft");
				Assert.True(Shown("Page2"));
				host.Do("press TutoRight", "press TutoRight");
				Assert.True(Shown("Page1"));
				Assert.False(Shown("Page0"));
				host.Do("press TutoClose");
				Assert.False(Shown("Tuto"));

				// A second MenuBtn press slides the menu out, restores btn_menu_01 and frees
				// RightBtn again.
				host.Do("press MenuBtn", "wait 0.5");
				Assert.Equal("btn_menu_01", menuBtn.spriteName);
				Assert.False(Shown("Menu"));
				Assert.False(Shown("Buttons"));
				host.Do(Right);

				PlayerPrefs.SetInt("interstitialmenurate", 100);
				host.OpenStage1();
				host.Do("press MenuBtn", "wait 0.5");
				Assert.True(Logged("Ad interstitial shown: goodad"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void RoomArrowsTurnTheRoomsBothWays()
		{
			using (var host = Stage1())
			{
				NGUI_Toolbar_B toolB = Get<NGUI_Toolbar_B>("Toolbar_B");
				// Table lies in Room1, off screen until one turn right, so Run reports the refusal
				// instead.
				Assert.Equal("Table is off the screen", host.Run("tap Table"));
				// StageState holds the index of the room shown, and that room moves to the origin.
				host.Do(Right);
				Assert.Equal(1, toolB.StageState);
				Assert.Equal(Vector3.zero, Obj("Room1").transform.position);
				// Three more turns from room 1 wrap past 3 to 0. One turn left from 0 wraps to 3
				// and moves Room0 away.
				host.Do("tap Table", Right, Right, Right);
				Assert.Equal(0, toolB.StageState);
				Assert.Equal(Vector3.zero, Obj("Room0").transform.position);
				host.Do(Left);
				Assert.Equal(3, toolB.StageState);
				Assert.Equal(Vector3.zero, Obj("Room3").transform.position);
				Assert.NotEqual(Vector3.zero, Obj("Room0").transform.position);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void HintShowsTheStagePageAndSwapsButtonsAndBanners()
		{
			using (var host = Stage1())
			{
				// Opening the stage already sent the hint page request with the stage number and
				// review state in its query.
				Assert.Contains("hint_android.php?os=1&10148&stage=1&review=ReviewOK", host.Server.Requests);
				WebViewObject web = Get<WebViewObject>("webViewObjectHint");
				// BtnHint swaps for BtnHintClose at the same spot, and HintCollider blocks the
				// room arrows. The web view shows, the lower banner hides, and a hint_update
				// request carries the saved hash.
				host.Do("press BtnHint");
				Assert.False(Shown("BtnHint"));
				Assert.True(Shown("BtnHintClose"));
				Assert.Equal(Obj("BtnHint").transform.position, Obj("BtnHintClose").transform.position);
				Assert.True(Shown("HintCollider"));
				Assert.Equal("RightBtn can't be pressed now", host.Run(Right));
				Assert.True(web.visibility);
				Assert.False(Banner("下段バナー"));
				Assert.Contains(host.Server.Requests, r => r == "hint_update.php hash=" + PlayerPrefs.GetString("hash") + "&os=1");

				// Closing the hint reverses each of those, and the arrows turn the rooms again.
				host.Do("press BtnHintClose");
				Assert.True(Shown("BtnHint"));
				Assert.False(Shown("HintCollider"));
				Assert.False(web.visibility);
				Assert.True(Banner("下段バナー"));
				host.Do(Right, Left);

				// Opened from a close-up, the hint hides the close-up banner, and closing it
				// brings back that banner rather than the lower one.
				host.Do("tap Bench", "press BtnHint");
				Assert.False(Banner("アップ画面バナー"));
				Assert.True(Banner("下段バナー") == false);
				host.Do("press BtnHintClose");
				Assert.True(Banner("アップ画面バナー"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ClearPanelButtonsFadeAndLoadTheirScenes()
		{
			using (var host = Stage1())
			{
				// Next refuses until the stage is cleared.
				Assert.Equal("Next can't be pressed now", host.Run("press Next"));
				ClearStage1(host);
				// After 0.2 seconds, Retry has Fead showing and the old load still running, more
				// than 3 seconds old. A further 0.4 seconds has st1 reloaded with its clock
				// restarted.
				host.Do("press Retry", "wait 0.2");
				Assert.True(Shown("Fead"));
				Assert.Equal("st1", Application.loadedLevelName);
				Assert.True(Time.timeSinceLevelLoad > 3f);
				host.Do("wait 0.4");
				Assert.Equal("st1", Application.loadedLevelName);
				Assert.True(Time.timeSinceLevelLoad < 1f);

				// After the reload the opening has to be passed again before the next clear. Next
				// then loads st2 and Home loads Title, each after a 0.6 second fade.
				host.Do("wait 1", "press OpeningGoEnd", "wait 2");
				ClearStage1(host);
				host.Do("press Next", "wait 0.6");
				Assert.Equal("st2", Application.loadedLevelName);
				host.OpenStage1();
				ClearStage1(host);
				host.Do("press Home", "wait 0.6");
				Assert.Equal("Title", Application.loadedLevelName);
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ClearSavesShowsTheAdAndThePopupOnce()
		{
			using (var host = Stage1())
			{
				// ClearStageNo is set to 5 first, so clearing stage 1 must not lower it: it stays
				// 5 while ClearStage_1 is saved as clear.
				PlayerPrefs.SetInt("ClearStageNo", 5);
				// The shortest route: take the key from the bench, select it, and open and pass
				// the door.
				host.Do("tap Bench", "tap BenchUp0", "tap Item0", Close, Back,
					Use(0), "tap DoorClose", "tap DoorOpen");
				Assert.True(Obj("Clear").collider2D.enabled);
				host.Do("press Clear", "wait 1");
				Assert.Equal(5, PlayerPrefs.GetInt("ClearStageNo"));
				Assert.Equal("clear", PlayerPrefs.GetString("ClearStage_1"));
				// The clear also posts a log request that ends in the launch and clear stage
				// fields.
				Assert.Contains(host.Server.Requests, r => r.StartsWith("log.php") && r.EndsWith("launch=0&clearstage=1"));
				Assert.True(Logged("Ad rectangle shown: クリア"));
				Assert.True(Shown("Rectangle"));

				// Once the panel is up, Clear can't be pressed again, and a further second leaves
				// the rectangle ad logged only once.
				host.Do("tap Clear");
				Assert.Equal("Clear can't be pressed now", host.Run("press Clear"));
				host.Do("wait 1");
				Assert.Equal(1, Count("Ad rectangle shown: クリア"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void RoomCommonAnswers()
		{
			using (var host = Stage1())
			{
				// BenchUp0 and BenchUp1 toggle on each tap, and each tap plays the cushion sound,
				// so two taps log it twice.
				host.Do("tap Bench", "tap BenchUp0");
				Assert.True(Shown("BenchUp1"));
				Assert.False(Shown("BenchUp0"));
				host.Do("tap BenchUp1");
				Assert.True(Shown("BenchUp0"));
				Assert.Equal(2, Count("Audio plays: クッション"));
				host.Do(Back, Right, "tap Picture0");
				Assert.Equal(Line(1), Text());
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ResumeShowsTheFirstModesInterstitialWhenAdsAreOn()
		{
			using (var host = Stage1())
			{
				// Pausing alone shows no interstitial, and resuming shows it once. With adenable
				// saved as adoff and the stage reloaded, another resume adds none.
				host.Do("pause");
				Assert.False(Logged("Ad interstitial shown: nend"));
				host.Do("resume");
				Assert.Equal(1, Count("Ad interstitial shown: nend"));
				PlayerPrefs.SetString("adenable", "adoff");
				host.Do("load st1", "resume");
				Assert.Equal(1, Count("Ad interstitial shown: nend"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void ChapterCutinFadesReleasesInputAndLeaves()
		{
			using (var host = Boot())
			{
				// Loading st2 plays the chapter cut-in. After 0.6 seconds its label is fully
				// opaque and CutinCollider blocks MenuBtn, and 1.6 seconds more removes both.
				host.Do("load st2", "wait 0.6");
				Assert.Equal("第二章", Get<UILabel>("Label").text);
				Assert.Equal(1f, Get<UILabel>("Label").color.a, 2);
				Assert.True(Shown("CutinCollider"));
				Assert.Equal("MenuBtn can't be pressed now", host.Run("press MenuBtn"));
				host.Do("wait 1.6");
				Assert.False(Shown("Cutin"));
				Assert.False(Shown("CutinCollider"));
				host.Do("press MenuBtn");
				Assert.True(Shown("Menu"));
				// The menu shows stage 2 on Num0 with Num1 hidden, a one-digit number.
				Assert.Equal("2", Get<UISprite>("Num0").spriteName);
				Assert.False(Shown("Num1"));
				Assert.Empty(Engine.Errors);
			}
		}

		[Fact]
		public void Stage1PlayedThrough()
		{
			using (var host = Boot("st1"))
			{
				// Info stays hidden until the opening label's animation ends, some time between 5
				// and 8 seconds in. Then the toolbar shows and the opening and its collider go.
				Assert.True(Get<Animation>("OpeningLabel").isPlaying);
				Assert.False(Shown("Info"));
				host.Do("wait 5");
				Assert.False(Shown("Info"));
				host.Do("wait 3");
				Assert.False(Get<Animation>("OpeningLabel").isPlaying);
				Assert.True(Shown("Info"));
				Assert.True(Shown("Toolbar"));
				Assert.False(Shown("Opening"));
				Assert.False(Shown("OpeningCollider"));
				Assert.True(Banner("上段バナー"));

				host.Do("tap DoorClose");
				Assert.Equal(Line(0), Text());
				// Item0 can't be taken until BenchUp0 is tapped to uncover it. With the key
				// selected the door opens, and the key leaves slot 0.
				host.Do(Close, "tap Bench", "tap Item0");
				Assert.False(Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[0].enabled);
				host.Do("tap BenchUp0", "tap Item0", Close, Back, "tap DoorClose");
				Assert.Equal(Line(0), Text());
				host.Do(Close, Use(0), "tap DoorClose");
				Assert.True(Shown("DoorOpen"));
				Assert.False(Get<NGUI_Toolbar_T>("Toolbar_T").ItemBox[0].enabled);
				// Clearing saves ClearStageNo as 1 and shows the rectangle ad.
				host.Do("tap DoorOpen", "tap Clear", "wait 1");
				Assert.Equal(1, PlayerPrefs.GetInt("ClearStageNo"));
				Assert.True(Shown("Rectangle"));
				Assert.Empty(Engine.Errors);
			}
		}
	}
}
