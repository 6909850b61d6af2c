/*
 * Passes AnimationEnd on to the object tagged GameManager through SendMessage.
 */
using UnityEngine;

public class st12_Fall : MonoBehaviour {
	private GameObject GameManager;
	
	void Start () {
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
	}

	public void AnimationEnd()
	{
		GameManager.SendMessage("AnimationEnd");
	}
}
