/*
 * A tutorial pager in which the arrow buttons step BGCnt through the BG pages with wraparound,
 * hiding every page and then showing the current one. Close hides the Tuto root.
 */
using UnityEngine;

public class NGUITutorial : MonoBehaviour {
	
	[SerializeField]
	GameObject Tuto;

	[SerializeField]
	GameObject [] BG;
	int BGCnt;
	
	[SerializeField]
	GameObject RightBtn;
	
	[SerializeField]
	GameObject LeftBtn;
	
	public void ArrowBtnPush (string name) {
		AudioController.Play ("ボタン");
		if (name == "RightBtn") {
			BGCnt ++;
			// Wraps at both ends. For example, with 3 pages, Right from index 2 gives 0, and Left
			// from 0 gives 2.
			if (BGCnt == BG.Length) {
				BGCnt = 0;
			}
		}
		
		if (name == "LeftBtn") {
			BGCnt --;
			if (BGCnt == -1) {
				BGCnt = BG.Length - 1;
			}
		}
		
		for (int i = 0; i < BG.Length; i++) {
			BG[i].SetActive (false);
		}
		
		BG [BGCnt].SetActive (true);
	}
	
	public void Close () {
		AudioController.Play ("ボタン");
		Tuto.SetActive (false);
	}
	
}
