/*
 * Runs a stage built around three colored lamp counters and an aquarium. Each lamp tap advances
 * its color's counter in LampTap, which recolors the lamp rows. When the counters read 1, 2 and 3,
 * it locks the bar and starts TenkeyAquarium, which moves the view and triggers the aquarium
 * objects. Tapping the aquarium plays AquariumAnimation, which steps through AquariumsAnime frames
 * behind a fade. Using the anchor on the picture starts PictureFall, AnimationEnd turns on the
 * bar's collider, and the yacht pickup is traded for the door key.
 */
using UnityEngine;
using System.Collections;


public class	GM_St12	:	GM_Base
{
		[SerializeField]
		private		GameObject[]		Item;
		[SerializeField]
		private		SpriteRenderer[]		Anchor;
		[SerializeField]
		private		SpriteRenderer[]		aquariumUp;
		[SerializeField]
		private		GameObject		Aquariums;
		[SerializeField]
		private		GameObject[]		AquariumsAnime;
		[SerializeField]
		private		SpriteRenderer[]		Fead;
		[SerializeField]
		private		Animation		Picture1;
		[SerializeField]
		private		GameObject		Bar;
		[SerializeField]
		private		GameObject[]		BarLamp;
		[SerializeField]
		private		SpriteRenderer[]		RedLamp;
		[SerializeField]
		private		SpriteRenderer[]		PurpleLamp;
		[SerializeField]
		private		SpriteRenderer[]		GreenLamp;
		[SerializeField]
		private		GameObject		AquariumKey;

		private		bool	TenkeyClear;

		/// <summary>
		/// Tap count per color, in the order red, purple, green. Each count runs from 0 to 4 and
		/// wraps back to 0 on the fifth tap.
		/// </summary>
		private		int[]	LampCnt=new int[3];
		/// <summary>
		/// Target counts per color; the puzzle clears when red is 1, purple is 2 and green is 3 at
		/// the same time.
		/// </summary>
		private		int[]	LampClearInt={1,2,3};


		/// <summary>
		/// White marks an unlit lamp; the three colors below are the lit colors for each counter.
		/// </summary>
		private		Color		White=new Color(1.0f,1.0f,1.0f,1.0f);
		private		Color		Red=new Color(0.843f,0.086f,0.16f,1.0f);
		private		Color		Purple=new Color(0.635f,0.196f,0.772f,1.0f);//A232C5
		private		Color		Green=new Color(0.109f,0.741f,0.149f,1.0f);	//1CBD27

		//水槽ようここから

		[SerializeField]
		private		GameObject		Shelf;
		[SerializeField]
		private		GameObject		Aquarium;

		/// <summary>
		/// Index of the aquarium frame currently shown. It persists, so once every frame has
		/// played, a later run of AquariumAnimation skips the frame loop.
		/// </summary>
		private		int		cnt;

		//回
		public override void Awake ()
		{
						base.Awake ();
		}
		
		//開始
		public override void Start ()
		{
						base.Start ();

						gimmic_group.GetGimmicEvent ("Item0").DownEvent = ItemGet0;
						gimmic_group.GetGimmicEvent ("Item1").DownEvent = ItemGet1;
						gimmic_item_group.GetGimmicEvent ("Item2").DownEvent = ItemGet2;
						gimmic_group.GetGimmicEvent ("Anchor").DownEvent = AnchorUp;
						gimmic_group.GetGimmicEvent ("PictureUp1").DownEvent = PictureUp1Tap;
					
						gimmic_group.GetGimmicEvent ("Aquariums").DownEvent = AquariumAnimeStart;


						stage_group.GetGimmicEvent("Bar").DownEvent=BarUp;

						gimmic_group.GetGimmicEvent("Lamp0").DownEvent=LampTap0;
						gimmic_group.GetGimmicEvent("Lamp1").DownEvent=LampTap1;
						gimmic_group.GetGimmicEvent("Lamp2").DownEvent=LampTap2;

		}

