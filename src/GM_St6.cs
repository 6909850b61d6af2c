/*
 * Runs a stage where a magnet moves between a table, a toy helicopter and a tenkey, and where
 * flying the helicopter triggers a scripted fade sequence that reveals a wooden block. Handlers
 * bound in Start check the selected toolbar item, as in the other stages. HelicopterUpTap consumes
 * the magnet, and after one second it presses Helicoptr[2] and sets HelicoptrFly, which blocks
 * both relaunching and taking the magnet back from the tenkey. HelicopterAnimation crossfades
 * through the HelicoptrAnime frames on Fead, swaps the shelf objects and shows Item[2], then
 * re-enables the menu and hint buttons that HelicopterChangeWait disabled. Placing both the magnet
 * and the block on the tenkey, in either order, lets ClearCheck set TenkeyClear, which
 * DoorCloseTap reads.
 */
using System.Collections;
using UnityEngine;

public class GM_St6 : GM_Base {

	/************************************************************

	 シーンオブジェクト

	***********************************************************/

	[SerializeField]
	private SpriteRenderer[] Item;
	[SerializeField]
	private SpriteRenderer TableMagnet;
	[SerializeField]
	private GameObject Shelf;
	[SerializeField]
	private GameObject[] ShelfHelicoptr;
	[SerializeField]
	private GameObject Block;
	[SerializeField]
	private GameObject[] Helicoptr;
	[SerializeField]
	private GameObject[] HelicoptrAnime;
	[SerializeField]
	private SpriteRenderer[] Fead;
	/// <summary>
	/// Set when the launch wait ends; it stops a second launch in HelicopterUpTap and blocks
	/// removing the magnet in TenkeyMagnetTap.
	/// </summary>
	private bool HelicoptrFly;
	[SerializeField]
	private SpriteRenderer[] TenkeyMagnet;
	[SerializeField]
	private SpriteRenderer[] TenkeyBlock;
	[SerializeField]
	private tk2dSprite[] Lamp;
	private bool TenkeyClear;

	/// <summary>
	/// Index of the HelicoptrAnime frame currently shown, advanced by HelicopterAnimation.
	/// </summary>
	private int cnt = 0;



	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();

		//TableBtm
		stage_group.GetGimmicEvent("TableBtm").DownEvent = TableBtmUp;

		//Item0
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;

		//Item1
		gimmic_group.GetGimmicEvent("Item1").DownEvent = Item1Tap;

		//Item2
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;

		//Helicopter
		gimmic_group.GetGimmicEvent("Helicopter1").DownEvent = HelicopterUp;

		//HelicopterUp
		gimmic_group.GetGimmicEvent("HelicopterUp0").DownEvent = HelicopterUpTap;
		gimmic_group.GetGimmicEvent("HelicopterUp1").DownEvent = ItemGet1;

		//Helicopters
		gimmic_group.GetGimmicEvent("Helicopters").DownEvent = HelicopterAnimeStart;

		//TenkeyMagnet
		gimmic_group.GetGimmicEvent("TenkeyMagnet").DownEvent = TenkeyMagnetTap;

		//TenkeyBlock
		gimmic_group.GetGimmicEvent("TenkeyBlock").DownEvent = TenkeyBlockTap;

