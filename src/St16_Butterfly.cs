/*
 * TriggerFlg records whether this collider is touching the collider named ButterflyPos;
 * st16_Butterfly1Move reads it on release.
 */
using UnityEngine;

public class st16_Butterfly : MonoBehaviour {
	
	[SerializeField]
	private st16_Butterfly1Move Butterfly;
	
	public bool TriggerFlg;
	
	 void OnTriggerEnter2D(Collider2D c) {
		if(c.name == "ButterflyPos"){
			TriggerFlg = true;
		}
	}

	void OnTriggerExit2D(Collider2D c) {
		if(c.name == "ButterflyPos"){
			TriggerFlg = false;
		}
	}
}
