/*
 * Runs a stage whose main lock is a 2x4 sliding-tile puzzle drawn on two mirrored sprite sets,
 * plus a tilt-to-shake hint and a key-and-door finish. Start wires the tap handlers, records each
 * tile's home position, scrambles the board with random moves and moves the blank to a fixed slot
 * before turning on sound and clear checks. Every move goes through SlideMove, which keeps MovePic
 * and GMovePic indexed by grid slot and StateBlack pointing at the blank slot. A solved layout
 * starts ClearOk, which locks the buttons and reveals the key. The key opens the door, and tapping
 * the open door saves and fades to the Result scene.
 */
using UnityEngine;
using System.Collections;

public class GM_St19 : GM_Base {

	//アイテム画像
	[SerializeField]
	private GameObject[] Item;

	//使用位置
	[SerializeField]
	private GameObject[] Base;

	//ハートベース
	[SerializeField]
	private GameObject HintObj;

	//ハート
	[SerializeField]
	private SpriteRenderer HintPink;

	//ハートカウント
	[SerializeField]
	private tk2dSprite[] Hint;

	//︰額縁の絵
	[SerializeField]
	private GameObject[] Picture;

	//鍵
	[SerializeField]
	private SpriteRenderer[] Key;

	/// <summary>
	/// Stays false during the startup scramble so those moves play no sound and never run the clear
	/// check; Start sets it true as its last step.
	/// </summary>
	bool TapFlg = false;

	/// <summary>
	/// Gates shake counting in Update: BaseTap0 sets it, and the third counted shake clears it.
	/// </summary>
	bool ShakeFlg = false;

	//ボタン
	[SerializeField]
	private GameObject[] P;

	//パズル
	[SerializeField]
	private SpriteRenderer[] Puzzle;

	//パズルgood
	[SerializeField]
	private SpriteRenderer[] GPuzzle;

	//現在の黒色の位置番号
	private int StateBlack;

	//シェイク回数
	private int CheckCnt;

	//動かすスプライト格納
	private SpriteRenderer[] MovePic = new SpriteRenderer[8];

	//元の位置座標
	private Vector3[] PuzzlePos = new Vector3[8];

	/// <summary>
	/// Mirror of MovePic for the GPuzzle sprites; SlideMove swaps both arrays in the same way on
	/// every move, so the two boards keep the same layout.
	/// </summary>
	private SpriteRenderer[] GMovePic = new SpriteRenderer[8];

	//元の位置座標
	private Vector3[] GPuzzlePos = new Vector3[8];

