/*
 * The scene's UI buttons call into this class. Each action plays a sound and then drives the
 * bottom and top toolbars, the info menu, the gimmick groups and the ad banners. Opening a
 * close-up sets gimmic_up_flg or gimmic_item_up_flg, turns on UpCollider and swaps the lower
 * banner for the close-up banner, and closing it undoes all three. Before an item close-up opens,
 * any open gimmick close-up is closed, and GM_Base.Instance.GimmicName decides which gimmick
 * reopens once the item close-up is closed. Scene changes go through SceneChange, which fades
 * FeadBG to opaque before loading.
 */
using UnityEngine;
using System.Collections;

public class NGUIManager : Singleton<NGUIManager> {
	[SerializeField]
	GameObject GM;
	
	[SerializeField]
	GimmicGroup gimmic_group;
	
	[SerializeField]
	GimmicItemGroup gimmic_item_group;
	
	[SerializeField]
	NGUI_Info info;
	
	[SerializeField]
	NGUI_Toolbar_T toolT;
	
	[SerializeField]
	NGUI_Toolbar_B toolB;
	
	[SerializeField]
	GameObject Tuto;
	
	[SerializeField]
	GameObject Rectangle;
	
	[SerializeField]
	GameObject Fead;
	
	[SerializeField]
	UISprite FeadBG;
	
	[SerializeField]
	GameObject MoreApp;
	
	/// <summary>
	/// Found by tag in Awake and started inactive. The Disp methods switch it on and the UnDisp
	/// methods switch it off.
	/// </summary>
	GameObject UpCollider;
	
	/// <summary>
	/// TextUnDisp reads these flags to decide which close-ups to shut along with the text panel.
	/// </summary>
	public bool	 gimmic_up_flg;
	public bool  gimmic_item_up_flg;
	
	/// <summary>
	/// adenable falls back to adon when nothing is stored. interstitialmode_ keeps only the first
	/// comma-separated field of the stored mode, while NGUI_Info takes the second.
	/// </summary>
	string adenable = string.Empty;
	string interstitialmode_ = string.Empty;

	void Awake () {
		GM = GameObject.FindGameObjectWithTag ("GameManager");
		gimmic_group = GameObject.FindGameObjectWithTag ("GimmicGroup").GetComponent<GimmicGroup>();
		gimmic_item_group = GameObject.FindGameObjectWithTag ("GimmicItemGroup").GetComponent<GimmicItemGroup>();
		UpCollider = GameObject.FindGameObjectWithTag ("UpCollider");
		UpCollider.SetActive (false);
		
		adenable = PlayerPrefs.GetString ("adenable", "adon");
		string mode = PlayerPrefs.GetString ("interstitialmode", string.Empty);
		// Without a comma the mode stays empty, so OnApplicationPause shows nothing. For example,
		// a stored value of nend,goodad gives nend here.
		if (mode.IndexOf (",") >= 0) {
			string[] param = mode.Split (',');
			interstitialmode_ = param[0];
		}
	}

	public void GimmicDisp () {
		AudioController.Play ("アップ");
		gimmic_up_flg = true;
		toolB.GimmicDisp ();
		UpCollider.SetActive (true);
		
		// Every banner call is guarded this way, so the UI still works when no AdManager exists.
		if(Singleton<AdManager>.Instance != null) {
			//下段を非表示
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			
			//上段を表示
			Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
		}
	}
	
	//これをやらないと入口ギミックを触った時に、場所が変わってしまう
	public void GimmicUnDispNameDelete(){
		// GimmicItemUnDisp reopens GimmicName whenever it is non-empty, so clearing it here keeps
		// a gimmick that is no longer open from reappearing after an item close-up.
		bool click = gimmic_group.RedisplayCheck ();
		
		if (click) {
			GM_Base.Instance.GimmicName = gimmic_group.GimmicUpName;
		}
		else {
			GM_Base.Instance.GimmicName = string.Empty;
		}
	}
	
