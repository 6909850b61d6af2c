/*
 * Runs one stage's puzzle chain by binding tap handlers from the two gimmick groups in Start and
 * gating each step on which toolbar item is currently selected. Picking up the pen lets the
 * balloon be popped, which reveals the key and plays its animation. Using the key on the statue
 * close-up swaps in the rotatable statue, whose taps cycle through StatueObj and enable the door
 * button only on index 2. Pressing that button sets StageClear, which DoorCloseTap reads to open
 * the door instead of showing one of two locked messages.
 */
using System.Collections;
using UnityEngine;

public class GM_St4 : GM_Base {

	/************************************************************

	 シーンオブジェクト

	***********************************************************/

	[SerializeField]
	private SpriteRenderer Pen;
	[SerializeField]
	private SpriteRenderer[] Item;
	[SerializeField]
	private GameObject[] Baloon;
	[SerializeField]
	private Animation Key;
	[SerializeField]
	private GameObject StatueUpObj;
	[SerializeField]
	private GameObject[] StatueObj;
	/// <summary>
	/// Index of the StatueObj entry currently shown; it starts at 0, matching StauteKey activating
	/// StatueObj[0].
	/// </summary>
	private int StatueObjCnt;
	[SerializeField]
	private SpriteRenderer DoorBtn;
	/// <summary>
	/// Set only at the end of DoorBtnPushAnime; DoorCloseTap opens the door only while this is
	/// true.
	/// </summary>
	private bool StageClear;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();

		//Baloon
		stage_group.GetGimmicEvent("Baloon0").DownEvent = BaloonTap;

		//Statue
		stage_group.GetGimmicEvent("Statue").DownEvent = StatueUp;

		//StatueUp
		gimmic_group.GetGimmicEvent("StatueUp").DownEvent = StauteKey;

		//像の変化
		gimmic_group.GetGimmicEvent("StatueUp0").DownEvent = StatueObjChange;
		gimmic_group.GetGimmicEvent("StatueUp1").DownEvent = StatueObjChange;
		gimmic_group.GetGimmicEvent("StatueUp2").DownEvent = StatueObjChange;
		gimmic_group.GetGimmicEvent("StatueUp3").DownEvent = StatueObjChange;

		//DoorBtn
		gimmic_group.GetGimmicEvent("DoorBtn").DownEvent = DoorBtnPush;

		//Item0
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;

		//Item1
		stage_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
	}

	private void BaloonTap(){

		//ペンを持っているかどうか
		bool pen_flg = false;
		// A slot counts only when it is selected and holds the pen sprite, so carrying the pen
		// without selecting it does nothing.
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_pen_s"){
				pen_flg = true;
			}
		}

		if(pen_flg){
			AudioController.Play("パン");

			toolT.ItemDelete("item_pen_s");
			Baloon[0].SetActive( false );
			Baloon[1].SetActive( true );
			Item[1].SetActive(true);

			Key.Play();
		}
	}

	private void StatueUp(){
	}

	private void StauteKey(){
		//鍵を持っているかどうか
		bool key_flg = false;
		for(int i = 0;i < toolT.ItemBox.Length;i++){
			if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_key_ws"){
				key_flg = true;
			}
		}

		if(key_flg){
			toolT.ItemDelete("item_key_ws");
			// Swapping the close-up for StatueObj[0] puts the statue in the pose that StatueObjCnt
			// == 0 describes.
			StatueUpObj.SetActive( false );
			StatueObj[0].SetActive( true );
			NGUIManager.Instance.TextDisp(11);
		}else{
			NGUIManager.Instance.TextDisp(62);
		}
	}


	private void StatueObjChange(){
		AudioController.Play("像の回転音");
		TextForcingClose();
		// Every rotation first disables the door button, so it stays tappable only while pose 2 is
		// showing.
		DoorBtn.collider2D.enabled = false;
		StatueObjCnt ++;
		// Wraps the index; with four poses, successive taps give 1, 2, 3, 0.
		if(StatueObjCnt == StatueObj.Length){
			StatueObjCnt = 0;
		}
		// Hiding every pose before showing one keeps exactly one pose visible.
		for(int i = 0;i < StatueObj.Length;i++){
			StatueObj[i].SetActive(false);
		}
		StatueObj[ StatueObjCnt ].SetActive(true);

		if(StatueObjCnt == 2){
			DoorBtn.collider2D.enabled = true;
		}

	}

	IEnumerator DoorBtnPushAnime(){
		AudioController.Play("正解");
		DoorBtn.enabled = true;
		// The collider goes off before the 0.25 s wait, so a second tap cannot start another
		// coroutine.
		DoorBtn.collider2D.enabled = false;
		yield return new WaitForSeconds(0.25f);
		StageClear = true;
		DoorBtn.gameObject.SetActive(false);
		NGUIManager.Instance.TextDisp(61);

	}

	private void DoorBtnPush(){
		StartCoroutine(DoorBtnPushAnime());
	}


	private void ItemGet0(){
		Item[ 0 ].gameObject.SetActive( false );
		Pen.enabled = false;
		NGUIManager.Instance.ItemGet( "item_pen_s" );
		NGUIManager.Instance.TextDisp(8);
	}
	private void ItemGet1(){
		Item[ 1 ].gameObject.SetActive( false );
		NGUIManager.Instance.ItemGet( "item_key_ws" );
		NGUIManager.Instance.TextDisp(10);
	}



	public override void DoorCloseTap(){

		// Without the clear flag, the message depends on whether the key is the selected item.
		if(StageClear){
			AudioController.Play("ドア開く");
			DoorClose.SetActive( false );
			DoorOpen.SetActive( true );
		}else{

			//やっと押すのと
			//開かないのが２種類ある

			//鍵を持っているかどうか
			bool key_flg = false;
			for(int i = 0;i < toolT.ItemBox.Length;i++){
				if(toolT.ItemPushFlg[i] && toolT.SpriteName[i] == "item_key_ws"){
					key_flg = true;
				}
			}

			if(key_flg){
				AudioController.Play("ドア開かない");
				NGUIManager.Instance.TextDisp(9);
			}else{
				AudioController.Play("ドア開かない");
				NGUIManager.Instance.TextDisp(0);
			}
		}
	}

}
