/*
 * Keeps tk2d sprite and flag arrays that are set in the Inspector, and calls the three effect
 * methods in order at Start.
 */
using UnityEngine;

public class TitleEfect : MonoBehaviour {
	
	public tk2dSprite[] ManSprite;
	public bool[] EffectFlg;

	// Use this for initialization
	void Start () {
		ManEffect1();
		ManEffect2();
		ManEffect3();
	}
	
	private void ManEffect1()
	{

	}
	
	private void ManEffect2()
	{

	}
	
	private void ManEffect3()
	{

	}
}