	public void GimmicUnDisp () {
		AudioController.Play ("ボタン");
		gimmic_up_flg = false;
		UpCollider.SetActive (false);
		toolB.GimmicUnDisp ();
		
		//勝手に再アップになることを防ぎたい
		bool click = gimmic_group.RedisplayCheck ();
		// click is read before this call, so the reopen decision below reflects the state at the
		// moment of closing.
		gimmic_group.GimmicUnDisp ();
		
		
		
		if(Singleton<AdManager>.Instance != null) {
			//下段を表示
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			
			//上段を非表示
			Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
		}
		
		//閉じたらアップ中のギミックを再アップ
		if (click) {
			// Reopening also turns UpCollider back on, because it was switched off above.
			gimmic_group.Redisplay ();
			UpCollider.SetActive (true);
		}
		
	}
	
	//アイテムギミック用
	public void GimmicItemDisp (string ItemBoxName) {
		AudioController.Play ("アップ");
		gimmic_item_up_flg = true;
		// Any gimmick close-up is closed first, and the toolbar then swaps the gimmick close
		// button for the item close button.
		gimmic_group.GimmicUnDisp ();
		gimmic_item_group.GimmicItemDisp (ItemBoxName);
		toolB.GimmicUnDisp ();
		toolB.GimmicItemDisp ();
		UpCollider.SetActive (true);
		
		
		if(Singleton<AdManager>.Instance != null) {
			//下段を非表示
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			
			//上段を表示
			Singleton<AdManager>.Instance.BannerShow("アップ画面バナー");
		}
	}
	
	//アイテムギミック用
	public void GimmicItemUnDisp () {
		AudioController.Play ("ボタン");
		gimmic_item_up_flg = false;
		gimmic_item_group.GimmicItemUnDisp ();
		toolB.GimmicItemUnDisp ();
		UpCollider.SetActive (false);
		
		if(Singleton<AdManager>.Instance != null) {
			//下段を表示
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			
			//上段を非表示
			Singleton<AdManager>.Instance.BannerHide("アップ画面バナー");
		}
		
		//閉じたらギミック削除時にアップ中のギミックを再アップ
		if (GM_Base.Instance.GimmicName != string.Empty) {
			// GimmicName is set by GimmicUnDispNameDelete. Calling GimmicDisp afterwards restores
			// the gimmick flag, the collider and the close-up banner.
			gimmic_group.GimmicDisp (GM_Base.Instance.GimmicName);
			GimmicDisp ();
		}
	}
	
	public void TextDisp (int TextNo) {
		toolB.TextDisp (TextNo);
		UpCollider.SetActive (true);
	}
	
	public void TextUnDisp () {
		AudioController.Play ("ボタン");
		toolB.TextUnDisp ();
		UpCollider.SetActive (false);
		
		//アップ中の画像もろとも閉じる
		if (gimmic_up_flg) {
			// Closing the text also closes any open close-up, and each of those calls plays its
			// own button sound.
			GimmicUnDisp ();
		}
		
		if (gimmic_item_up_flg) {
			GimmicItemUnDisp ();
		}
	}
	
	public void MenuBtnPush () {
		
		AudioController.Play ("ボタン");
		// The sprite name doubles as the menu state. NGUI_Info sets btn_menu_02 while the menu is
		// open and btn_menu_01 while it is closed, so btn_menu_01 means the menu should open.
		if (info.MenuBtn.spriteName == "btn_menu_01") {
			MenuDisp ();
		}

		else {
			MenuUnDisp();
		}
	}
	
	public void MenuDisp () {
		AudioController.Play ("ボタン");
		info.MenuBtnPush (true);
	}
	
	public void MenuUnDisp () {
		AudioController.Play ("ボタン");
		info.MenuBtnPush (false);
	}
	
	public void StageArrow(string vectol) {
		AudioController.Play ("ボタン");
		toolB.StageArrow (vectol);
	}
	
	public void ItemGet (string GetItemName) {
		AudioController.Play ("アイテムゲット");
		toolT.ItemGet (GetItemName);
	}
	
	public void ItemDelete (string UseItemName) {
		toolT.ItemDelete (UseItemName);
	}
	
	public void GimmicItemName (string ItemBoxName) {
		// The top toolbar clears the up flag of the first occupied box whose sprite matches
		// ItemBoxName.
		toolT.GimmicItemUnDisp (ItemBoxName);
	}
	
