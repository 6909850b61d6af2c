/*
 * Runs a stage with two puzzles. Tapping the wheel sets Lockflg, after which Update slides the two
 * partitions sideways by device tilt every frame until the first one reaches its left limit, then
 * hides both. Text from the input field arrives through OnAnswerInput and is trimmed into
 * ClearString. TenkeyBtnPush then grades it against AnswerString, and only a match sets
 * TenkeyClear, which DoorCloseTap requires. Start also places the input prefab at DisplayObj's
 * screen position, so the UI camera's field sits over that world object.
 */
using System;
using UnityEngine;
using System.Collections;

public class	GM_St11	:	GM_Base
{

		[SerializeField]
		private		SpriteRenderer[]		Partaion;
		[SerializeField]
		private		SpriteRenderer[]		Wheel;
		[SerializeField]
		private		GameObject		Hint;

		/// <summary>
		/// Set by WheelTap and cleared by Update once the partitions are gone; while it is set,
		/// HintUp keeps giving its hint.
		/// </summary>
		private		bool	Lockflg;
		[SerializeField]
		private		Camera			ui_camera;							//UI側のカメラ

		[SerializeField]
		private		Camera			view_camera;						//表示カメラ
	
		[SerializeField]
		private		Transform		DisplayObj;							//表示対象オブジェクト
//テンキー
	

		[SerializeField]
		private		GameObject		InputText;			//Prefab
		[SerializeField]
		private		UIInput			UIInputText;		//UIInputコンポーネントがあるオブジェクト

		[SerializeField]
		private		UILabel			Answer;

		private		string			ClearString=string.Empty;
		private		bool				TenkeyClear;
	
		[SerializeField]
		private		GameObject		Tenkey;
		[SerializeField]
		private		SpriteRenderer			TenkeyBtn;

		[SerializeField]
		private		tk2dSprite[]			TenkeyLamp;

		//正解文字
		private		string[] AnswerString={"kutibiru","KUTIBIRU","KuTiBiRu","くちびる","クチビル","唇"};



		//回
		public override void Awake ()
		{
						base.Awake ();
		}

		//開始
		public override void Start ()
		{
						base.Start ();

						stage_group.GetGimmicEvent ("Partaion").DownEvent = PartaionUp;
						stage_group.GetGimmicEvent ("Hint").DownEvent = HintUp;
			
						stage_group.GetGimmicEvent ("Tenkey").DownEvent = TenkeyUp;
		
						gimmic_group.GetGimmicEvent ("TenkeyBtn").DownEvent = TenkeyBtnPush;
			
				
						gimmic_group.GetGimmicEvent ("Wheel0").DownEvent = WheelTap;
		

		
		


							// テンキーオブジェクトをスクリーンに映るように3次元上の位置を調整
						Vector3 screenPos = view_camera.WorldToScreenPoint (DisplayObj.position);							// スクリーン座標から3次元座標へ
						Vector3 worldPos = ui_camera.ScreenToWorldPoint (screenPos);												// 取得したz値が0になっているので、適当な値を再代入
						worldPos.z = 0;																																											// テンキーオブジェクトを移動
						InputText.transform.position = worldPos;
						// The field starts hidden; TenkeyUp shows it and GimmicUnDisp hides it
						// again.
						InputText.SetActive (false);
		}

		private void TenkeyBtnPush()	
		{
						StartCoroutine (ClearCheck ());
		}

	
		/// <summary>
		/// Grades ClearString, where any exact match in AnswerString counts. A wrong entry shows
		/// message 59 and the error lamps, then empties the stored text, the label and the input
		/// field so the next try starts blank.
		/// </summary>
		private		IEnumerator	ClearCheck()
		{
			
			
						//SEテンキー
						AudioController.Play ("テンキー");
			
			
			
						TenkeyBtn.enabled = true;
						// The button's collider stays off during the 0.25 s flash, which keeps a
						// second grading from starting.
						TenkeyBtn.collider2D.enabled = false;

			
						bool ok=false;
						for(int i=0;i<AnswerString.Length;i++)
						{
								if(AnswerString[i]==ClearString)
								{
										ok=true;
								}
						}
			
						if(ok)
						{
							//SE正解
							AudioController.Play ("正解");

								// Success turns off the keypad's and the input's colliders. The
								// lamps keep the clear sprite because the reset below is skipped.
								Tenkey.collider2D.enabled = false;
								TenkeyLamp[0].SetSprite("tenkey_lamp_clear");
								TenkeyLamp[1].SetSprite("tenkey_lamp_clear");
								UIInputText.collider2D.enabled=false;
								TenkeyClear=true;
								Singleton<NGUIManager>.Instance.TextDisp(60);
						}
						else
						{
							//SE不正解
							AudioController.Play ("不正解");

								Singleton<NGUIManager>.Instance.TextDisp(59);
								TenkeyLamp[0].SetSprite("tenkey_lamp_error");
								TenkeyLamp[1].SetSprite("tenkey_lamp_error");
								ClearString=string.Empty;
								Answer.text =string.Empty;
								UIInputText.value =string.Empty;
						}
			
						yield return	new  WaitForSeconds(0.25f);

						TenkeyBtn.enabled = false;

						// After an unsolved attempt, the button is re-enabled and the lamps return
						// to blank once the flash ends.
						if(!TenkeyClear)
						{
								TenkeyBtn.collider2D.enabled = true;
								TenkeyLamp[0].SetSprite("tenkey_lamp_blanc");
								TenkeyLamp[1].SetSprite("tenkey_lamp_blanc");
						}

		}
	
