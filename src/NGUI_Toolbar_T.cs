/*
 * Top toolbar holding the item boxes, the selection cursor and the hint panel. An ItemBox slot is
 * occupied when its sprite is enabled. ItemGet fills the first free slot and opens an item
 * close-up, and ItemDelete frees every slot whose sprite matches. UseItem cycles each slot through
 * ItemPushFlg and ItemUpFlg: the first press selects it for use, the second opens its close-up and
 * the third deselects it.
 */
using UnityEngine;
using System.Collections;

public class NGUI_Toolbar_T : MonoBehaviour {

	public UISprite Cursor;
	public UISprite[] UseItemBox;
	public UISprite[] ItemBox;
	public string [] SpriteName;
	public bool [] ItemPushFlg;
	public bool [] ItemUpFlg;
	
	Camera ui_camera;
	
	string OldUseItemNo = string.Empty; //前回カーソルを置いたアイテムボックスのナンバー
	
	public GameObject MenuBtn;
	
	public GameObject BtnHint;
	
	[SerializeField]
	GameObject BtnHintClose;
	
	[SerializeField]
	GameObject HintCollider;
	
	[SerializeField]
	AdWebViewHint hintview;
	
	/// <summary>
	/// True while a CursorMove loop is running. A newly started CursorMove clears it, so the older
	/// loop breaks after its next frame.
	/// </summary>
	bool cursormoveflg;
	
	void Awake () {
		ui_camera = GameObject.FindGameObjectWithTag ("NGUICamera").GetComponent <Camera>();
		// The per-slot arrays are sized from UseItemBox, while ItemBox is indexed with the same
		// numbers, so both arrays need matching lengths.
		SpriteName = new string[UseItemBox.Length];
		ItemPushFlg = new bool[UseItemBox.Length];
		ItemUpFlg = new bool[UseItemBox.Length];
		
		if (Application.loadedLevelName.Substring(0,2) == "st") {
			int stage = int.Parse (Application.loadedLevelName.Substring (2));
			hintview.HintShow (stage, hintview.transform, ui_camera);
		}
		else{
			// Non-stage scenes fall back to hint set 1.
			hintview.HintShow (1, hintview.transform, ui_camera);
		}
		
		for (int i = 0; i < SpriteName.Length; i++) {
			SpriteName [i] = string.Empty;
		}
	}
	
	public void UseItem (int No) {
		if (!ItemBox[No].enabled) {
			return;
		}
		AudioController.Play ("アイテムUP");
		// Pressing a different slot resets every flag, so that slot starts its cycle at the first
		// step. For example, if box 2 is in its close-up step and box 0 is then pressed, box 0 is
		// selected rather than opened.
		if (OldUseItemNo == string.Empty) {
			OldUseItemNo = No.ToString (); 
		}
		
		else if (OldUseItemNo != No.ToString ()) {
			for (int i = 0; i < UseItemBox.Length; i++) {
				ItemPushFlg [i] = false;
				ItemUpFlg [i] = false;
			}
			OldUseItemNo = No.ToString (); 
		}
		
		SpriteName [No] = ItemBox [No].spriteName;
		
		// First press: the cursor is placed, or moved if already shown, and GM_Base is told the
		// item is in use.
		if (ItemPushFlg [No] == false) {
			if (!Cursor.enabled) {
				Cursor.transform.localPosition = UseItemBox[No].transform.localPosition;
				Cursor.enabled = true;
			}
			else{
				StopCoroutine (CursorMove (No));
				StartCoroutine (CursorMove (No));
			}
			// ItemBox Eenabled == true の画像で使用ギミック処理
			ItemPushFlg [No] = true;
			GM_Base.Instance.GimmicItemUse (ItemBox[No].spriteName);
		}
		
		else {
			// The second press opens the item close-up, and the third press (the else branch)
			// hides the cursor and ends the use.
			if (ItemUpFlg [No] == false) {
				if (!Cursor.enabled) {
					Cursor.transform.localPosition = UseItemBox[No].transform.localPosition;
					Cursor.enabled = true;
				}
				else{
					StopCoroutine (CursorMove (No));
					StartCoroutine (CursorMove (No));
				}
				
				ItemUpFlg [No] = true;
				NGUIManager.Instance.GimmicItemDisp (ItemBox[No].spriteName);
				GM_Base.Instance.GimmicItemDisp (ItemBox[No].spriteName);
			}
			else {
				//カーソルを非表示
				if (Cursor.enabled) {
					Cursor.enabled = false;
				}
				ItemPushFlg [No] = false;
				ItemUpFlg [No] = false;
				GM_Base.Instance.GimmicItemUnUse (ItemBox[No].spriteName);
			}
		}
		
	}
	
