/*
 * Runs a room whose exit depends on a three-digit dial keypad. Each digit has an up button
 * (indices 0–2) and a down button (indices 3–5); every press is checked against AnswerInt right
 * away, and a match sets TenkeyClear, which DoorCloseTap reads. Tape items are collected all at
 * once from Item0, then placed into or taken back from three slots, each drawn by two sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// GM_St8
/// </summary>
public class GM_St8 : GM_Base {

	[SerializeField]
	private SpriteRenderer[] Item;						// アイテムのオブジェクト
	[SerializeField]
	private GameObject Statue;							// 銅像のオブジェクト
	[SerializeField]
	private GameObject Picture0;
	[SerializeField]
	private tk2dSprite[] Celo;							// セロテープのオブジェクト
	[SerializeField]
	private GameObject Tenkey;							// テンキーのオブジェクト
	[SerializeField]
	private SpriteRenderer[] TenkeyBtn;					// テンキーのボタンのオブジェクト
	[SerializeField]
	private tk2dSprite[] Number;						// 数字のオブジェクト
	[SerializeField]
	private tk2dSprite[] TenkeyLamp;					// テンキーのランプのオブジェクト
	private bool TenkeyClear;							// テンキークリアフラグ

	/// <summary>
	/// Sprite ids for digit values 0–9, looked up by the current value; its length of 10 also sets
	/// where the dial wraps.
	/// </summary>
	private string[] SpriteName = new string[]{ "a", "u", "x", "h", "t", "i", "e", "o", "z", "r" };	//数字の画像id
	/// <summary>
	/// Current value of each of the three dials, kept in the range 0–9 by the wrap checks in
	/// TenkeyTap.
	/// </summary>
	private int[] SolveCnt = new int[3];														// テンキークリック数
	private int[] AnswerInt = new int[]{ 0, 9, 4 };																// テンキー正解struct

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
		stage_group.GetGimmicEvent ( "Statue" ).DownEvent					= StatueUp;
		stage_group.GetGimmicEvent ( "Hint" ).DownEvent						= HintUp;

		stage_group.GetGimmicEvent ( "Tenkey" ).DownEvent					= TenkeyUp;
		gimmic_group.GetGimmicEvent ( "Celo0" ).DownEvent					= CeloTap0;
		gimmic_group.GetGimmicEvent ( "Celo1" ).DownEvent					= CeloTap1;
		gimmic_group.GetGimmicEvent ( "Celo2" ).DownEvent					= CeloTap2;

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

		// "T" buttons use TenkeyBtn[No] and "B" buttons use TenkeyBtn[No+3], so TenkeyBtn needs at
		// least six entries.
		if ( Place == "T" ) TenkeyBtn[No].enabled = true;
		if ( Place == "B" ) TenkeyBtn[No+3].enabled = true;

		// テンキーのBoxCollider無効
		for ( int j=0; j<TenkeyBtn.Length; j++ ) TenkeyBtn[j].collider2D.enabled = false;

		TextForcingClose ();

		// Up adds one and down subtracts one, with wraparound: 9 up gives 10, which becomes 0, and
		// 0 down gives -1, which becomes 9.
		if ( Place == "T" ) SolveCnt[No] ++;
		if ( Place == "B" ) SolveCnt[No] --;
		if ( SolveCnt[No] == SpriteName.Length ) SolveCnt[No] = 0;
		if ( SolveCnt[No] == -1 ) SolveCnt[No] = 9;
		Number[No].SetSprite ( SpriteName[SolveCnt[No]] );

		yield return new WaitForSeconds ( 0.25f );
		if ( Place == "T" ) TenkeyBtn[No].enabled = false;
		if ( Place == "B" ) TenkeyBtn[No+3].enabled = false;

		// Unlike a counted sequence, the full combination is checked after every press, so the
		// puzzle clears the moment the dials read 0, 9, 4.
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
			// Buttons come back only when the combination is wrong; after a match they stay
			// disabled.
			for ( int i=0; i<TenkeyBtn.Length; i++ ) TenkeyBtn[i].collider2D.enabled = true;
		}
	}
	private void TenkeyTap0 () { StartCoroutine ( TenkeyTap ( 0, "T" ) ); }
	private void TenkeyTap1 () { StartCoroutine ( TenkeyTap ( 1, "T" ) ); }
	private void TenkeyTap2 () { StartCoroutine ( TenkeyTap ( 2, "T" ) ); }
	/// <summary>
	/// The three lower buttons reuse dial indices 0–2 with "B" to step the same dials down.
	/// </summary>
	private void TenkeyTap3 () { StartCoroutine ( TenkeyTap ( 0, "B" ) ); }
	private void TenkeyTap4 () { StartCoroutine ( TenkeyTap ( 1, "B" ) ); }
	private void TenkeyTap5 () { StartCoroutine ( TenkeyTap ( 2, "B" ) ); }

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
	/// ヒント
	/// </summary>
	private void HintUp () {
		Singleton<NGUIManager>.Instance.TextDisp ( 64 );
	}

	// セロテープ
	private void CeloTap ( int No ) {
		// If several tape items are selected, the last one in toolbar order is used.
		bool flg = false;
		string name = string.Empty;
		for ( int i=0; i<toolT.ItemBox.Length; i++ ) {
			if ( toolT.ItemPushFlg[i] ) {
				if ( toolT.SpriteName[i] == "item_celo01_s" || toolT.SpriteName[i] == "item_celo02_s" || toolT.SpriteName[i] == "item_celo03_s" ) {
					flg = true;
					name = toolT.SpriteName[i];
				}
			}
		}
		// Celo出す
		if ( flg == true && Celo[No].renderer.enabled == false ) {
			// With tape selected and this slot empty, the tape leaves the inventory and the slot's
			// two sprites take its sprite. With tape selected and the slot filled, nothing
			// happens.
			Singleton<NGUIManager>.Instance.ItemDelete ( name );
			Celo[No].SetSprite ( name );
			Celo[No].renderer.enabled = true;
			Celo[No+3].SetSprite ( name );
			Celo[No+3].renderer.enabled = true;
		}
		// Celo消す
		if ( flg == false && Celo[No].renderer.enabled == true ) {
			// With no tape selected, tapping a filled slot returns its tape to the inventory,
			// using the sprite name as the item name, and sends ButtonDown to Picture0.
			name = Celo[No].GetCurrentSpriteDef().name;
			Celo[No].renderer.enabled = false;
			Celo[No+3].renderer.enabled = false;
			Singleton<NGUIManager>.Instance.ItemGet ( name );
			Singleton<NGUIManager>.Instance.GimmicItemUnDisp ();
			Picture0.SendMessage ( "ButtonDown" );
		}
	}
	private void CeloTap0 () { CeloTap ( 0 ); }
	private void CeloTap1 () { CeloTap ( 1 ); }
	private void CeloTap2 () { CeloTap ( 2 ); }

	/// <summary>
	/// 指紋のイベント
	/// </summary>
	private void ItemGet0 () {
		// One pickup grants all three tape items and sends ButtonDown to Statue.
		Item[0].gameObject.SetActive ( false );
		Singleton<NGUIManager>.Instance.ItemGet ( "item_celo01_s" );
		Singleton<NGUIManager>.Instance.ItemGet ( "item_celo02_s" );
		Singleton<NGUIManager>.Instance.ItemGet ( "item_celo03_s" );
		Singleton<NGUIManager>.Instance.GimmicItemUnDisp ();
		Statue.SendMessage ( "ButtonDown" );
		Singleton<NGUIManager>.Instance.TextDisp ( 24 );
	}

	/// <summary>
	/// 扉をタップした時
	/// </summary>
	public override void DoorCloseTap () {
		// クリアした場合
		if ( TenkeyClear == true ) {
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