		private void PartaionUp()
		{

		}
		private void WheelTap()
		{
						// Swaps the wheel visuals, shows message 32 and arms the partition motion
						// in Update.
						Wheel [0].SetActive (false);
						Wheel [1].enabled = true;
						Singleton<NGUIManager>.Instance.TextDisp (32);
						Lockflg = true;
		}

	
		void Update()
		{
						// Partitions move only while StageState is 1, the wheel has been tapped
						// and no gimmick close-up is open. The clip restarts whenever it has
						// stopped, so it loops for as long as these conditions hold.
						if (toolB.StageState == 1) {
								if (Lockflg) {
										if (!Singleton<NGUIManager>.Instance.gimmic_up_flg) {
			
												if (!AudioController.IsPlaying ("パーテーション")) {
														AudioController.Play ("パーテーション");
												}
			
			
			
			
			
												//加速度取得、移動込みスピード上げる
												Vector3	accel = Input.acceleration;
			
												Vector3	pnum1 = Partaion [0].transform.localPosition;
												Vector3	pnum2 = Partaion [1].transform.localPosition;
			
			
			
			
												// Tilt is scaled to a per-frame step with no time
												// factor. For example, accel.x = -0.5 moves both
												// partitions 0.05 left each frame, so partition 0
												// goes from its right limit 1.4 to -2.0 in 68
												// frames.
												float	numX = accel.x / 10.0f;
			
												pnum1.x = pnum1.x + numX;
												pnum2.x = pnum2.x + numX;
			
												//位置調整
												pnum1.x = Mathf.Clamp (pnum1.x, -2.0f, 1.4f);
												pnum2.x = Mathf.Clamp (pnum2.x, -5.2f, -1.8f);
											
												Partaion [0].transform.localPosition = pnum1;
												Partaion [1].transform.localPosition = pnum2;
			
												// Clamp returns exactly -2.0 at the left limit, so
												// this equality holds once the first partition is
												// pushed that far. Both partitions then vanish and
												// the motion stops for good.
												if (pnum1.x == -2.0f) {
														Partaion [0].gameObject.SetActive (false);
														Partaion [1].gameObject.SetActive (false);
														//LockFlgをfalseにする
														Lockflg = false;
												}
										}
								}
						}
		}




		/// <summary>
		/// Gives the hint only while the second partition is still shown or the motion is armed.
		/// </summary>
		private void HintUp()
		{
						if (Partaion [1].gameObject.activeSelf || Lockflg) {
								Singleton<NGUIManager>.Instance.TextDisp (31);
						}
		}


		private	void	TenkeyUp(){
						InputText.SetActive(true);			// テンキーオブジェクトを表示

		}


		public	void	GimmicUnDisp(){

						InputText.SetActive(false);
	
		
		}


		/// <summary>
		/// Receives the input field's text. Only trailing newlines and half- and full-width spaces
		/// are trimmed, so leading spaces still cause a mismatch. While the puzzle is unsolved, any
		/// shown text is also closed.
		/// </summary>
		public void OnAnswerInput(string text)
		{
						ClearString = text.TrimEnd('\n'					// 入力欄の文字列末端の改行文字を取り除く
				                         ,' '			// 半角スペース
				                         ,'　'			// 全角スペース
				                          );
						if (!TenkeyClear) {
								TextForcingClose ();
						}
		}

		/// <summary>
		/// The door opens on the solved password alone; no inventory item is needed or consumed
		/// here.
		/// </summary>
		public override void DoorCloseTap ()
		{
						if (TenkeyClear) {
								AudioController.Play ("ドア開く");
								//ドアオブジェクト消す
								DoorClose.SetActive(false);
								//ドア開いてる画像表示
								DoorOpen.SetActive(true);
						} else {
								//SE開かない音
								AudioController.Play ("ドア開かない");
								Singleton<NGUIManager>.Instance.TextDisp (0);
						}
		}
}
