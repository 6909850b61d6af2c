/*
 * Plays the chapter title card at scene start. Start picks the title from the st-number scene
 * name. A coroutine then fades the label in over 0.5 s, holds it for 1 s, and fades the label and
 * backdrop out over 0.5 s. Finally it releases input, sends CutinAnimeEnd to the GameManager and
 * destroys the card and its collider.
 */
using UnityEngine;
using System.Collections;

public class NGUI_Cutin : MonoBehaviour {
	
	int NowStage;
	[SerializeField]
	GameObject Cutin;
	
	[SerializeField]
	UILabel Label;
	
	[SerializeField]
	UISprite Collider;
	
	GameObject CutinCollider;
	
	string[] StageName = {   "第一章", "第二章","第三章", "第四章", "第五章", "第六章", "第七章", "第八章", "第九章","第十章", "最終章"
							};
	
	InputEventTrigger InputObj;
	
	void Awake () {
		InputObj = GameObject.FindGameObjectWithTag ("Input").GetComponent <InputEventTrigger>();
		CutinCollider = GameObject.FindGameObjectWithTag ("CutinCollider");
	}
	
	void Start () {
		AudioController.Play ("章のはじまり");
		if (Application.loadedLevelName.Substring (0, 2) == "st") {
			NowStage = int.Parse (Application.loadedLevelName.Substring (2));
			// Stage n uses index n - 1, so st1 shows the first entry, and the 11 entries cover st1
			// to st11.
			Label.text = StageName [NowStage - 1];
		}
		
		StartCoroutine (CutinAnimeStart());
	}
	
	IEnumerator CutinAnimeStart () {
		
		Collider.SetColor (1.0f);
		
		yield return null;
		
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime; // timeSinceLevelLoad position
		float interval = 0.5f;
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (0.0f, 1.0f, diff/interval) ;
			Label.color = new Color (1.0f ,1.0f, 1.0f, alpha);
			yield return null;
		}
		
		yield return new WaitForSeconds (interval * 2);
		
		starttime = Time.timeSinceLevelLoad;
		diff = Time.timeSinceLevelLoad - starttime; // timeSinceLevelLoad position
		while (diff <= interval) {
			diff = Time.timeSinceLevelLoad - starttime;
			float alpha = Mathf.Lerp (1.0f, 0.0f, diff/interval) ;
			Label.color = new Color (1.0f ,1.0f, 1.0f, alpha);
			Collider.SetColor (alpha);
			yield return null;
		}
		
		// Runs only after both fades have finished, so input is released at the end of the card.
		InputObj.InitEnd ();
		
		GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("CutinAnimeEnd");

		Destroy (Cutin.gameObject);
		Destroy (CutinCollider.gameObject);
	}
}
