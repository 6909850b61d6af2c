/*
 * Runs a stage with a four-button keypad and three rotatable picture frames. Each keypad press is
 * handled by the TenkeyTap coroutine, which records one digit per press. After four digits it
 * compares them with the answer, then either locks the keypad as solved or resets with an error
 * lamp. Frame taps rotate a frame and its mirrored copy through four angles, and DoorCloseTap
 * opens the door only once the keypad is solved.
 */
using UnityEngine;
using System.Collections;

public class GM_St3 : GM_Base {

	/// <summary>
	/// The keypad's own collider, switched off once the code is solved.
	/// </summary>
	[SerializeField]
	private GameObject Tenkey;

	//テンキー
	[SerializeField]
	private SpriteRenderer[] TenkeyBtn;

	//額縁
	[SerializeField]
	private SpriteRenderer[] Picture;

	//ランプ
	[SerializeField]
	private tk2dSprite[] Lamp;

	//回答数
	private int SolveCnt = 0;

	//解答配列
	private string[] SolveString = new string[]{
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
	};

	//正解
	private string[] AnswerString = new string[]{
		"0",
		"0",
		"2",
		"0",
	};

	//回転配列
	private int[] RoteInt = new int[]{
		0,
		270,
		180,
		90,
	};

	//回転カウンター
	int[] RoteCnt = new int[]{
		3,
		2,
		1,
	};

	//テンキークリア
	bool TenkeyClear = false;

	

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
		gimmic_group.GetGimmicEvent("PictureUp0").DownEvent = PictureUpTap0;
		gimmic_group.GetGimmicEvent("PictureUp1").DownEvent = PictureUpTap1;
		gimmic_group.GetGimmicEvent("PictureUp2").DownEvent = PictureUpTap2;

		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;
		gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyTap0;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyTap1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyTap2;
		gimmic_group.GetGimmicEvent("TenkeyBtn3").DownEvent = TenkeyTap3;

	}

	//テンキー
	private void TenkeyUp(){

	}

	//︰テンキー
	private IEnumerator TenkeyTap(int No){

		// All keys are disabled and any text is closed before the 0.25 s flash, so presses are
		// recorded one at a time and in order.
		AudioController.Play("テンキー");
		TenkeyBtn[No].renderer.enabled = true;

		for(int i = 0; i < TenkeyBtn.Length;i++){
			TenkeyBtn[i].collider2D.enabled = false;
		}

		TextForcingClose();

		yield return new WaitForSeconds(0.25f);
		TenkeyBtn[No].renderer.enabled = false;

		//解答につめる
		SolveString[SolveCnt] = No + "";

		// After four presses the entries are compared; the code that clears is 0, 0, 2, 0.
		SolveCnt++;

		//回答がいっぱい
		if(SolveCnt == SolveString.Length){

			//クリア判定
			int ClearNum = 0;

			for(int i = 0; i < TenkeyBtn.Length; i++){
				if(SolveString[i] == AnswerString[i]){
					ClearNum++;
				}
			}

			//クリア
			if(ClearNum == AnswerString.Length){
				// On success the keys are never re-enabled, because the block below is skipped.
				Tenkey.collider2D.enabled = false;
				Lamp[0].SetSprite("tenkey_lamp_clear");
				Lamp[1].SetSprite("tenkey_lamp_clear");
				Singleton<NGUIManager>.Instance.TextDisp(60);
				AudioController.Play("正解");
				TenkeyClear = true;
			}
			//不正解
			else{
				// A wrong code clears all four entries, so entry restarts from the first digit.
				SolveCnt = 0;

				for(int i = 0; i < SolveString.Length; i++){
					SolveString[i] = string.Empty;
				}
				Singleton<NGUIManager>.Instance.TextDisp(59);
				Lamp[0].SetSprite("tenkey_lamp_error");
				Lamp[1].SetSprite("tenkey_lamp_error");
				AudioController.Play("不正解");
			}

		}

		//︰クリアしたらパーツ押下を戻さない
		if(!TenkeyClear){

			//︰不正解ライトだった場合ライトを元に戻す
			if(Lamp[0].GetCurrentSpriteDef().name == "tenkey_lamp_error"){
				// The error lamp is held for 1 s before returning to blank, and the keys stay
				// disabled through that wait.
				yield return new WaitForSeconds(1f);
				Lamp[0].SetSprite("tenkey_lamp_blanc");
				Lamp[1].SetSprite("tenkey_lamp_blanc");
			}

			for(int i = 0; i < TenkeyBtn.Length;i++){
				TenkeyBtn[i].collider2D.enabled = true;
			}

		}


	}

	private void TenkeyTap0(){

		StartCoroutine(TenkeyTap(0));
	}

	private void TenkeyTap1(){

		StartCoroutine(TenkeyTap(1));

	}

	private void TenkeyTap2(){

		StartCoroutine(TenkeyTap(2));

	}

	private void TenkeyTap3(){

		StartCoroutine(TenkeyTap(3));

	}

	//額縁
	private void PictureUpTap(int No){

		AudioController.Play("額縁");

		// The counter steps through 0-3 to index RoteInt. Example: frame 0 starts at 3 (90°), one
		// tap wraps it to 0 (0°), and the next gives 270°. The frame at No+3 is rotated to the
		// same angle.
		RoteCnt[No]++;

		if(RoteCnt[No] == RoteInt.Length){
			RoteCnt[No] = 0;
		}

		Picture[No].transform.localRotation = Quaternion.Euler(0,0,RoteInt[RoteCnt[No]]);
		Picture[No + 3].transform.localRotation = Quaternion.Euler(0,0,RoteInt[RoteCnt[No]]);

	}

	private void PictureUpTap0(){
		PictureUpTap(0);
	}

	private void PictureUpTap1(){
		PictureUpTap(1);
	}

	private void PictureUpTap2(){
		PictureUpTap(2);
	}

	//扉閉じタップ時
	public override void DoorCloseTap ()
	{

		// Opens only after the keypad code has been solved.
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
