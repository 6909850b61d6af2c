/*
 * Runs a room where hanging two pictures and solving a three-digit dial keypad are separate tasks,
 * and only the keypad controls the exit door. Items picked up from the scene are used by selecting
 * them in the toolbar and tapping a target. Four mounts each need the box item; each completed
 * pair enables the collider for one picture spot. The keypad works like a wrapping 0–9 dial per
 * digit and is checked against AnswerInt after every press.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GM_St9のクラス
/// </summary>
public class GM_St9 : GM_Base {

	[SerializeField]
	private SpriteRenderer[] Item;							// アイテムのオブジェクト
	[SerializeField]
	private GameObject PictureA;							// Aの絵のオブジェクト
	[SerializeField]
	private GameObject[] PictureB;							// Bの絵のオブジェクト
	[SerializeField]
	private SpriteRenderer[] Nail;							// 金具のオブジェクト
	[SerializeField]
	private tk2dSprite[] Pic;								// 絵のオブジェクト
	[SerializeField]
	private GameObject Tenkey;								// テンキーのオブジェクト
	[SerializeField]
	private SpriteRenderer[] TenkeyBtn;						// テンキーのボタンのオブジェクト
	[SerializeField]
	private tk2dSprite[] Number;							// テンキーの数字のオブジェクト
	[SerializeField]
	private tk2dSprite[] TenkeyLamp;						// テンキーのランプのオブジェクト

	private bool TenkeyClear;																// テンキークリアフラグ
	private int[] SolveCnt = new int[3];													// テンキークリック数
	/// <summary>
	/// The dials must read 8, 1, 6; each digit's sprite is named by its decimal string.
	/// </summary>
	private int[] AnswerInt = new int[]{ 8, 1, 6 };											// テンキー正解struct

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
		gimmic_group.GetGimmicEvent ( "Item1" ).DownEvent					= ItemGet1;
		gimmic_group.GetGimmicEvent ( "Item2" ).DownEvent					= ItemGet2;

		stage_group.GetGimmicEvent ( "Statue" ).DownEvent					= StatueUp;
		gimmic_group.GetGimmicEvent ( "PictureB" ).DownEvent				= PictureBUp;
		stage_group.GetGimmicEvent ( "RedWall_L" ).DownEvent				= RedWall_LUp;
		stage_group.GetGimmicEvent ( "RedWall_R" ).DownEvent				= RedWall_RUp;

		gimmic_group.GetGimmicEvent ( "Nail0" ).DownEvent					= NailTap0;
		gimmic_group.GetGimmicEvent ( "Nail1" ).DownEvent					= NailTap1;
		gimmic_group.GetGimmicEvent ( "Nail2" ).DownEvent					= NailTap2;
		gimmic_group.GetGimmicEvent ( "Nail3" ).DownEvent					= NailTap3;
		gimmic_group.GetGimmicEvent ( "PicA" ).DownEvent					= PicTapA;
		gimmic_group.GetGimmicEvent ( "PicB" ).DownEvent					= PicTapB;

		stage_group.GetGimmicEvent ( "Tenkey" ).DownEvent					= TenkeyUp;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn0" ).DownEvent				= TenkeyTap0;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn1" ).DownEvent				= TenkeyTap1;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn2" ).DownEvent				= TenkeyTap2;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn3" ).DownEvent				= TenkeyTap3;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn4" ).DownEvent				= TenkeyTap4;
		gimmic_group.GetGimmicEvent ( "TenkeyBtn5" ).DownEvent				= TenkeyTap5;
	}

	/// <summary>
	/// テンキー
	/// </summary>
	/// <param name="No">テンキーの0〜2</param>
	private IEnumerator TenkeyTap ( int No, string Place ) {
		//SE テンキー音
		AudioController.Play ( "テンキー" );

		// Up buttons are TenkeyBtn[0..2] and down buttons TenkeyBtn[3..5], both stepping dial No.
		if ( Place == "T" ) TenkeyBtn[No].enabled = true;
		if ( Place == "B" ) TenkeyBtn[No+3].enabled = true;

		// テンキーのBoxCollider無効
		for ( int j=0; j<TenkeyBtn.Length; j++ ) TenkeyBtn[j].collider2D.enabled = false;

		TextForcingClose ();

		if ( Place == "T" ) SolveCnt[No] ++;
		if ( Place == "B" ) SolveCnt[No] --;
		// Wraps the dial, so 9 up shows "0" and 0 down shows "9".
		if ( SolveCnt[No] == 10 ) SolveCnt[No] = 0;
		if ( SolveCnt[No] == -1 ) SolveCnt[No] = 9;
		Number[No].SetSprite ( SolveCnt[No].ToString () );

		yield return new WaitForSeconds ( 0.25f );
		if ( Place == "T" ) TenkeyBtn[No].enabled = false;
		if ( Place == "B" ) TenkeyBtn[No+3].enabled = false;

		// Every press re-checks all three dials, so no press count or reset exists here.
		int clearnum = 0;
		for ( int i=0; i<AnswerInt.Length; i++ ) {
			if ( SolveCnt[i] == AnswerInt[i] ) {
				clearnum++;
			}
		}
		
		// 正解判定
		if ( clearnum == AnswerInt.Length ) {
			Tenkey.collider2D.enabled = false;
			TenkeyLamp[0].SetSprite ( "tenkey_lamp_clear" );
			TenkeyLamp[1].SetSprite ( "tenkey_lamp_clear" );
			Singleton<NGUIManager>.Instance.TextDisp ( 60 );
			TenkeyClear = true;
			//正解
			AudioController.Play ( "正解" );
		} else {
			// After a match the buttons are left disabled, so the dials can no longer change.
			for ( int i=0; i<TenkeyBtn.Length; i++ ) TenkeyBtn[i].collider2D.enabled = true;
		}
	}
	private void TenkeyTap0 () { StartCoroutine ( TenkeyTap ( 0, "T" ) ); }
	private void TenkeyTap1 () { StartCoroutine ( TenkeyTap ( 1, "T" ) ); }
	private void TenkeyTap2 () { StartCoroutine ( TenkeyTap ( 2, "T" ) ); }
	private void TenkeyTap3 () { StartCoroutine ( TenkeyTap ( 0, "B" ) ); }
	private void TenkeyTap4 () { StartCoroutine ( TenkeyTap ( 1, "B" ) ); }
	private void TenkeyTap5 () { StartCoroutine ( TenkeyTap ( 2, "B" ) ); }

	// 金具をつける
	private void NailTap ( int No ) {
		// The box item is only checked, not consumed per mount; it is removed once every Nail
		// entry is enabled.
		bool flg = false;
		string name = string.Empty;
		for ( int i=0; i<toolT.ItemBox.Length; i++ ) {
			if ( toolT.ItemPushFlg[i] ) {
				if ( toolT.SpriteName[i] == "item_box_s" ) {
					flg = true;
				}
			}
		}
		if ( flg == true ) {
			Nail[No].collider2D.enabled = false;
			// Each mount has a second sprite at No+4, so Nail needs at least eight entries, and
			// those mirrors are counted in the all-enabled check below.
			Nail[No].enabled = true;
			Nail[No+4].enabled = true;

			// Mounts 0 and 1 unlock picture spot A, and mounts 2 and 3 unlock spot B.
			if ( Nail[0].enabled == true && Nail[1].enabled == true ) Pic[0].gameObject.collider2D.enabled = true;
			if ( Nail[2].enabled == true && Nail[3].enabled == true ) Pic[1].gameObject.collider2D.enabled = true;

			int cnt = 0;
			for ( int i=0; i<Nail.Length; i++ ) {
				if ( Nail[i].enabled == true ) cnt ++;
			}
			if ( cnt == Nail.Length ) Singleton<NGUIManager>.Instance.ItemDelete ( "item_box_s" );

			AudioController.Play ( "金具" );
			Singleton<NGUIManager>.Instance.TextDisp ( 26 );
		} else {
			// Tapping a mount without the box selected shows message 25 and leaves it untouched.
			Singleton<NGUIManager>.Instance.TextDisp ( 25 );
		}
	}
	private void NailTap0 () { NailTap ( 0 ); }
	private void NailTap1 () { NailTap ( 1 ); }
	private void NailTap2 () { NailTap ( 2 ); }
	private void NailTap3 () { NailTap ( 3 ); }
	/// <summary>
	/// Needs picture A selected: consumes it, locks spot A, and shows the picture in both Pic[0]
	/// and Pic[2].
	/// </summary>
	private void PicTapA () {
		bool flg = false;
		for ( int i=0; i<toolT.ItemBox.Length; i++ ) {
			if ( toolT.ItemPushFlg[i] ) {
				if ( toolT.SpriteName[i] == "item_picture_a_s" ) {
					flg = true;
				}
			}
		}
		// Without the item selected, the tap does nothing.
		if ( flg == true ) {
			Singleton<NGUIManager>.Instance.ItemDelete ( "item_picture_a_s" );
			Pic[0].gameObject.collider2D.enabled = false;
			Pic[0].gameObject.renderer.enabled = true;
			Pic[2].gameObject.renderer.enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp ( 65 );
		}
	}
	private void PicTapB () {
		bool flg = false;
		for ( int i=0; i<toolT.ItemBox.Length; i++ ) {
			if ( toolT.ItemPushFlg[i] ) {
				if ( toolT.SpriteName[i] == "item_picture_b_s" ) {
					flg = true;
				}
			}
		}
		if ( flg == true ) {
			Singleton<NGUIManager>.Instance.ItemDelete ( "item_picture_b_s" );
			Pic[1].gameObject.collider2D.enabled = false;
			Pic[1].gameObject.renderer.enabled = true;
			Pic[3].gameObject.renderer.enabled = true;
			Singleton<NGUIManager>.Instance.TextDisp ( 65 );
		}
	}

	/// <summary>
	/// テンキーのイベント
	/// </summary>
	private void TenkeyUp () {
	}

	/// <summary>
	/// 銅像
	/// </summary>
	private void StatueUp () {
	}

	/// <summary>
	/// 絵Bの裏
	/// </summary>
	private void PictureBUp () {
	}

	/// <summary>
	/// 赤い壁_L
	/// </summary>
	private void RedWall_LUp () {
	}

	/// <summary>
	/// 赤い壁_R
	/// </summary>
	private void RedWall_RUp () {
	}

	/// <summary>
	/// 箱のイベント
	/// </summary>
	private void ItemGet0 () {
		Item[0].gameObject.SetActive ( false );
		Singleton<NGUIManager>.Instance.ItemGet ( "item_box_s" );
		Singleton<NGUIManager>.Instance.TextDisp ( 27 );
	}

	/// <summary>
	/// 絵(B)のイベント
	/// </summary>
	private void ItemGet1 () {
		// Picking up picture B also hides both of its scene objects.
		Item[1].gameObject.SetActive ( false );
		Singleton<NGUIManager>.Instance.ItemGet ( "item_picture_b_s" );
		PictureB[0].SetActive ( false );
		PictureB[1].SetActive ( false );
	}

	/// <summary>
	/// 絵(A)のイベント
	/// </summary>
	private void ItemGet2 () {
		Item[2].gameObject.SetActive ( false );
		Singleton<NGUIManager>.Instance.ItemGet ( "item_picture_a_s" );
		PictureA.SetActive ( false );
	}

	/// <summary>
	/// 扉をタップした時
	/// </summary>
	public override void DoorCloseTap () {
		// クリアした場合
		if ( TenkeyClear == true ) {
			// The door depends only on TenkeyClear; hanging the pictures is not required here.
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