	IEnumerator CursorMove (int No) {
		
		
		// The yield gives an older loop a frame to see the cleared flag and stop before this loop
		// sets it again.
		if (cursormoveflg) {
			cursormoveflg = false;
			yield return null;
		}
		
		cursormoveflg = true;
		
		float start_time = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - start_time; // timeSinceLevelLoad position
		float interval = 0.5f;
		Vector3 targetpos = UseItemBox[No].transform.localPosition;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - start_time;
			// Lerp from the current position eases the cursor toward the box over 0.5 s.
			Cursor.transform.localPosition = Vector3.Lerp (Cursor.transform.localPosition, targetpos, diff/interval);

			yield return null;
			
			if (!cursormoveflg) {
				break;
			}
		}
		
		cursormoveflg = false;
		
	}
	
	public void GimmicItemUnDisp (string ItemBoxName) {
		
		//与えられた画像名と一緒の画像を使用しているアイテムのアップ状態を解除
		for (int i = 0; i < ItemBox.Length; i ++) {
			if (ItemBox[i].enabled) {
				
				if (ItemBox [i].spriteName == ItemBoxName) {
					ItemUpFlg [i] = false;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Fills slots the same way as ItemGet, but plays no sound and opens no close-up.
	/// </summary>
	public void FirstItemGet (string GetItemName) {
		
		for (int i = 0; i < ItemBox.Length; i ++) {
			if (!ItemBox[ i ].enabled) {
				ItemBox[ i ].spriteName = GetItemName;
				SpriteName [ i ] = GetItemName;
				ItemBox[ i ].enabled = true;
				ItemBox [ i ].MakePixelPerfect ();
				break;
			}
		}
	}
	
	public void ItemGet (string GetItemName) {
		
		AudioController.Play ("アイテムゲット");
		
		for (int i = 0; i < ItemBox.Length; i ++) {
			if (!ItemBox[ i ].enabled) {
				ItemBox[ i ].spriteName = GetItemName;
				SpriteName [ i ] = GetItemName;
				ItemBox[ i ].enabled = true;
				ItemBox [ i ].MakePixelPerfect ();
				GM_Base.Instance.GimmicItemDisp (GetItemName);
				NGUIManager.Instance.GimmicItemDisp (GetItemName);
				break;
			}
		}
	}
	
	public void ItemDelete (string UseItemName) {
		for (int i = 0; i < ItemBox.Length; i ++) {
			// Every matching slot is freed, not just the first, and the cursor is hidden
			// afterwards in every case.
			if (ItemBox[i].spriteName == UseItemName) {
				SpriteName [i] = string.Empty;
				ItemBox[i].enabled = false;
				ItemPushFlg[i] = false;
				ItemUpFlg[i] = false;
			}
		}
		Cursor.enabled = false;
	}

	public void HintDisp () {
		BtnHint.SetActive (false);
		BtnHintClose.SetActive (true);
		
		HintCollider.SetActive (true);
		
		hintview.SetVisibilityOn ();
	}
	
	public void HintUnDisp () {
		BtnHint.SetActive (true);
		BtnHintClose.SetActive (false);
		
		HintCollider.SetActive (false);
		
		hintview.SetVisibilityOff ();
	}

}