	//ランダム番号配列
	private int[] RandomArry = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };

	//クリア番号配列1
	private int[] ClearArry0 = new int[] { 0, 1, 2, 3, 4, 5, 6, 7 };

	//クリア番号配列2
	private int[] ClearArry1 = new int[] { 7, 1, 2, 3, 4, 5, 6, 0 };

	//ゼロの移動できるルール
	private int[][] PuzzleRule = new int[][]{
		new int[]{1,4},
		new int[]{0,2,5},
		new int[]{1,3,6},
		new int[]{2,7},
		new int[]{0,5},
		new int[]{1,4,6},
		new int[]{2,5,7},
		new int[]{3,6},
	};

	//入れ替える方向指定
	private string[][] PuzzleDirection = new string[][]{
		new string[]{"right","bottom"},
		new string[]{"left","right","bottom"},
		new string[]{"left","right","bottom"},
		new string[]{"left","bottom"},
		new string[]{"top","right"},
		new string[]{"top","left","right"},
		new string[]{"top","left","right"},
		new string[]{"top","left"},
	};

	//移動する箇所が決まっているクリア補助
	private int[][] PuzzleFormat = new int[][]{
		new int[]{0},
		new int[]{0},
		new int[]{1,0},
		new int[]{2,1,0},
		new int[]{0},
		new int[]{4,0},
		new int[]{5,4,0},
		new int[]{6,5,4,0},
	};

	/// <summary>
	/// Starts true, so Update counts no shake until the device has first been tilted below -0.5 on
	/// x.
	/// </summary>
	bool ShakeCheckFlg = true;
	

	//初回起動時
	public override void Awake()
	{
		base.Awake();
	}

	//ゲーム開始時
	public override void Start()
	{
		base.Start();

		// ItemGet0 is where the P buttons' colliders are switched on, so picking up this item is
		// what makes the board tappable.
		gimmic_group.GetGimmicEvent("Puzzle5").DownEvent = ItemGet0;
		gimmic_group.GetGimmicEvent("Item2").DownEvent = ItemGet2;

		stage_group.GetGimmicEvent("HeartBase").DownEvent = HeartBaseUp;
		stage_group.GetGimmicEvent("Hint").DownEvent = HintUp;

		gimmic_group.GetGimmicEvent("Base0").DownEvent = BaseTap0;
		gimmic_group.GetGimmicEvent("Base1").DownEvent = BaseTap1;

		gimmic_group.GetGimmicEvent("P0").DownEvent = PBtn0;
		gimmic_group.GetGimmicEvent("P1").DownEvent = PBtn1;
		gimmic_group.GetGimmicEvent("P2").DownEvent = PBtn2;
		gimmic_group.GetGimmicEvent("P3").DownEvent = PBtn3;
		gimmic_group.GetGimmicEvent("P4").DownEvent = PBtn4;
		gimmic_group.GetGimmicEvent("P5").DownEvent = PBtn5;
		gimmic_group.GetGimmicEvent("P6").DownEvent = PBtn6;
		gimmic_group.GetGimmicEvent("P7").DownEvent = PBtn7;

		// Home positions are captured before any move; GPuzzle needs at least as many entries as
		// Puzzle, and neither may exceed the fixed length 8 of the position and MovePic arrays.
		for (int i = 0; i < Puzzle.Length; i++) {
			PuzzlePos[i] = Puzzle[i].transform.localPosition;
			GPuzzlePos[i] = GPuzzle[i].transform.localPosition;
			MovePic[i] = Puzzle[i];
			GMovePic[i] = GPuzzle[i];
		}

		// RandomArry holds 0..7 in order, so this pass places every tile back on its own home
		// position.
		for (int i = 0; i < Puzzle.Length; i++) {
			Puzzle[i].transform.localPosition = PuzzlePos[RandomArry[i]];
			GPuzzle[i].transform.localPosition = GPuzzlePos[RandomArry[i]];
		}

		// The scramble assumes the blank starts in slot 0.
		StateBlack = 0;

		// Only picks whose slot neighbours the blank move a tile; the rest return early from
		// SlideMove. The int overload of Random.Range excludes its upper bound, so keys run from 0
		// to 6.
		for (int i = 0; i < 2000; i++) {
			int NumKey = UnityEngine.Random.Range(0, RandomArry.Length - 1);

			//パズル移動イベント
			SlideMove(NumKey);
		}

		// Runs while TapFlg is still false, so these corrective moves are also silent and
		// unchecked.
		SlideFormat();

		TapFlg = true;

	}

	/// <summary>
	/// Walks the blank back to slot 0 along a fixed route unless it is in slot 7. Example:
	/// StateBlack 3 uses {2,1,0}; each listed slot neighbours the current blank, so the blank goes
	/// 3→2→1→0. Blank at 0 uses {0}, which is not its own neighbour, so nothing moves.
	/// </summary>
	private void SlideFormat() {

		//もしすでにパズルが揃っている場合
		if (StateBlack == RandomArry.Length - 1) {
			// A blank in slot 7 is left where it is.
			return;
		}

		//規則正しく動かす
		int[] NoArry = PuzzleFormat[StateBlack];

		for (int i = 0; i < NoArry.Length; i++) {
			SlideMove(NoArry[i]);
		}

		//ブラックを検索
		for (int i = 0; i < MovePic.Length; i++) {
			// Re-derives StateBlack from sprite names: the slot holding the sprite whose name ends
			// in "5" becomes the blank slot for all later moves.
			if (MovePic[i].name.Substring(MovePic[i].name.Length - 1) == "5") {
				StateBlack = i;
			}
		}

	}

	/// <summary>
	/// PBtn0 to PBtn7 each pass their own grid slot to SlideMove.
	/// </summary>
	private void PBtn0() {

		//パズル移動イベント
		SlideMove(0);

	}

	private void PBtn1() {

		//パズル移動イベント
		SlideMove(1);

	}

	private void PBtn2() {

		//パズル移動イベント
		SlideMove(2);

	}

	private void PBtn3() {

		//パズル移動イベント
		SlideMove(3);

	}

	private void PBtn4() {

		//パズル移動イベント
		SlideMove(4);

	}

	private void PBtn5() {

		//パズル移動イベント
		SlideMove(5);

	}

	private void PBtn6() {

		//パズル移動イベント
		SlideMove(6);

	}

	private void PBtn7() {

		//パズル移動イベント
		SlideMove(7);

	}

	//パズル移動イベント
	private void SlideMove(int No) {

		// No is the tapped slot in a 2x4 grid (0-3 top row, 4-7 bottom), and a move happens only
		// when the blank slot is listed in PuzzleRule[No]. Example: blank at 5, tap 6;
		// PuzzleRule[6] is {2,5,7}, so In becomes 5, the two sprites trade places, and the blank
		// is now at 6.
		bool Check = false;

		//移動するスプライトから見た黒色のスプライトを指定
		int[] ruleInt = PuzzleRule[No];

		//移動する際の方向
		string[] DiectionName = PuzzleDirection[No];

		int In = 0;

		string Name = string.Empty;

		for (int i = 0; i < ruleInt.Length; i++) {
			if (ruleInt[i] == StateBlack) {
				Check = true;
				In = ruleInt[i];
				Name = DiectionName[i];
			}
		}

		if (!Check) {
			return;
		}

		// The on-screen positions are swapped first, then the array entries.
		Vector3 Pos = MovePic[No].transform.localPosition;

		//移動 Pos MoveP
		MovePic[No].transform.localPosition = MovePic[In].transform.localPosition;
		MovePic[In].transform.localPosition = Pos;

		//スプライト差し替え
		SpriteRenderer Sp = MovePic[No];
		// Swapping the entries keeps MovePic indexed by grid slot, which the next move's neighbour
		// lookup and ClerCheck both depend on.
		MovePic[No] = MovePic[In];
		MovePic[In] = Sp;

		Vector3 GPos = GMovePic[No].transform.localPosition;

		//移動 Pos MoveP
		GMovePic[No].transform.localPosition = GMovePic[In].transform.localPosition;
		GMovePic[In].transform.localPosition = GPos;

		//スプライト差し替え
		SpriteRenderer GSp = GMovePic[No];
		GMovePic[No] = GMovePic[In];
		GMovePic[In] = GSp;

		//現在の黒色の位置番号
		StateBlack = No;

		//タップのみ音を鳴らす
		if (TapFlg) {
			// Taps reach here only after Start has finished, so every player move plays the sound
			// and is checked for a win.
			AudioController.Play("スライド");
			ClerCheck();
		}

	}

	//クリア判定
	private void ClerCheck() {

		// Reads the number in each slot's sprite name from its seventh character on and counts
		// matches against both target orders. ClearArry1 differs from ClearArry0 only in having 0
		// and 7 swapped, so either layout counts as solved. int.Parse throws if that name tail is
		// not a number.
		int OkInt = 0;

		int OkInt2 = 0;

		for (int i = 0; i < MovePic.Length; i++) {
			if(ClearArry0[i] == int.Parse(MovePic[i].name.Substring(6))){
				OkInt++;
			}
			if(ClearArry1[i] == int.Parse(MovePic[i].name.Substring(6))){
				OkInt2++;
			}
		}

		//期待したプレハブの場所ならカウンターアップ
		if (OkInt == MovePic.Length || OkInt2 == MovePic.Length) {
			StartCoroutine(ClearOk());
		}

	}

	//︰クリア後の挙動
	private IEnumerator ClearOk() {

		//︰全ボタンの当たり判定OFF
		for (int i = 0; i < P.Length; i++) {
			// Turning off every button collider stops further moves, so the solved board cannot be
			// changed and later taps cannot start ClearOk again.
			P[i].collider2D.enabled = false;
		}

		//鍵
		Key[0].renderer.enabled = true;
		Key[1].renderer.enabled = true;

		// diff starts at 0, so the loop always runs at least one frame.
		float starttime = Time.timeSinceLevelLoad;
		float diff = (Time.timeSinceLevelLoad - starttime);
		float interval = 1f;

		AudioController.Play("オブジェ");

		// Mathf.Lerp clamps t to 1, so a last frame that overshoots 1 s still lands exactly on -40
		// degrees; for example, at 0.5 s both frames sit at -20.
		while (diff <= interval)
		{
			diff = (Time.timeSinceLevelLoad - starttime);
			float rote = Mathf.Lerp(0f,-40f,diff/interval);
			Picture[0].transform.localRotation = Quaternion.Euler(0, 0, rote);
			Picture[1].transform.localRotation = Quaternion.Euler(0, 0, rote);
			yield return null;
		}
		
		// The key becomes tappable only after the rotation has finished.
		Key[0].collider2D.enabled = true;

	}

	//額縁ボタンタップ時
	public override void Picture1Up ()
	{


	}

	/// <summary>
	/// Counts shakes with hysteresis, and only while the Hint view is open and ShakeFlg is set. A
	/// count needs acc.x above 0.5 while disarmed, and the counter re-arms only when acc.x drops
	/// below -0.5, so holding the device tilted counts once.
	/// </summary>
	private void Update(){
		//ヒントイベント終了していない、ハートベース上がっている場合
		if(GimmicName == "Hint" && ShakeFlg){
			Vector3 acc = Input.acceleration;

			if(acc.x > 0.5f && !ShakeCheckFlg){

				CheckCnt++;
				ShakeCheckFlg = true;
				AudioController.Play("テンキー");
				Singleton<NGUIManager>.Instance.TextDisp(53);

				// Each of the first three shakes reveals one hint digit on a pair of mirrored
				// sprites (0/3, 1/4, 2/5); the third also stops counting.
				if(CheckCnt == 1){
					Hint[0].SetSprite("up_hint_2");
					Hint[3].SetSprite("up_hint_2");
				}

				if(CheckCnt == 2){
					Hint[1].SetSprite("up_hint_1");
					Hint[4].SetSprite("up_hint_1");
				}

				if(CheckCnt == 3){
					Hint[2].SetSprite("up_hint_6");
					Hint[5].SetSprite("up_hint_6");
					ShakeFlg = false;
				}

			}

			if(acc.x < -0.5f && ShakeCheckFlg){
				ShakeCheckFlg = false;
			}

		}

	}

	/// <summary>
	/// Acts only if a selected inventory slot holds item_puzzle_s. On success the item is consumed,
	/// the base is swapped, the heart is shown and shake counting starts; otherwise message 55 is
	/// shown.
	/// </summary>
	private void BaseTap0(){

		//aボタン押下時にアイテムを持っていたならイベント発生
		bool ItemCheck = false;
		// ItemPushFlg and SpriteName are indexed with ItemBox's length, so both must be at least
		// that long.
		for ( int j = 0; j < toolT.ItemBox.Length; j++ ){
			if(toolT.ItemPushFlg[ j ]){
				if(toolT.SpriteName[j] == "item_puzzle_s")
				{
					ItemCheck = true;
				}
			}
		}

		if(ItemCheck)
		{
			Singleton<NGUIManager>.Instance.ItemDelete("item_puzzle_s");
			Base[0].SetActive(false);
			Base[1].SetActive(true);
			HintPink.enabled = true;
			HintObj.SetActive(true);
			ShakeFlg = true;
		}else
		{
			Singleton<NGUIManager>.Instance.TextDisp(55);
		}

	}

	private void BaseTap1(){


	}

	//︰ハートベース
	private void HeartBaseUp(){


	}

	//︰ヒント
	private void HintUp(){


	}

	//アイテム0入手時
	private void ItemGet0(){
		// Hides both views of the item, grants item_puzzle_s and enables every puzzle button.
		Item[0].SetActive(false);
		Item[1].SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_puzzle_s");
		Singleton<NGUIManager>.Instance.TextDisp(54);

		//︰パズル押下可能
		for (int i = 0; i < P.Length; i++) {
			P[i].collider2D.enabled = true;
		}

	}

	//アイテム2入手時
	private void ItemGet2(){
		// Grants the key that DoorCloseTap checks for and consumes.
		Item[2].SetActive(false);
		Item[3].SetActive(false);
		Singleton<NGUIManager>.Instance.ItemGet("item_key_s");
		Singleton<NGUIManager>.Instance.TextDisp(6);
	}

	//扉閉じタップ時
	public override void DoorCloseTap ()
	{
		//aボタン押下時にアイテムを持っていたならイベント発生
		bool ItemCheck = false;
		// Same selected-item scan as BaseTap0, here for the key.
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
			// The key is removed through toolT here, unlike BaseTap0, which removes its item
			// through NGUIManager.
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

	public override void DoorOpenTap(){


		//︰セーブ処理
		GameObject.Find("SavetoSaver").SendMessage("StageSave");


		// FeadBG is reset to white at alpha 0, so the fade in AllClearAnime starts from fully
		// transparent.
		FeadBG.color = new Color(1f,1f,1f,0f);

		//︰全クリア演出とResult画面への切り替え
		StartCoroutine(AllClearAnime());



	}

	//最終クリア演出
	private IEnumerator AllClearAnime ()
	{

		FeadCollider.SetActive(true);

		FeadBG.SetActive(true);

		float starttime = Time.timeSinceLevelLoad;
		float diff = (Time.timeSinceLevelLoad - starttime);
		float interval = 1.5f;

		// Alpha ramps from 0 to 1 over 1.5 s, for example 0.5 at 0.75 s, and the Result scene
		// loads only after the loop ends.
		while (diff <= interval)
		{
			diff = (Time.timeSinceLevelLoad - starttime);
			float alpha = Mathf.Lerp(0f,1f,diff/interval);
			FeadBG.SetColor(alpha);
			yield return null;
		}
		Application.LoadLevel("Result");

		yield break;
	}

}