		//Tenkey
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
	}



	/************************************************************

	 イベント

	***********************************************************/

	private void TenkeyUp(){
	}

	private void TableBtmUp(){
	}



	private void HelicopterUpTap(){
		bool magnet_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_magnet_s"){
				magnet_flg = true;
			}
		}

		// The !HelicoptrFly condition keeps the magnet from being consumed again once the
		// helicopter has flown.
		if(magnet_flg && !HelicoptrFly){
			NGUIManager.Instance.ItemDelete("item_magnet_s");
			Helicoptr[0].collider2D.enabled = false;
			Helicoptr[0].SetActive(false);
			Helicoptr[1].SetActive(true);
			NGUIManager.Instance.TextDisp(16);
			// Hides the text close button; the coroutine also disables the menu and hint
			// colliders, which HelicopterAnimation turns back on at its end.
			toolB.TextCloseBtn.SetActive( false );
			StartCoroutine( HelicopterChangeWait() );
		}
	}

	IEnumerator HelicopterChangeWait(){
		toolT.MenuBtn.collider2D.enabled = false;
		toolT.BtnHint.collider2D.enabled = false;
		yield return new WaitForSeconds( 1f );
		// After the one-second pause, this calls ButtonDown on the components of Helicoptr[2]
		// through SendMessage, as if it had been tapped.
		Helicoptr[2].SendMessage("ButtonDown");
		HelicoptrFly = true;
	}


	private void HelicopterAnimeStart(){
		StartCoroutine( HelicopterAnimation() );
	}


	IEnumerator HelicopterAnimation(){
		yield return new WaitForSeconds(1f);
		AudioController.Play("ヘリ");
		toolB.Text.gameObject.SetActive( false );
		toolB.UpCloseBtn.SetActive( false );
		// Performs one crossfade per frame pair, so N frames give N-1 steps; with six frames, cnt
		// runs 0 to 4 and the sequence ends on frame 5. Step 3 adds a sound and a one-second
		// pause, and step 4 replays the helicopter sound.
		while( cnt < HelicoptrAnime.Length - 1 ){
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine( HeliFeadIn( 0 ) );
			HelicoptrAnime[ cnt ].SetActive( false );
			HelicoptrAnime[ cnt + 1 ].SetActive( true );
			yield return StartCoroutine( HeliFeadOut( 0 ) );
			if( cnt == 3 ){
				AudioController.Play("コネクト");
				yield return new WaitForSeconds(1f);
			}
			if( cnt == 4 ){
				AudioController.Play("ヘリ");
			}
			cnt ++;
		}
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(HeliFeadIn(0));
		// The shelf swap and the Item[2] reveal happen while Fead[1] is enabled, before that cover
		// fades out.
		Fead[1].enabled = true;
		Shelf.SendMessage("ButtonDown");
		ShelfHelicoptr[0].SendMessage("ButtonDown");
		ShelfHelicoptr[0].SetActive( false );
		ShelfHelicoptr[1].SetActive( true );
		toolB.UpCloseBtn.SetActive( false );
		Item[2].SetActive(true);
		yield return StartCoroutine(HeliFeadOut(1));
		Fead[1].enabled = false;
		Item[1].SetActive(false);
		toolB.UpCloseBtn.SetActive( true );
		toolT.MenuBtn.collider2D.enabled = true;
		toolT.BtnHint.collider2D.enabled = true;
	}


	/// <summary>
	/// Raises the alpha from 0 to 1 over 0.5 s, measured with Time.timeSinceLevelLoad, one step per
	/// frame; for example, diff 0.25 gives alpha 0.5. Because Mathf.Lerp clamps t, the frame where
	/// diff passes 0.5 writes exactly 1 before the loop exits.
	/// </summary>
	public virtual IEnumerator HeliFeadIn(int no) {
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 0.5f;

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var alpha = Mathf.Lerp(0f, 1f, diff / interval);

			Fead[ no ].SetColor(alpha);
			yield return null;
		}
	}
	
	/// <summary>
	/// Mirror of HeliFeadIn; the final frame writes exactly 0.
	/// </summary>
	public virtual IEnumerator HeliFeadOut(int no) {
		var starttime = Time.timeSinceLevelLoad;
		var diff = Time.timeSinceLevelLoad - starttime;
		var interval = 0.5f;

		while(diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			var alpha = Mathf.Lerp(1f, 0f, diff / interval);

			Fead[ no ].SetColor(alpha);
			yield return null;
		}
	}




	private void ClearCheck(){

		// Checks only index 0 of each, which the tap handlers always enable together with index 1,
		// so placement order does not matter.
		if(TenkeyMagnet[0].enabled && TenkeyBlock[0].enabled){
			Lamp[0].SetSprite("tenkey_lamp_clear");
			Lamp[1].SetSprite("tenkey_lamp_clear");
			TenkeyClear = true;
			NGUIManager.Instance.TextDisp(60);
			AudioController.Play("正解");
		}
	}

	private void TenkeyMagnetTap(){
		bool magnet_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_magnet_s"){
				magnet_flg = true;
			}
		}

		if(magnet_flg){
			TenkeyMagnet[0].enabled = true;
			TenkeyMagnet[1].enabled = true;
			NGUIManager.Instance.ItemDelete("item_magnet_s");
			ClearCheck();
		}else if(TenkeyMagnet[0].enabled && !HelicoptrFly){
			NGUIManager.Instance.ItemGet("item_magnet_s");
			TenkeyMagnet[0].enabled = false;
			TenkeyMagnet[1].enabled = false;
		}
	}

	private void TenkeyBlockTap(){
		bool block_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_tree_block_s"){
				block_flg = true;
			}
		}

		if(block_flg){
			TenkeyBlock[0].enabled = true;
			TenkeyBlock[1].enabled = true;
			NGUIManager.Instance.ItemDelete("item_tree_block_s");
			ClearCheck();
		}
	}



	private void ItemGet0(){
		Item[ 0 ].gameObject.SetActive( false );
		TableMagnet.enabled = false;
		NGUIManager.Instance.ItemGet( "item_magnet_s" );
		NGUIManager.Instance.TextDisp(18);
	}

	private void ItemGet1(){
		// Bound to the HelicopterUp1 tap: returns the magnet and restores the unflown look of both
		// helicopter object pairs.
		Helicoptr[ 0 ].SetActive( true );
		Helicoptr[ 1 ].SetActive( false );
		NGUIManager.Instance.ItemGet( "item_magnet_s" );
		ShelfHelicoptr[ 0 ].SetActive( true );
		ShelfHelicoptr[ 1 ].SetActive( false );
	}
	private void ItemGet2(){
		Item[ 2 ].gameObject.SetActive( false );
		Block.SetActive( false );
		NGUIManager.Instance.ItemGet( "item_tree_block_s" );
		NGUIManager.Instance.TextDisp(17);
		// Helicoptr[1] becomes tappable only after the block has been collected.
		Helicoptr[1].collider2D.enabled = true;
	}
	private void Item1Tap(){
		NGUIManager.Instance.TextDisp(15);
	}


	public override void DoorCloseTap(){
		// The door opens only after ClearCheck has seen both tenkey pieces placed.
		if(TenkeyClear){
			AudioController.Play("ドア開く");
			DoorClose.SetActive( false );
			DoorOpen.SetActive( true );
		}else{
			AudioController.Play("ドア開かない");
			NGUIManager.Instance.TextDisp(0);
		}
	}

}
