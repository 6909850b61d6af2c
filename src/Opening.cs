/*
 * Passes a call to AnimationEnd, such as one from an animation event, on to the stage manager's
 * OpeningEnd.
 */
using UnityEngine;

public class Opening : MonoBehaviour {
	
	[SerializeField]
	private GM_St1 GameManager;
	
	public void AnimationEnd()
	{
		GameManager.OpeningEnd();
	}
}