		/// <summary>
		/// Lamp i and lamp i+4 are lit together, so a count of up to 4 reaches index 7. For
		/// example, red at 2 lights indices 0, 1, 4 and 5. A fifth tap from 4 resets the count to 0
		/// and paints the row white.
		/// </summary>
		private		void LampTap(int	No)
		{
						//SEテンキー
						AudioController.Play ("テンキー");
						LampCnt [No]++;
						if (LampCnt [No] == 5) {
								LampCnt [No] = 0;
								if (No == 0) {
										for (int i=0; i<RedLamp.Length; i++) {
												RedLamp [i].color = White;
										}
								}
								if (No == 1) {
										for (int i=0; i<RedLamp.Length; i++) {
												PurpleLamp [i].color = White;
										}
								}
								if (No == 2) {
										for (int i=0; i<RedLamp.Length; i++) {
												GreenLamp [i].color = White;
										}
								}
						}
						// Lit lamps are only repainted, never cleared, until the wrap-around, so
						// going up one count just adds the next pair.
						if (No == 0) {
								for (int i=0; i<LampCnt[No]; i++) {
										RedLamp [i].color = Red;
										RedLamp [i + 4].color = Red;
								}
						}
						if (No == 1) {
								for (int i=0; i<LampCnt[No]; i++) {
										PurpleLamp [i].color = Purple;
										PurpleLamp [i + 4].color = Purple;
								}
						}
						if (No == 2) {
								for (int i=0; i<LampCnt[No]; i++) {
										GreenLamp [i].color = Green;
										GreenLamp [i + 4].color = Green;
								}
						}
						// Checked after every tap, so the puzzle clears the moment all three
						// counts match, whatever order they were set in.
						int	clearnum=0;
						for (int i=0; i<LampCnt.Length; i++) {
								if (LampCnt [i] == LampClearInt [i]) {
										clearnum++;
								}
						}
		
						if (clearnum == LampClearInt.Length) {
								// Locks the bar and its lamps so the counts can no longer change
								// after clearing.
								Bar.collider2D.enabled=false;
								for(int i=0;i<BarLamp.Length;i++)
								{
										BarLamp[i].collider2D.enabled=false;
								}
								TenkeyClear=true;
								//SE正解
								AudioController.Play ("正解");
								StartCoroutine(TenkeyAquarium ());


						}

		}

		/// <summary>
		/// Closes the view and steps right twice. It then sends ButtonDown to the shelf, the
		/// aquarium and the aquarium group in turn, and shows message 66 with its close button
		/// hidden.
		/// </summary>
		private	IEnumerator  TenkeyAquarium()
		{
				toolB.UpCloseBtn.SetActive(false);
				yield return	new  WaitForSeconds(1.0f);
				Singleton<NGUIManager>.Instance.GimmicUnDisp();
				toolB.StageArrow("RightBtn");
				toolB.StageArrow("RightBtn");
				Shelf.SendMessage("ButtonDown");
				Aquarium.SendMessage("ButtonDown");
				Aquariums.SendMessage("ButtonDown");
				AudioController.Play("ファン");
				Singleton<NGUIManager>.Instance.TextDisp(66);
				toolB.TextCloseBtn.SetActive(false);
		}


		
		private void LampTap0()
		{
				LampTap (0);
		}

		private void LampTap1()
		{
				LampTap (1);
		}


		private void LampTap2()
		{
				LampTap (2);
		}

		private void AnchorUp()
		{
						TextForcingClose();
		}

		private		void AquariumAnimeStart()
		{
				StartCoroutine(AquariumAnimation());
		

		}

		/// <summary>
		/// Menu and hint are disabled after the first half second and are re-enabled only after the
		/// last frame has been shown.
		/// </summary>
		private		IEnumerator	AquariumAnimation()
		{
				
				AudioController.Play ("水槽");
				yield return	new  WaitForSeconds(0.5f);
				
				toolT.MenuBtn.collider2D.enabled=false;
				toolT.BtnHint.collider2D.enabled=false;
				
				yield return	new  WaitForSeconds(0.5f);
				
				toolB.Text.gameObject.SetActive(false);
				toolB.UpCloseBtn.SetActive(false);
			
				// With N frames this runs N-1 transitions. Each waits 1.5 s, fades Fead[0] in over
				// 0.5 s, swaps frame cnt for cnt+1 while the screen is covered, then fades out. An
				// extra clip plays on the first two transitions.
				while(cnt<AquariumsAnime.Length-1)
				{
						yield return	new  WaitForSeconds(1.5f);
						yield return	StartCoroutine(AquarFeadIn(0));AquariumsAnime[cnt].SetActive(false);
						AquariumsAnime[cnt+1].SetActive(true);
						if(cnt==0){
								AudioController.Play ("ファン");
						}
						if(cnt==1){
								AudioController.Play ("ファン");
						}
						yield	return	StartCoroutine(AquaFeadOut(0));
						cnt++;
				}
				toolT.MenuBtn.collider2D.enabled=true;
				toolT.BtnHint.collider2D.enabled=true;


		}
		/// <summary>
		/// Alpha follows time since level load rather than frame count; for example, 0.25 s in
		/// gives 0.5. The loop makes one more pass after diff exceeds 0.5, and Lerp clamps its
		/// factor, so the last value set is exactly 1.
		/// </summary>
		public	virtual	IEnumerator	AquarFeadIn(int		no	){
				float	starttime=	Time.timeSinceLevelLoad;
				float	diff=Time.timeSinceLevelLoad-starttime;
				float	interval=	0.5f;
				while(diff<=interval){
						diff=Time.timeSinceLevelLoad-starttime;
						float 	alpha=	Mathf.Lerp(0.0f,1.0f	,	diff/	interval);
						Fead[	no	].SetColor(alpha);
						yield	return null;
			
				}
		}
		
