/*
 * Runs a room with two puzzles and its exit door, wiring taps on scene objects to handlers in
 * Start. A three-button keypad takes a sequence of five presses; a correct sequence sets
 * TenkeyClear, and only then does DoorCloseTap open the door. While BoxTenkey is active, Update
 * reads the accelerometer and starts Shake, which swings the pendulum and records four left/right
 * tilts against AnswerString. When all four tilts are correct, BallonAnime fades in the box top
 * and shows the balloons, which also stops WindowUp from reaching the base class. Picking up the
 * pencil and using it on the note makes the note fade in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GM_St7のクラス
/// </summary>
public class GM_St7 : GM_Base {

	[SerializeField]
	private SpriteRenderer Pen;									// 鉛筆のオブジェクト
	[SerializeField]
	private GameObject Box;										// 箱のオブジェクト
	[SerializeField]
	private GameObject BoxTenkey;								// 箱のテンキーのオブジェクト
	[SerializeField]
	private GameObject Tenkey;									// テンキーのオブジェクト
	[SerializeField]
	private SpriteRenderer[] TenkeyBtn;							// テンキーのボタンのオブジェクト
	[SerializeField]
	private tk2dSprite[] TenkeyLamp;							// テンキーのランプのオブジェクト
	[SerializeField]
	private SpriteRenderer[] Ballon;							// 風船のオブジェクト
	[SerializeField]
	private GameObject[] BallonColor;							// 風船の色のオブジェクト
	[SerializeField]
	private SpriteRenderer[] Item;								// アイテムのオブジェクト
	[SerializeField]
	private SpriteRenderer Note;								// ノートのオブジェクト
	[SerializeField]
	private SpriteRenderer[] BoxUp;								// 箱の天井のオブジェクト
	[SerializeField]
	private GameObject Furiko;									// ふり子のオブジェクト

	/// <summary>
	/// Index of the next pendulum step, from 0 up to SolveString.Length; it also indexes Lamp, so
	/// Lamp needs at least four entries.
	/// </summary>
	private int					FurikoCnt;											// ふり子クリック数
	/// <summary>
	/// Number of recorded tilts that matched AnswerString at the same index; the puzzle is solved
	/// only when this equals FurikoCnt after the last step.
	/// </summary>
	private int					FurikoOkCnt;										// ふり子正解クリック数
	/// <summary>
	/// Index of the next free slot in SolveTenkeyString; reset to 0 after a wrong five-press
	/// sequence, left at 5 after a correct one.
	/// </summary>
	private int					SolveCnt;											// 答えのクリック数
	[SerializeField]
	private tk2dSprite[] Lamp;											// ランプのオブジェクト
	/// <summary>
	/// Set only by a correct keypad sequence and never cleared here; DoorCloseTap and the end of
	/// TenkeyTap both read it.
	/// </summary>
	private bool TenkeyClear;																					// テンキーのクリア管理
	private string[] SolveTenkeyString = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };// テンキー解答用string
	/// <summary>
	/// Compared slot by slot with SolveTenkeyString, so pressing buttons 0, 2, 2, 1, 0 in that
	/// order is the only accepted sequence.
	/// </summary>
	private string[] AnswerTenkeyString = new string[]{ "0", "2", "2", "1", "0" };								// テンキー正解用string

	private string[] SolveString = new string[]{ string.Empty, string.Empty, string.Empty, string.Empty };		// 解答用string
	/// <summary>
	/// Expected tilt direction for each of the four pendulum steps, compared with the "L"/"R"
	/// strings that Shake records.
	/// </summary>
	private string[] AnswerString = new string[]{ "L", "R", "L", "L" };											// 正解用string

	/// <summary>
	/// Starts true; Shake clears it for the length of one swing so Update cannot start an
	/// overlapping swing, and it stays false after the puzzle is solved.
	/// </summary>
	private bool ShakeFlg = true;

	/// <summary>
	/// Awake
	/// </summary>
	public override void Awake () {
		base.Awake();
	}

	/// <summary>
	/// Start
	/// </summary>
	public override void Start () {
		base.Start();
		gimmic_group.GetGimmicEvent ( "Item0" ).DownEvent					= ItemGet0;
		gimmic_group.GetGimmicEvent ( "Note" ).DownEvent					= NoteTap;
		gimmic_group.GetGimmicEvent ( "BoxUp0" ).DownEvent					= BoxTap0;
		gimmic_group.GetGimmicEvent ( "BoxUp2" ).DownEvent					= BoxTap2;

		stage_group.GetGimmicEvent ( "Tenkey" ).DownEvent					= TenkeyUp;
		stage_group.GetGimmicEvent ( "Box" ).DownEvent						= UpBox;
		gimmic_group.GetGimmicEvent ( "BallonRed" ).DownEvent				= BallonRedTap;
		gimmic_group.GetGimmicEvent ( "BallonBlue" ).DownEvent				= BallonBlueTap;
		gimmic_group.GetGimmicEvent ( "BallonPurpule" ).DownEvent			= BallonPurpuleTap;

		gimmic_group.GetGimmicEvent ( "TenkeyBtn0" ).DownEvent				= TenkeyTap0;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn1" ).DownEvent				= TenkeyTap1;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn2" ).DownEvent				= TenkeyTap2;
	}

	/// <summary>
	/// Window開く
	/// </summary>
	public override void WindowUp () {
		// Once BallonAnime has enabled Ballon[0], the base window is no longer opened.
		if ( Ballon[0].enabled == false ) base.WindowUp ();
	}

	/// <summary>
	/// 下からの風船
	/// </summary>
	private void BallonRedTap () {
		Singleton<NGUIManager>.Instance.TextDisp ( 22 );
	}
	/// <summary>
	/// 右からの風船
	/// </summary>
	private void BallonBlueTap () {
		Singleton<NGUIManager>.Instance.TextDisp ( 21 );
	}
	/// <summary>
	/// 左からの風船
	/// </summary>
	private void BallonPurpuleTap () {
		Singleton<NGUIManager>.Instance.TextDisp ( 23 );
	}

	/// <summary>
	/// テンキー
	/// </summary>
	/// <param name="No">テンキーの0〜2</param>
	private IEnumerator TenkeyTap ( int No ) {
		//SE テンキー音
		AudioController.Play ( "テンキー" );

		// Shows the pressed sprite for this button and disables every button's collider, so no
		// second press can start another coroutine during the 0.25 s wait.
		TenkeyBtn[No].enabled = true;
		// テンキーのBoxCollider無効
		for ( int j=0; j<TenkeyBtn.Length; j++ ) TenkeyBtn[j].collider2D.enabled = false;

		TextForcingClose ();

		yield return new WaitForSeconds ( 0.25f );
		TenkeyBtn[No].enabled = false;

		// クリックした数看破
		SolveTenkeyString[SolveCnt] = No.ToString ();
		SolveCnt ++;

		// The sequence is judged only after the fifth press; earlier presses just store their
		// digit and re-enable the buttons below.
		if ( SolveCnt == SolveTenkeyString.Length ) {

			int clearnum = 0;
			for ( int i=0; i<SolveTenkeyString.Length; i++ ) {
				if ( SolveTenkeyString[i] == AnswerTenkeyString[i] ) {
					clearnum++;
				}
			}

			// 正解判定
			if ( clearnum == AnswerTenkeyString.Length ) {
				Tenkey.collider2D.enabled = false;
				TenkeyLamp[0].SetSprite ( "tenkey_lamp_clear" );
				TenkeyLamp[1].SetSprite ( "tenkey_lamp_clear" );
				Singleton<NGUIManager>.Instance.TextDisp ( 60 );
				TenkeyClear = true;
				//正解
				AudioController.Play ( "正解" );
			} else {
				// On a wrong sequence the slots and counter are cleared, so the next press starts
				// a fresh five-press attempt.
				SolveCnt = 0;
				for ( int i=0; i<SolveTenkeyString.Length; i++ ) SolveTenkeyString[i] = string.Empty;
				Singleton<NGUIManager>.Instance.TextDisp ( 59 );
				TenkeyLamp[0].SetSprite ( "tenkey_lamp_error" );
				TenkeyLamp[1].SetSprite ( "tenkey_lamp_error" );
				//不正解
				AudioController.Play ( "不正解" );
			}
		}

		// After a correct sequence the buttons stay disabled for good. Otherwise an error lamp is
		// held for 1 s before blanking, and only then are the buttons re-enabled.
		if ( TenkeyClear == false ) {
			if ( TenkeyLamp[0].GetCurrentSpriteDef().name == "tenkey_lamp_error" ) {
				yield return new WaitForSeconds ( 1f );
				TenkeyLamp[0].SetSprite ( "tenkey_lamp_blanc" );
				TenkeyLamp[1].SetSprite ( "tenkey_lamp_blanc" );
			}
			for ( int i=0; i<TenkeyBtn.Length; i++ ) TenkeyBtn[i].collider2D.enabled = true;
		}
	}
	private void TenkeyTap0 () { StartCoroutine ( TenkeyTap ( 0 ) ); }
	private void TenkeyTap1 () { StartCoroutine ( TenkeyTap ( 1 ) ); }
	private void TenkeyTap2 () { StartCoroutine ( TenkeyTap ( 2 ) ); }

	/// <summary>
	/// テンキーのイベント
	/// </summary>
	private void TenkeyUp () {
	}

	/// <summary>
	/// 本の後ろのノートのイベント
	/// </summary>
	private void NoteTap () {
		// Takes effect only when the pencil is the selected item in the toolbar. The pencil is
		// consumed, and the note's collider stays off until NoteAnime finishes.
		bool flg = false;
		// 鉛筆が選択されているか
		for ( int i=0; i<toolT.ItemBox.Length; i++ ) {
			if ( toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_pencil_s" ) flg = true;
		}
		if ( flg == true ) {
			//SE 鉛筆音
			AudioController.Play ( "鉛筆" );
			Singleton<NGUIManager>.Instance.ItemDelete ( "item_pencil_s" );
			Note.collider2D.enabled = false;
			StartCoroutine ( NoteAnime () );
		} else {
			// Without the pencil, message 20 appears only once the note is fully opaque, which
			// NoteAnime leaves it at; while it is still translucent a tap does nothing.
			if ( Note.color.a == 1f ) {
				Singleton<NGUIManager>.Instance.TextDisp ( 20 );
			}
		}
	}

	/// <summary>
	/// ノートの出現Anime
	/// </summary>
	private IEnumerator NoteAnime () {
		// Fades the note's alpha from 0 to 1 over 0.5 s. Because diff is measured before Lerp, the
		// last frame can exceed the interval, and Lerp clamps it to 1.
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		while ( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp ( 0f, 1f, ( diff / interval ) );
			Note.color = new Color ( 1f, 1f, 1f, alpha );
			yield return null;
		}
		Note.collider2D.enabled = true;
		Singleton<NGUIManager>.Instance.TextDisp ( 20 );
	}

	private void UpBox () {
	}
	private void BoxTap0 () {
	}
	private void BoxTap2 () {
	}

	/// <summary>
	/// Update
	/// </summary>
	private void Update () {
		// Polls tilt every frame while the box keypad is shown. A sideways reading beyond ±0.5
		// starts one swing, and the swing blocks further polling by clearing ShakeFlg.
		if ( BoxTenkey.activeSelf == true && ShakeFlg == true ) {
			if ( Input.acceleration.x > 0.5f ) {	// 右入力
				StartCoroutine ( Shake ( "R" ) );
			}
			if ( Input.acceleration.x < -0.5f ) {	// 左入力
				StartCoroutine ( Shake ( "L" ) );
			}
		}
	}

	/// <summary>
	/// Swings the pendulum to ±30° over 0.5 s, records the direction and lights that step's lamp,
	/// then swings back. After the fourth step it judges the whole sequence.
	/// </summary>
	private IEnumerator Shake ( string vectol ) {

		TextForcingClose ();

		ShakeFlg = false;

		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 0.5f;
		// Any string other than "R" is treated as a left swing.
		int tartget = ( vectol == "R" ) ? 30 : -30;
		while ( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float rote = Mathf.Lerp ( 0f, tartget, ( diff / interval ) );
			Furiko.transform.localRotation = Quaternion.Euler ( 0f, 0f, rote );
			yield return null;
		}

		//SE テンキー音
		AudioController.Play ( "テンキー" );

		// Each step is judged on its own: a wrong tilt lights an error lamp, but input continues
		// until all four steps are recorded.
		SolveString[FurikoCnt] = vectol;

		if ( SolveString[FurikoCnt] == AnswerString[FurikoCnt] ) {
			Lamp[FurikoCnt].SetSprite ( "tenkey_lamp_clear" );
			FurikoOkCnt ++;
		} else {
			Lamp[FurikoCnt].SetSprite ( "tenkey_lamp_error" );
		}
		FurikoCnt ++;


		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime;
		while ( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float rote = Mathf.Lerp ( tartget, 0f, ( diff / interval ) );
			Furiko.transform.localRotation = Quaternion.Euler ( 0f, 0f, rote );
			yield return null;
		}

		// Example: tilts L, R, R, L give FurikoOkCnt 3 against FurikoCnt 4, so lamps and answers
		// are reset and message 59 plays.
		if ( FurikoCnt == SolveString.Length ) {
			if ( FurikoOkCnt == FurikoCnt ) {
				yield return new WaitForSeconds ( 0.25f );
				Box.SendMessage ( "ButtonDown" );
				//正解
				AudioController.Play ( "正解" );
				StartCoroutine ( BallonAnime () );
				// Leaves ShakeFlg false, so Update never starts another swing after the solution.
				yield break;
			}
			// Loops over Lamp.Length while indexing SolveString, so both arrays are expected to be
			// the same length.
			for ( int i=0; i<Lamp.Length; i++ ) {
				Lamp[i].SetSprite ( "tenkey_lamp_blanc" );
				SolveString[i] = string.Empty;
			}
			FurikoOkCnt = 0;
			FurikoCnt = 0;
			Singleton<NGUIManager>.Instance.TextDisp ( 59 );
			//不正解
			AudioController.Play ( "不正解" );
		}

		yield return new WaitForSeconds ( 0.25f );
		ShakeFlg = true;
	}

	/// <summary>
	/// 風船アニメ
	/// </summary>
	private IEnumerator BallonAnime () {
		// Runs after a solved pendulum: the first box-top sprite is swapped for the second, and
		// the third fades in over 1 s before its collider is enabled.
		yield return new WaitForSeconds ( 0.25f );

		//暗転
		BoxUp[0].SetActive ( false );
		BoxUp[1].enabled = true;

		//リンゴの箱の出現アニメ
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		float interval = 1f;
		while ( diff <= interval ) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp ( 0f, 1f, ( diff / interval ) );
			BoxUp[2].color = new Color ( 1f, 1f, 1f, alpha );
			yield return null;
		}
		BoxUp[2].collider2D.enabled = true;
		// Enabling Ballon[0] is what WindowUp checks to block the base window from then on.
		Ballon[0].enabled = true;
		Ballon[1].enabled = true;
		for ( int i=0; i<BallonColor.Length; i++ ) BallonColor[i].SetActive ( true );

		yield return new WaitForSeconds ( 1f );
		Singleton<NGUIManager>.Instance.GimmicUnDisp ();
		Singleton<NGUIManager>.Instance.TextDisp ( 63 );
	}

	/// <summary>
	/// 鉛筆_のイベント
	/// </summary>
	private void ItemGet0 () {
		// Removes the pencil from the scene in both its item and its sprite, adds it to the
		// inventory, and shows message 19.
		Item[0].gameObject.SetActive ( false );
		Pen.enabled = false;
		Singleton<NGUIManager>.Instance.ItemGet ( "item_pencil_s" );
		Singleton<NGUIManager>.Instance.TextDisp ( 19 );
	}

	/// <summary>
	/// 扉をタップした時
	/// </summary>
	public override void DoorCloseTap () {
		// クリアした場合
		if ( TenkeyClear == true ) {
			// The door opens only after the keypad puzzle; the pendulum puzzle does not affect it.
			AudioController.Play ( "ドア開く" );
			this.DoorClose.SetActive ( false );
			this.DoorOpen.SetActive ( true );
		} else {
			//SE ドア開かない
			AudioController.Play ( "ドア開かない" );
			Singleton<NGUIManager>.Instance.TextDisp ( 0 );
		}
	}
}
