/*
 * Runs one escape-room stage. Start wires tap handlers from the gimmick groups to private methods.
 * Pickups hand sprite names to NGUIManager's inventory, and messages are shown by number through
 * TextDisp. The egg puzzle is a four-press sequence: EggBtnTap fills SolveString one press at a
 * time and, after the fourth press, compares it with AnswerString, revealing the key pickup on a
 * match. CardUpTap and DoorCloseTap both look for a selected inventory slot by sprite name, so the
 * magnifier unlocks the card and the key opens the door.
 */
using UnityEngine;
using System.Collections;


public	class	GM_St10	:	GM_Base
{
		[SerializeField]
		private		SpriteRenderer[]		Item;
		[SerializeField]
		private		GameObject		Mushimegane;
		[SerializeField]
		private		GameObject		Card2;
		[SerializeField]
		private		GameObject[]		Egg;
		[SerializeField]
		private		SpriteRenderer[]		EggBtn;
		[SerializeField]
		private		GameObject		Chicken0;


		/// <summary>
		/// Number of presses recorded so far, and also the next write index into SolveString. It
		/// stays within 0 to 4 because it resets after a failed attempt and the buttons stay locked
		/// after a success.
		/// </summary>
		private		int						SolveCnt;
		private		string[]			SolveString={string.Empty,string.Empty,string.Empty,string.Empty};
		/// <summary>
		/// Expected press order, compared position by position, so the buttons must be pressed 0,
		/// 1, 2, 3 in that order.
		/// </summary>
		private		string[]			AnswerString={"0","1","2","3"};
		/// <summary>
		/// Set once the sequence is solved; from then on the egg buttons' colliders are never
		/// switched back on.
		/// </summary>
		private		bool					TenkeyClear;

		[SerializeField]
		private		GameObject		Shelf;
		[SerializeField]
		private		GameObject		Chick;
		[SerializeField]
		private		GameObject		Bench;
		[SerializeField]
		private		GameObject		Clock;



		//回
		public override void Awake ()
		{
						base.Awake ();
		}

		//開始
		public override void Start ()
		{
						base.Start ();


						gimmic_group.GetGimmicEvent ("Item0").DownEvent = ItemGet0;
						gimmic_group.GetGimmicEvent ("Item1").DownEvent = ItemGet1;
						gimmic_item_group.GetGimmicEvent ("Item2").DownEvent = ItemGet2;
						gimmic_group.GetGimmicEvent ("Card").DownEvent = CardUp;
						gimmic_group.GetGimmicEvent ("Card2").DownEvent = CardUp2;
						gimmic_group.GetGimmicEvent ("CardUp").DownEvent = CardUpTap;

	
						gimmic_group.GetGimmicEvent ("Clock").DownEvent = ClockUp;

						gimmic_group.GetGimmicEvent ("Note").DownEvent = NoteUp;
	
	
						gimmic_item_group.GetGimmicEvent ("Egg0").DownEvent = EggChange;
						gimmic_item_group.GetGimmicEvent ("EggBtn0").DownEvent = EggBtnTap0;
						gimmic_item_group.GetGimmicEvent ("EggBtn1").DownEvent = EggBtnTap1;
						gimmic_item_group.GetGimmicEvent ("EggBtn2").DownEvent = EggBtnTap2;
						gimmic_item_group.GetGimmicEvent ("EggBtn3").DownEvent = EggBtnTap3;

		}

		private void NoteUp ()
		{
						Singleton<NGUIManager>.Instance.TextDisp (71);
		}


		/// <summary>
		/// Handles one egg button press as a coroutine. It lights the pressed button for 0.25 s,
		/// records its index, and grades the whole sequence once four presses are stored.
		/// </summary>
		private IEnumerator EggBtnTap (int No)
		{
						//SEテンキー
						AudioController.Play ("テンキー");
						EggBtn [No].enabled = true;
			
						// Every button loses its collider during the flash, so no other press can
						// be recorded until this one has been graded.
						for (int i=0; i<EggBtn.Length; i++) {
								EggBtn [i].collider2D.enabled = false;
						}
						TextForcingClose ();
		
			
						// The press is stored as its index text; for example, pressing button 2
						// first writes "2" into slot 0.
						SolveString [SolveCnt] = No.ToString ();
						SolveCnt++;
			
						yield return	new  WaitForSeconds (0.25f);


						EggBtn [No].enabled = false;


						// Grading runs only after the fourth press. Presses 0,2,1,3 match at
						// positions 0 and 3 only, so clearnum is 2, the entries are wiped and
						// message 59 is shown. Presses 0,1,2,3 give clearnum 4.
						if (SolveCnt == SolveString.Length) {
								int clearnum=0;

								for (int i = 0; i < SolveString.Length; i++) {
										if (SolveString [i] == AnswerString [i]) {
												clearnum++;
										}
								}
				
								if (clearnum == AnswerString.Length) {
										// Success hides Egg[1], reveals the key pickup Item[2] and
										// shows message 68.
										Egg [1].SetActive (false);
										Item [2].SetActive (true);
										//SEたまご
								AudioController.Play ("卵");
										TenkeyClear = true;
			
										Singleton<NGUIManager>.Instance.TextDisp (68);
								} else {
										// Resetting both the count and the entries makes the next
										// press start a fresh four-press attempt.
										SolveCnt = 0;
										for (int i = 0; i < SolveString.Length; i++) {
												SolveString [i] = string.Empty;
										}
										Singleton<NGUIManager>.Instance.TextDisp (59);
								}
						}
						// Colliders come back only while the puzzle is unsolved, so a solved
						// puzzle stays inert.
						if (!TenkeyClear) {
								for (int i=0; i<EggBtn.Length; i++) {
										EggBtn [i].collider2D.enabled = true;
								}
						}
		}

