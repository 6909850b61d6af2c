/*
 * Runs a stage where two chick items are handed to a chicken and, once both are placed, the
 * chicken sprite is replaced by a tappable one. Each chicken tap consumes its own item, shows
 * three chick sprites and runs ChickenAction, which acts only when both Chick[0] and Chick[1] are
 * shown. ItemGet2 grants the key that DoorCloseTap consumes to open the door.
 */
using UnityEngine;
using System.Collections;

public class GM_St2 : GM_Base {

	//アイテム画像
	[SerializeField]
	private SpriteRenderer[] Item;

	//ひよこ
	[SerializeField]
	private SpriteRenderer[] Chick;

	//たまご
	[SerializeField]
	private SpriteRenderer[] Chicken;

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
		gimmic_group.GetGimmicEvent("Chicken1").DownEvent = Chicken1Tap;
		gimmic_group.GetGimmicEvent("Chicken2").DownEvent = Chicken2Tap;

		gimmic_group.GetGimmicEvent("Item0").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item1").DownEvent = ItemGet1;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;
	}

	//ニワトリ1タップ時
	private void Chicken1Tap(){

		//aボタン押下時にアイテムを持っていたならイベント発生
		bool ItemCheck = false;
		// The scan covers every slot, so any selected slot holding the item counts. Without it,
		// the tap does nothing: there is no else branch.
		for ( int j = 0; j < toolT.ItemBox.Length; j++ ){
			if(toolT.ItemPushFlg[ j ]){
				if(toolT.SpriteName[j] == "item_chick_01_s")
				{
					ItemCheck = true;
				}
			}
		}

		if(ItemCheck)
		{
			AudioController.Play("オブジェ");

			toolT.ItemDelete("item_chick_01_s");

			Chick[0].enabled = true;
			Chick[2].enabled = true;
			Chick[4].enabled = true;

			Chick[2].collider2D.enabled = false;

			// Started after each placement; the coroutine itself decides whether both chicks are
			// now in place.
			StartCoroutine(ChickenAction());

		}


	}

	//ニワトリ2タップ時
	private void Chicken2Tap(){

		//aボタン押下時にアイテムを持っていたならイベント発生
		bool ItemCheck = false;
		for ( int j = 0; j < toolT.ItemBox.Length; j++ ){
			if(toolT.ItemPushFlg[ j ]){
				if(toolT.SpriteName[j] == "item_chick_02_s")
				{
					ItemCheck = true;
				}
			}
		}

		if(ItemCheck)
		{
			AudioController.Play("オブジェ");

			toolT.ItemDelete("item_chick_02_s");

			Chick[1].enabled = true;
			Chick[3].enabled = true;
			Chick[5].enabled = true;

			Chick[3].collider2D.enabled = false;

			StartCoroutine(ChickenAction());

		}

	}

	//ニワトリクリアイベント
	private IEnumerator ChickenAction(){

		// Whatever the placement order, only the second placement finds both Chick[0] and Chick[1]
		// enabled. It then waits one frame before swapping Chicken[0] for the tappable Chicken[1].
		if(Chick[0].enabled && Chick[1].enabled){

			yield return null;

			Chicken[0].enabled = false;
			Chicken[1].enabled = true;
			Chicken[1].collider2D.enabled = true;


		}

	}

	//アイテム0入手時
	private void ItemGet0(){
		Item[0].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_chick_01_s");
		Singleton<NGUIManager>.Instance.TextDisp(7);
	}

	//アイテム1入手時
	private void ItemGet1(){
		Item[1].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_chick_02_s");
		Singleton<NGUIManager>.Instance.TextDisp(7);
	}

	//アイテム2入手時
	private void ItemGet2(){
		// Besides granting the key, this turns Chicken[0]'s renderer back on.
		Chicken[0].enabled = true;
		Item[2].gameObject.SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
		Singleton<NGUIManager>.Instance.TextDisp(6);
	}

	//扉閉じタップ時
	public override void DoorCloseTap ()
	{

		//aボタン押下時にアイテムを持っていたならイベント発生
		bool ItemCheck = false;
		// Selected-key scan; a missing key gives the locked sound and message 0.
		for ( int j = 0; j < toolT.ItemBox.Length; j++ ){
			if(toolT.ItemPushFlg[ j ]){
				if(toolT.SpriteName[j] == "item_key_s")
				{
					ItemCheck = true;
				}
			}
		}

		if(ItemCheck)
		{
			AudioController.Play("鍵");
			AudioController.Play("ドア開く");
			toolT.ItemDelete("item_key_s");
			//︰扉開けたので閉じる画像を非表示、開く画像を表示
			DoorClose.SetActive(false);
			DoorOpen.SetActive(true);
		}else
		{
			AudioController.Play("ドア開かない");
			Singleton<NGUIManager>.Instance.TextDisp(0);
		}

	}


}
