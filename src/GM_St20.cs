/*
 * Runs a stage with two dial puzzles, antlers and whisky bottles, that step through sprite states
 * on each tap. Solving the antlers runs the scripted AntlersClear sequence; solving the bottles
 * and pressing their button sets TenkeyClear, which is all DoorCloseTap checks. The middle bottle
 * responds only after item_bottle_s, picked up via ItemGet0, has been placed on it.
 */
using UnityEngine;
using System.Collections;

public class GM_St20 : GM_Base {

	//アイテム画像
	[SerializeField]
	private SpriteRenderer[] Item;

	//角
	[SerializeField]
	private tk2dSprite[] AntlersSprite;

	//くまBGの角
	[SerializeField]
	private GameObject[] BG3Obj;

	//使用位置
	[SerializeField]
	private GameObject[] BaseObj;

	//ウイスキー
	[SerializeField]
	private tk2dSprite[] BottleSprite;

	//ウイスキースイッチ
	[SerializeField]
	private SpriteRenderer BottleBtn;

	/// <summary>
	/// Set only by a correct bottle combination in BottleClearCheck; DoorCloseTap opens the door
	/// only when it is true.
	/// </summary>
	bool TenkeyClear = false;

	//角カウンター
	int[] AntlersCnt = new int []{2,0,2,1};

	//角答え
	int[] AntlersAnswerInt = new int []{0,1,2,0};

	//ウイスキーカウンター
	int[] BottleCnt = new int[3]{1,1,1};

	//ウィスキー答え
	int[] BottleAnswerInt = new int[3]{1,0,5};

	

	//初回起動時
	public override void Awake()
	{
		base.Awake();
	}

	//ゲーム開始時
	public override void Start()
	{
		base.Start();

		//イベント登録
		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;

		//ステージ番号上げるやつ
		stage_group.GetGimmicEvent("Base0").DownEvent = BaseUp;
		// Three separate events share the empty BaseUp handler.
		stage_group.GetGimmicEvent("Base1").DownEvent = BaseUp;
		gimmic_group.GetGimmicEvent("BaseUp0").DownEvent = BaseUp;

		//︰ヒント
		stage_group.GetGimmicEvent("Hint").DownEvent = HintUp;

		//︰角
		stage_group.GetGimmicEvent("Antlers0").DownEvent = AntlersUp;
		stage_group.GetGimmicEvent("Antlers1").DownEvent = AntlersUp;
		stage_group.GetGimmicEvent("Antlers2").DownEvent = AntlersUp;
		stage_group.GetGimmicEvent("Antlers3").DownEvent = AntlersUp;

		gimmic_group.GetGimmicEvent("AntlersUp0").DownEvent = AntlersTap0;
		gimmic_group.GetGimmicEvent("AntlersUp1").DownEvent = AntlersTap1;
		gimmic_group.GetGimmicEvent("AntlersUp2").DownEvent = AntlersTap2;
		gimmic_group.GetGimmicEvent("AntlersUp3").DownEvent = AntlersTap3;

		//︰ウィスキー
		gimmic_group.GetGimmicEvent("Bottle").DownEvent = BottleUp;

		gimmic_group.GetGimmicEvent("Bottle0").DownEvent = BottleTap0;
		gimmic_group.GetGimmicEvent("Bottle1").DownEvent = BottleTap1;
		gimmic_group.GetGimmicEvent("Bottle2").DownEvent = BottleTap2;
		gimmic_group.GetGimmicEvent("BottleBtn").DownEvent = BottleBtnTap;

	}

	//︰ウィスキークリア判定
	private IEnumerator BottleClearCheck(){

		// The button's collider is off during the 0.25 s flash, so a second press cannot start an
		// overlapping check.
		AudioController.Play("テンキー");
		BottleBtn.renderer.enabled = true;

		BottleBtn.collider2D.enabled = false;

		yield return new WaitForSeconds(0.25f);
		BottleBtn.renderer.enabled = false;

		int ClearNum = 0;
		for(int i = 0; i < BottleCnt.Length; i++){
			if(BottleCnt[i] == BottleAnswerInt[i]){
				ClearNum++;
			}
		}

		//クリア
		if(ClearNum == BottleCnt.Length){

			for(int i = 0; i < BottleSprite.Length; i++){
				BottleSprite[i].collider2D.enabled = false;
			}

			//テンキークリアフラグ
			TenkeyClear = true;
			Singleton<NGUIManager>.Instance.TextDisp(60);
			AudioController.Play("正解");


		}else{
			// On a wrong combination only the button is re-armed; the bottle counters keep their
			// values.
			BottleBtn.collider2D.enabled = true;
		}

	}

	private void BottleBtnTap(){
		StartCoroutine(BottleClearCheck());
	}

	//Hint上げ
	private void HintUp(){
		Singleton<NGUIManager>.Instance.TextDisp(58);
	}

	//ウィスキー
	private void BottleTap(int No){

		AudioController.Play("スライド");

		// Counters cycle from 0 to 5: for example, 5 goes to 6, which wraps to 0, and the sprite
		// shown is "B" plus the counter, here "B0".
		BottleCnt[No]++;

		if(BottleCnt[No] == 6){
			BottleCnt[No] = 0;
		}

		BottleSprite[No].SetSprite("B" + BottleCnt[No]);

	}