		private void EggBtnTap0 ()
		{
						StartCoroutine (EggBtnTap (0));
		}

		private void EggBtnTap1 ()
		{
						StartCoroutine (EggBtnTap (1));
		}

		private void EggBtnTap2 ()
		{
						StartCoroutine (EggBtnTap (2));
		}

		private void EggBtnTap3 ()
		{
						StartCoroutine (EggBtnTap (3));
		}

		private void EggChange ()
		{
						// Replaces Egg[0] with Egg[1]; Egg[1] is the object hidden again when the
						// sequence is solved.
						Egg [0].SetActive (false);
						Egg [1].SetActive (true);
		}


		//時計隠れた後テキスト
		private void ClockOk ()
		{
						// Plays a sound, shows message 69 with its close button hidden, then
						// starts the timed chick sequence.
						AudioController.Play ("ボタン");
						Singleton<NGUIManager>.Instance.TextDisp (69);
						toolB.TextCloseBtn.SetActive (false);
						StartCoroutine (ChickEggOk ());
		}

		//ひよこ処理
		private IEnumerator ChickEggOk ()
		{
						// Menu and hint stay disabled for the whole timed sequence and are
						// re-enabled only at its end.
						toolT.MenuBtn.collider2D.enabled = false;
						toolT.BtnHint.collider2D.enabled = false;
			
						yield return	new  WaitForSeconds (1.0f);
						TextForcingClose ();
			
						Singleton<NGUIManager>.Instance.GimmicUnDisp ();
			
						// Shelf and Chick receive ButtonDown only after the text and the gimmick
						// view have been closed.
						Shelf.SendMessage ("ButtonDown");
						Chick.SendMessage ("ButtonDown");

						toolB.UpCloseBtn.SetActive (false);

			
						yield return	new  WaitForSeconds (1.0f);


						// After a further second, the egg pickup Item[1] appears and Chicken0
						// moves to local y 0.52, keeping its x and z.
						Item [1].SetActive (true);
						Vector3 pos = Chicken0.transform.localPosition;
						pos.y = 0.52f;
						Chicken0.transform.localPosition = pos;
			
						yield return	new  WaitForSeconds (1.0f);
						GimmicName = string.Empty;
						Singleton<NGUIManager>.Instance.GimmicUnDisp ();
			
						Bench.SendMessage ("ButtonDown");
						Clock.SendMessage ("ButtonDown");
			
						// Item[1]'s collider is enabled only here, so the egg can't be picked up
						// until the sequence finishes.
						Item [1].collider2D.enabled = true;
						toolT.MenuBtn.collider2D.enabled = true;
						toolT.BtnHint.collider2D.enabled = true;
		}


		private void ClockUp ()
		{
		}

		//カード
		private void CardUp ()
		{
						Singleton<NGUIManager>.Instance.TextDisp (67);
		}

		/// <summary>
		/// Reacts only when a selected inventory slot holds the magnifier. It scans every slot for
		/// one whose push flag is set and whose sprite name matches; Card2 then receives ButtonDown
		/// and message 30 is shown.
		/// </summary>
		private void CardUpTap ()
		{
						bool	onFlg=false;
						for (int i = 0; i < toolT.ItemBox.Length; i++) {
								if (toolT.ItemPushFlg [i]) {
										if (toolT.SpriteName [i] == "item_mushimegane_s") {
												onFlg = true;
										}
								}
						}
						if (onFlg) {

								Card2.SendMessage ("ButtonDown");
								Singleton<NGUIManager>.Instance.TextDisp (30);
						}
		}

		private void CardUp2 ()
		{

		}

		//虫眼鏡
		private void ItemGet0 ()
		{
			
						// Hides both the pickup and the scene magnifier, then adds the magnifier
						// under the sprite name that CardUpTap checks for.
						Item [0].gameObject.SetActive (false);
						Mushimegane.SetActive (false);
						//ツール画面にアイテム表示
						Singleton<NGUIManager>.Instance.ItemGet ("item_mushimegane_s");
						Singleton<NGUIManager>.Instance.TextDisp (28);
		}

		//卵拡大
		private void ItemGet1 ()
		{
						Item [1].gameObject.SetActive (false);
						//ツール画面にアイテム表示
						Singleton<NGUIManager>.Instance.ItemGet ("item_egg01_s");
						Singleton<NGUIManager>.Instance.TextDisp (29);
		}

		//鍵
		private void ItemGet2 ()
		{
						// Trades the egg inventory entry for the key entry, the name that
						// DoorCloseTap checks for.
						Item [2].gameObject.SetActive (false);
						//ツール画面にアイテム表示
						Singleton<NGUIManager>.Instance.ItemDelete ("item_egg01_s");
						Singleton<NGUIManager>.Instance.ItemGet ("item_key_s");
						Singleton<NGUIManager>.Instance.TextDisp (6);
		}


		/// <summary>
		/// The door opens only when a selected slot holds the key, which is removed from the
		/// inventory on use. Otherwise a different clip plays and message 0 is shown.
		/// </summary>
		public override void DoorCloseTap ()
		{
					
						bool	onFlg=false;
						for (int i = 0; i < toolT.ItemBox.Length; i++) {
								if (toolT.ItemPushFlg [i]) {
										if (toolT.SpriteName [i] == "item_key_s") {
												onFlg = true;
										}
								}
						}
						if (onFlg) {
								//SE開く音
								AudioController.Play ("ドア開く");
								toolT.ItemDelete ("item_key_s");
								DoorClose.SetActive (false);
								DoorOpen.SetActive (true);
						} else {
								//SE開かない音
								AudioController.Play ("ドア開かない");
								Singleton<NGUIManager>.Instance.TextDisp (0);
						}
		}
}