	public void UseItem (string ItemBoxName) {
		// Only the last character is parsed, so box names must end in a single digit. For example,
		// ItemBox3 gives index 3.
		int itemboxnum = int.Parse (ItemBoxName.Substring (ItemBoxName.Length - 1));
		toolT.UseItem (itemboxnum);
	}
	
	public void HintDisp () {
		AudioController.Play ("ボタン");
		toolT.HintDisp ();
	}

	public void HintUnDisp () {
		AudioController.Play ("ボタン");
		toolT.HintUnDisp ();
	}
	
	public void RectangleDisp () {
		Rectangle.SetActive (true);
	}
	
	public void RectangleUnDisp () {
		Rectangle.SetActive (false);
	}
	
	public void MoreAppBtnPush () {
		AudioController.Play ("ボタン");
		
		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.MoreAppShow();
		}
	}
	
	public void BtnReportPush () {
		AudioController.Play ("ボタン");
		string mailAddress = "bugreport@mail.example";
		string subject = "脱出ゲームGallery：不具合報告";
		// EscapeURL encodes spaces as plus signs, and these are replaced with %20 for the mailto
		// subject.
		subject = WWW.EscapeURL (subject).Replace ("+", "%20");
		subject += "ver100";
		
		string url = "mailto:" + mailAddress + "?subject=" + subject;
		Application.OpenURL(url);
	}
	
	public void BtnAsobiPush () {
		AudioController.Play ("ボタン");
		string url = "http://apps.example/more";

		Application.OpenURL (url);
	}
		
	public void ReviewPush () {
		AudioController.Play ("ボタン");
		// Marks the review as done before opening. reviewurl is read with no default, so an unset
		// key yields an empty string.
		PlayerPrefs.SetString ("ReviewFin", "Fin");
		string url = PlayerPrefs.GetString ("reviewurl");
		Application.OpenURL (url);
	}
	
	public void BtnTutoPush () {
		AudioController.Play ("ボタン");
		Tuto.SetActive (true);
	}
	
	public void SceneHome () {
		AudioController.Play ("ボタン");
		Application.LoadLevel ("Title");
	}
	
	public void SceneRetry () {
		AudioController.Play ("ボタン");
		// Scene names are st followed by the stage number, and Substring(2) drops the prefix. For
		// example, st3 reloads st3 here, and SceneNext goes to st4.
		int stage = int.Parse (Application.loadedLevelName.Substring(2));
		string NextName = "st" + stage.ToString ();
		SceneChange (NextName);
	}
	
	public void SceneNext () {
		AudioController.Play ("ボタン");
		int stage = int.Parse (Application.loadedLevelName.Substring(2));
		stage ++;
		string NextName = "st" + stage.ToString ();
		SceneChange (NextName);
	}
	
	public void SceneChange (string scene_name) {
		// Fead is activated before the coroutine starts, so the overlay is present while FeadBG's
		// alpha rises.
		Fead.SetActive (true);
		StartCoroutine (FeadInAnime (scene_name));
	}
	
	IEnumerator FeadInAnime (string scene_name) {
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime; // timeSinceLevelLoad position
		float interval = 0.4f;
		// Alpha rises linearly over 0.4 s, so 0.2 s in gives 0.5. The last pass runs with diff
		// above 0.4, where Lerp clamps to 1, so the overlay always ends fully opaque.
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0.0f, 1.0f, diff/interval) ;
			FeadBG.SetColor (alpha);
			yield return null;
		}
		
		//黒塗りにして、次のシーンに飛ばしたいからもうワンフレームかけている
		yield return null;
		
		Application.LoadLevel (scene_name);
	}
	
	/// <summary>
	/// Pause is false when the app resumes. If ads are enabled at that point, the interstitial
	/// named by the first mode field is shown.
	/// </summary>
	void OnApplicationPause (bool Pause) {
		//一時停止中ではない、アドマネージャーが空っぽでない、広告が有効な時
		if (!Pause && Singleton<AdManager>.Instance != null  && adenable == "adon") {
			
			if (interstitialmode_ == "nend") {
				Singleton<AdManager>.Instance.NendInterstitialShow ();
			}
			
			if (interstitialmode_ == "goodad") {
				Singleton<AdManager>.Instance.GoodAdShow ();
			}
		}
	}
}
