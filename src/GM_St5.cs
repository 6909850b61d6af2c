/*
 * Runs a stage with a teapot close-up toggle, a plate that lifts to uncover its base, and a
 * three-digit dial lock. Start binds the tap handlers and records the plate's resting position so
 * that PlateUp can put the plate back. Each tenkey tap advances one digit from 0 to 9 with
 * wraparound and then compares all three digits against AnswerInt. A full match locks the buttons
 * and sets TenkeyClear, which DoorCloseTap checks before opening the door.
 */
using UnityEngine;

public class GM_St5 : GM_Base {

	/************************************************************

	 シーンオブジェクト

	***********************************************************/

	[SerializeField]
	private GameObject[] TeapotUpObj;
	[SerializeField]
	private GameObject Plate;
	[SerializeField]
	private GameObject PlateBase;
	[SerializeField]
	private GameObject Mask;
	[SerializeField]
	private SpriteRenderer PlateShadow;
	/// <summary>
	/// Resting local position of the plate, captured in Start; PlateUp restores it when lowering
	/// the plate.
	/// </summary>
	private Vector3 PlatePos;
	[SerializeField]
	private tk2dSprite[] TenkeyBtn;
	[SerializeField]
	private tk2dSprite[] Lamp;
	/// <summary>
	/// Set only on a full code match in TenkeyTap and read by DoorCloseTap.
	/// </summary>
	private bool TenkeyClear;

	/// <summary>
	/// Current digit for each button, all starting at 0; the index matches both TenkeyBtn and
	/// AnswerInt.
	/// </summary>
	private int[] SolveInt = new int[3];
	/// <summary>
	/// Target digits, compared position by position, so the code is 1, 4, 7 in button order.
	/// </summary>
	private int[] AnswerInt = new int[]{1,4,7};



	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();

		//TeapotUp
		gimmic_group.GetGimmicEvent("Teapot").DownEvent = TeapotUp;

		//TeapotChange
		gimmic_group.GetGimmicEvent("TeapotUp0").DownEvent = TeapotChange;
		gimmic_group.GetGimmicEvent("TeapotUp1").DownEvent = TeapotChange;

		//鍋の上
		gimmic_group.GetGimmicEvent("Pot").DownEvent = PotUp;

		//鍋のアップ
		gimmic_group.GetGimmicEvent("UpPot").DownEvent = PotNameUp;

		//像
		stage_group.GetGimmicEvent("Statue").DownEvent = StatueUp;

		//Plate
		gimmic_group.GetGimmicEvent("Plate").DownEvent = PlateUp;

		//PlateBase
		gimmic_group.GetGimmicEvent("PlateBase").DownEvent = PlateBaseUp;

		//Tenkey
		stage_group.GetGimmicEvent("Tenkey").DownEvent = TenkeyUp;

		//TenkeyBtn
		gimmic_group.GetGimmicEvent("TenkeyBtn0").DownEvent = TenkeyTap0;
		gimmic_group.GetGimmicEvent("TenkeyBtn1").DownEvent = TenkeyTap1;
		gimmic_group.GetGimmicEvent("TenkeyBtn2").DownEvent = TenkeyTap2;

		// Read before any PlateUp call can move the plate; otherwise the stored rest position
		// would be a lifted one.
		PlatePos = Plate.transform.localPosition;
	}



	/************************************************************

	 イベント

	***********************************************************/

	private void TeapotUp(){
		// The text appears only after TeapotChange has swapped in the second teapot object.
		if(!TeapotUpObj[0].activeSelf){
			NGUIManager.Instance.TextDisp(12);
		}
	}

	private void TeapotChange(){
		// Toggles between the two teapot objects, showing text when switching to index 1 and
		// closing it when switching back.
		if(TeapotUpObj[0].activeSelf){
			TeapotUpObj[0].SetActive(false);
			TeapotUpObj[1].SetActive(true);
			NGUIManager.Instance.TextDisp(12);
		}else{
			TeapotUpObj[0].SetActive(true);
			TeapotUpObj[1].SetActive(false);
			TextForcingClose();
		}
	}

	private void PotUp(){
	}

	private void PotNameUp(){
		NGUIManager.Instance.TextDisp(14);
	}

	private void StatueUp(){
	}

	private void PlateUp(){
		// The shadow's enabled state serves as the lowered flag. Lifting raises the plate by 1
		// unit and enables the base collider, so PlateBaseUp can only fire while the plate is up.
		if(PlateShadow.enabled){
			Vector3 pos = Plate.transform.localPosition;
			pos.y += 1f;
			Plate.transform.localPosition = pos;
			PlateBase.collider2D.enabled = true;
			PlateShadow.enabled = false;
			Mask.renderer.enabled = false;
		}else{
			Plate.transform.localPosition = PlatePos;
			PlateBase.collider2D.enabled = false;
			PlateShadow.enabled = true;
			Mask.renderer.enabled = true;
		}
	}


	private void PlateBaseUp(){
		NGUIManager.Instance.TextDisp(13);
	}

	private void TenkeyUp(){
	}

	private void TenkeyTap(int No){

		// Wraps the digit: tapping a 9 gives 10, which resets to 0, and the sprite then named "0"
		// is shown.
		SolveInt[ No ] ++;
		if( SolveInt[ No ] == 10 ){
			SolveInt[ No ] = 0;
		}
		TenkeyBtn[ No ].SetSprite( SolveInt[ No ].ToString() );

		// Counts positions matching AnswerInt; for example, {1,4,7} gives cnt 3, which equals the
		// length and clears the lock.
		int cnt = 0;
		for( int i = 0;i < SolveInt.Length;i ++ ){
			if( SolveInt[ i ] == AnswerInt[ i ] ){
				cnt ++;
			}
		}
		if( cnt == SolveInt.Length ){
			// Disabling every button collider freezes the digits once the code is solved.
			for(int i = 0;i < TenkeyBtn.Length;i++){
				TenkeyBtn[ i ].collider2D.enabled = false;
			}
			Lamp[0].SetSprite( "tenkey_lamp_clear" );
			Lamp[1].SetSprite( "tenkey_lamp_clear" );
			NGUIManager.Instance.TextDisp(60);
			TenkeyClear = true;
			AudioController.Play("正解");
		}else{
			AudioController.Play("テンキー");
		}

	}

	private void TenkeyTap0(){
		TenkeyTap( 0 );
	}

	private void TenkeyTap1(){
		TenkeyTap( 1 );
	}

	private void TenkeyTap2(){
		TenkeyTap( 2 );
	}

	public override void DoorCloseTap(){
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