		/// <summary>
		/// Mirrors AquarFeadIn, with alpha falling from 1 and ending at exactly 0.
		/// </summary>
		public	virtual	IEnumerator	AquaFeadOut(int		no	){
				float	starttime=	Time.timeSinceLevelLoad;
				float	diff=Time.timeSinceLevelLoad-starttime;
				float	interval=	0.5f;
				while(diff<=interval){
						diff=Time.timeSinceLevelLoad-starttime;
						float 	alpha=	Mathf.Lerp(1.0f,0.0f	,	diff/	interval);
						Fead[	no	].SetColor(alpha);
						yield	return null;
			
				}
		}

		public override void Picture1Up ()
		{
					
	
		}

		/// <summary>
		/// Works only when a selected inventory slot holds the anchor, which is consumed. The two
		/// extra anchor sprites are then shown and the picture starts to fall.
		/// </summary>
		private	void PictureUp1Tap()
		{
						bool	onFlg=false;
						for (int i = 0; i < toolT.ItemBox.Length; i++) {
								if (toolT.ItemPushFlg [i]) {
										if (toolT.SpriteName [i] == "item_anchor_s") {
												onFlg = true;
										}
								}
						}
						if (onFlg) {
								Anchor [2].enabled=true;
								Anchor [3].enabled=true;
								toolT.ItemDelete ("item_anchor_s");
								Singleton<NGUIManager>.Instance.TextDisp (33);
								StartCoroutine (PictureFall ());
						}
		}
		
		/// <summary>
		/// Hides the text's close button. After a second it also hides the text and both arrow
		/// buttons, then plays Picture1 one frame later.
		/// </summary>
		private IEnumerator PictureFall ()
		{
				toolB.TextCloseBtn.SetActive(false);
				yield return	new  WaitForSeconds(1.0f);
				Singleton<NGUIManager>.Instance.TextUnDisp ();
				toolB.LeftBtn.SetActive (false);
				toolB.RightBtn.SetActive (false);
				yield	return null;
				Picture1.Play ();
		}

		/// <summary>
		/// Makes the bar tappable; it is turned off again when the lamp puzzle clears.
		/// </summary>
		private	void	AnimationEnd(){

					Bar.collider2D.enabled=true;
	
	
		}


		//バー


		private void BarUp()
		{
				
		}

		//アンカー
		private void ItemGet0 ()
		{
			
						// Picking up the anchor hides its scene sprites and switches the aquarium
						// close-up from aquariumUp[0] to aquariumUp[1].
						Item [0].gameObject.SetActive (false);
						Anchor [0].gameObject.SetActive(false);
						Anchor [1].gameObject.SetActive(false);
						//ツール画面にアイテム表示
						Singleton<NGUIManager>.Instance.ItemGet ("item_anchor_s");
						aquariumUp [0].enabled=false;
						aquariumUp [1].enabled=true;
						Singleton<NGUIManager>.Instance.TextDisp (34);
		}
		
		//水槽拡大
		private void ItemGet1 ()
		{
				Item [1].gameObject.SetActive (false);
				AquariumKey.SetActive (false);
				GimmicName = "Aquarium";
						//ツール画面にアイテム表示
						Singleton<NGUIManager>.Instance.ItemGet ("item_yacht_s");
						Singleton<NGUIManager>.Instance.TextDisp (70);
		}
		
		//鍵
		private void ItemGet2 ()
		{
			
						//ツール画面にアイテム表示
						Singleton<NGUIManager>.Instance.ItemDelete ("item_yacht_s");
						Singleton<NGUIManager>.Instance.ItemGet ("item_key_s");
						Singleton<NGUIManager>.Instance.TextDisp (35);
		}
		
		
		/// <summary>
		/// Requires the key to be selected and consumes it on use; both opening clips are started
		/// in the same call.
		/// </summary>
		public override void DoorCloseTap ()
		{
				
				bool	onFlg=false;
				for (int i = 0; i < toolT.ItemBox.Length; i++) {
						if (toolT.ItemPushFlg [i]) {
								if (toolT.SpriteName [i] == "item_key_s") {
										onFlg = true;
								}
						}
				}
				if (onFlg) {
						//SE鍵開ける音
						AudioController.Play ("鍵");
						//SE開く音
						AudioController.Play ("ドア開く");
						toolT.ItemDelete ("item_key_s");
						DoorClose.SetActive (false);
						DoorOpen.SetActive (true);
				} else {
						//SE開かない音
						AudioController.Play ("ドア開かない");
						Singleton<NGUIManager>.Instance.TextDisp (0);
				}
		}
}
