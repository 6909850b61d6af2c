/*
 * Bottom toolbar that cycles four stage backgrounds and toggles the arrow, close and text controls
 * for each close-up or text state. StageState is the index of the background at the centre.
 * StageArrow changes it with wraparound, and StageMove swaps positions so the new background takes
 * the centre spot captured from BG0 in Awake. Opening text hides both close buttons, and an item
 * close-up hides the text.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUI_Toolbar_B : MonoBehaviour {

	NGUI_Text NGUI_text;
	
	GameObject[] StageBG;
	Vector3[] StageBGPos;
	Vector3 TempCenterPos;
	
	public GameObject LeftBtn;
	public GameObject RightBtn;
	
	public GameObject UpCloseBtn;
	public GameObject UpItemCloseBtn;
	public GameObject TextCloseBtn;
	
	public UILabel Text;
	
	public int StageState;
	
	List<StageBg> stagebg_list = new List<StageBg>();
	
	void Awake () {
		NGUI_text = GameObject.Find ("UI Root").GetComponent <NGUI_Text>();
		
		StageBG = new GameObject[4];
		StageBGPos = new Vector3[4];
		
		// Backgrounds are found by the tags BG0 to BG3, so each stagebg_list index matches its tag
		// number, which StageState indexes.
		for (int i = 0; i < 4; i++) {
			GameObject temp = GameObject.FindGameObjectWithTag ("BG" + i.ToString());
			stagebg_list.Add(new StageBg(temp));
		}
			
		// BG0's starting position is kept as the centre slot that every later move fills.
		TempCenterPos = stagebg_list [0].Position;
		
		// Lifts the anchored toolbar by 100 pixels plus the stored toolpos offset, which defaults
		// to 0.
		gameObject.GetComponent<UIAnchor>().pixelOffset.y = 100 + PlayerPrefs.GetInt ("toolpos" , 0);
		
	}
	
	public void StageArrow(string vectol) {
		int prevstage = StageState;
		// Stays 0 if vectol matches neither button name.
		int temp_stagestate = 0;
		
		if (vectol == "RightBtn") {
			temp_stagestate = prevstage + 1;
			if (temp_stagestate == 4) {
				temp_stagestate = 0;
			}
		}
		
		if (vectol == "LeftBtn") {
			temp_stagestate = prevstage - 1;
			if (temp_stagestate == -1) {
				temp_stagestate = 3;
			}
		}
		
		StageState = temp_stagestate;
		StageMove (prevstage);
	}
	
	public void StageMove (int prevstage) {
		// Swap. For example, going right from 0, BG0 takes BG1's position and BG1 moves to the
		// centre.
		stagebg_list[prevstage].Position = stagebg_list[StageState].Position;
		stagebg_list[StageState].Position = TempCenterPos;
	}
	
	public void ArrowBtnColliderOn () {
		LeftBtn.collider2D.enabled = true;
		RightBtn.collider2D.enabled = true;
	}
	
	public void ArrowBtnColliderOff () {
		LeftBtn.collider2D.enabled = false;
		RightBtn.collider2D.enabled = false;
	}
	
	public void UpCloseBtnColliderOn () {
		UpCloseBtn.collider2D.enabled = true;
	}
	
	public void UpCloseBtnColliderOff () {
		UpCloseBtn.collider2D.enabled = false;
	}
	
	public void UpItemCloseBtnColliderOn () {
		UpItemCloseBtn.collider2D.enabled = true;
	}
	
	public void UpItemCloseBtnColliderOff () {
		UpItemCloseBtn.collider2D.enabled = false;
	}

	public void GimmicDisp () {
		LeftBtn.SetActive (false);
		RightBtn.SetActive (false);
		
		// The gimmick close button shows only while no text panel is active.
		if (!Text.gameObject.activeSelf) {
			UpCloseBtn.SetActive (true);
		}
		else {
			UpCloseBtn.SetActive (false);
		}
	}
	
	public void GimmicUnDisp () {
		LeftBtn.SetActive (true);
		RightBtn.SetActive (true);
		UpCloseBtn.SetActive (false);
	}
	
	public void GimmicItemDisp () {
		LeftBtn.SetActive (false);
		RightBtn.SetActive (false);
		UpItemCloseBtn.SetActive (true);
		
		if (Text.gameObject.activeSelf) {
			Text.gameObject.SetActive (false);
			TextCloseBtn.SetActive (false);
		}
	}
	
	public void GimmicItemUnDisp () {
		LeftBtn.SetActive (true);
		RightBtn.SetActive (true);
		UpItemCloseBtn.SetActive (false);
	}
	
	public void TextDisp (int TextNo) {
		LeftBtn.SetActive (false);
		RightBtn.SetActive (false);
		
		Text.text = NGUI_text.Line (TextNo);
		
		Text.gameObject.SetActive (true);
		TextCloseBtn.SetActive (true);
		
		
		if (UpCloseBtn.activeSelf) {
			UpCloseBtn.SetActive (false);
		}
		
		if (UpItemCloseBtn.activeSelf) {
			UpItemCloseBtn.SetActive (false);
		}
	}
	
	public void TextUnDisp () {
		LeftBtn.SetActive (true);
		RightBtn.SetActive (true);
		
		Text.gameObject.SetActive (false);
		TextCloseBtn.SetActive (false);
	}
	
	
	public class StageBg
	{		
		public GameObject obj;
		Transform cachetransform;
		
		public StageBg(GameObject _obj){
		    obj = _obj;
		    cachetransform = obj.transform;
		}
		
		public Vector3 Position {
			get{
				return cachetransform.position;
			}
			set{
				cachetransform.position = value;
			}
		}
		
	}
}
