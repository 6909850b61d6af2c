/*
 * Slides the menu panel in and out. MenuBtnPush starts one of two coroutines, and each disables
 * the menu button, swaps its sprite, and eases Buttons either to the origin or back to its
 * starting position. NGUIManager reads that sprite name as the open or closed state. Once opening
 * finishes, an interstitial may be shown at a stored percentage rate.
 */
using UnityEngine;
using System.Collections;

public class NGUI_Info : MonoBehaviour {
	public UISprite MenuBtn;
	
	[SerializeField]
	GameObject Menu;
	
	[SerializeField]
	GameObject Buttons;
	
	GameObject MenuCollider;
	Vector3 ButtonsInitPos;
	
	
	/// <summary>
	/// Percent chance, defaulting to 15, compared against Random.Range(0, 100), which yields 0 to
	/// 99. For example, 15 shows an ad on rolls 0 to 14.
	/// </summary>
	int interstitialmenurate;
	
	string adenable = string.Empty;
	string interstitialmode_ = string.Empty;
	
	void Awake () {
		MenuCollider = GameObject.FindGameObjectWithTag ("MenuCollider");
		MenuCollider.SetActive (false);
		
		// Saved so that MenuUnDisp can slide the buttons back to where they started.
		ButtonsInitPos = Buttons.transform.localPosition;
		
		adenable = PlayerPrefs.GetString ("adenable", "adon");
		
		//表示する確率
		interstitialmenurate = PlayerPrefs.GetInt ("interstitialmenurate", 15);
		
		string mode = PlayerPrefs.GetString ("interstitialmode", string.Empty);
		if (mode.IndexOf (",") >= 0) {
			string[] param = mode.Split (',');
			// Takes the second comma field, whereas NGUIManager takes the first. For example,
			// nend,goodad gives goodad here.
			interstitialmode_ = param[1];
		}
	}

	public void MenuBtnPush (bool disp) {
		if (disp) {
			StartCoroutine (MenuDisp());
			
		}
		else {
			StartCoroutine (MenuUnDisp());
			
		}
	}
	
	IEnumerator MenuDisp () {
		
		//先にコライダー切っとかないと連打出来てしまう
		MenuBtn.collider2D.enabled = false;
		MenuBtn.spriteName = "btn_menu_02";
		Menu.SetActive (true);
		MenuCollider.SetActive (true);
		Buttons.SetActive (true);
		
		
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time; // timeSinceLevelLoad position
		float interval = 0.4f;
		Vector3 targetpos = Vector3.zero;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - start_time;
			// Lerp starts from the current position each frame, so the motion eases out. The
			// position is then snapped to targetpos after the loop.
			Buttons.transform.localPosition = Vector3.Lerp (Buttons.transform.localPosition, targetpos, diff/interval);
			if (diff <= interval) {
				yield return null;
			}
		}
		
		Buttons.transform.localPosition = targetpos;
		MenuBtn.collider2D.enabled = true;
		
		if(Random.Range(0, 100) < interstitialmenurate && Singleton<AdManager>.Instance != null && adenable == "adon" && interstitialmode_ != string.Empty) {
			
				
			if (interstitialmode_ == "nend") {
				Singleton<AdManager>.Instance.NendInterstitialShow ();
			}
			
			if (interstitialmode_ == "goodad") {
				Singleton<AdManager>.Instance.GoodAdShow ();
			}
		}
	}
	
	IEnumerator MenuUnDisp () {
		MenuBtn.collider2D.enabled = false;
		MenuBtn.spriteName = "btn_menu_01";
		
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time; // timeSinceLevelLoad position
		float interval = 0.3f;
		Vector3 targetpos = ButtonsInitPos;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - start_time;
			Buttons.transform.localPosition = Vector3.Lerp (Buttons.transform.localPosition, targetpos, diff/interval);
			if (diff <= interval) {
				yield return null;
			}
		}
		
		Buttons.transform.localPosition = targetpos;
		
		Menu.SetActive (false);
		MenuCollider.SetActive (false);
		Buttons.SetActive (false);
		MenuBtn.collider2D.enabled = true;
	}
	
}