	private void BottleTap0(){

		BottleTap(0);

	}

	private void BottleTap1(){


		//aボタン押下時にアイテムを持っていたならイベント発生
		bool ItemCheck = false;
		
		for(int i = 0; i < toolT.ItemBox.Length; i++ ){
			if(toolT.ItemPushFlg[ i ]){
				if(toolT.SpriteName[i] == "item_bottle_s")
				{
					ItemCheck = true;
				}
			}
		}
		
		if(ItemCheck)
		{
			Singleton<NGUIManager>.Instance.ItemDelete("item_bottle_s");
			BottleSprite[1].renderer.enabled = true;
			AudioController.Play("オブジェ");

		}

		// Because this check follows the placement, the tap that places the bottle also advances
		// it once, from 1 to 2. Before placement, taps on this bottle do nothing.
		if(BottleSprite[1].renderer.enabled){
			BottleTap(1);
		}


	}

	private void BottleTap2(){

		BottleTap(2);

	}

	//︰角
	private void AntlersTap(int No){

		AudioController.Play("オブジェ");

		// Counters cycle from 0 to 2, and the sprite at No+4 mirrors the one at No, so
		// AntlersSprite needs at least eight entries. Example: antler 0 starts at 2, and one tap
		// wraps it to 0, its answer.
		AntlersCnt[No]++;

		if(AntlersCnt[No] == 3){
			AntlersCnt[No] = 0;
		}

		AntlersSprite[No].SetSprite("A" + AntlersCnt[No]);
		AntlersSprite[No + 4].SetSprite("A" + AntlersCnt[No]);

		//クリア判定
		int ClearNum = 0;

		for(int i = 0; i < AntlersCnt.Length; i++){
			if(AntlersCnt[i] == AntlersAnswerInt[i]){
				ClearNum++;
			}
		}

		if(ClearNum == AntlersCnt.Length){

			// Every antler collider is turned off, so the solved pattern cannot be changed.
			for(int i = 0; i < AntlersSprite.Length; i++){
				AntlersSprite[i].collider2D.enabled = false;
			}

			StartCoroutine(AntlersClear());

		}

	}

	//︰クリア後イベント
	private IEnumerator AntlersClear(){

		AudioController.Play("正解");

		// Menu, hint and close controls are locked for the scripted sequence; the menu and hint
		// buttons are re-enabled at its end.
		toolT.MenuBtn.collider2D.enabled = false;
		toolT.BtnHint.collider2D.enabled = false;
		toolB.UpCloseBtn.SetActive(false);

		yield return new WaitForSeconds(1f);

		Singleton<NGUIManager>.Instance.GimmicUnDisp();

		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);

		// StageArrow is called twice with "RightBtn", with the left and right buttons hidden both
		// before and after.
		toolB.StageArrow("RightBtn");
		toolB.StageArrow("RightBtn");

		toolB.LeftBtn.SetActive(false);
		toolB.RightBtn.SetActive(false);

		BaseObj[0].SendMessage("ButtonDown");
		toolB.UpCloseBtn.SetActive(false);

		yield return new WaitForSeconds(1f);

		// Each BaseObj pair swaps its hidden and shown object.
		BaseObj[0].SetActive(false);
		BaseObj[1].SetActive(true);

		BaseObj[2].SetActive(false);
		BaseObj[3].SetActive(true);

		yield return new WaitForSeconds(0.5f);
		Singleton<NGUIManager>.Instance.TextDisp(56);

		// The BG3Obj colliders become tappable only after the sequence has finished.
		for(int i = 0; i < BG3Obj.Length; i++){
			BG3Obj[i].collider2D.enabled = true;
		}

		toolT.MenuBtn.collider2D.enabled = true;
		toolT.BtnHint.collider2D.enabled = true;



	}

	private void AntlersTap0(){
		AntlersTap(0);
	}

	private void AntlersTap1(){
		AntlersTap(1);
	}

	private void AntlersTap2(){
		AntlersTap(2);
	}

	private void AntlersTap3(){
		AntlersTap(3);
	}

	//︰角
	private void AntlersUp(){

		

	}


	//︰ウィスキー
	private void BottleUp(){


	}

	//︰ステージ上げる
	private void BaseUp(){


	}

	//アイテム0入手時
	private void ItemGet0(){
		Item[0].gameObject.SetActive(false);
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_bottle_s");
		Singleton<NGUIManager>.Instance.TextDisp(57);
	}

	//扉閉じタップ時
	public override void DoorCloseTap ()
	{

		// Only the bottle result matters here; no key item is needed.
		if(TenkeyClear){
			AudioController.Play("ドア開く");
			//︰扉開けたので閉じる画像を非表示、開く画像を表示
			DoorClose.SetActive(false);
			DoorOpen.SetActive(true);
		}else{
			AudioController.Play("ドア開かない");
			Singleton<NGUIManager>.Instance.TextDisp(0);
		}

	}

}
