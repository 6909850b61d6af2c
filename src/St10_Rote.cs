/*
 * Lets the player turn a clock needle by dragging around this object. The needle rotates by
 * however much the pointer's angle around the object's center has changed since the press.
 * Releasing with the needle inside a set angle range disables the dial and sends ClockOk to the
 * game manager.
 */
using UnityEngine;

public class st10_Rote : MonoBehaviour {
	
	private GameObject GameManager;
	
	private bool BtnOn, BtnEnter;
	
	[SerializeField]
	private GameObject[] Needle;
	
	private float Rotevalue, Radian, FirstAngle, SecondsAngle, Angle;
	
	void Start () {
	
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
	}
	
	void OnMouseDown()
	{
		BtnOn = true;
		BtnEnter = true;
		Rotevalue = Needle[0].transform.localEulerAngles.z;
		Vector2 Ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Radian = Mathf.Atan2(Ray.y - transform.position.y, Ray.x - transform.position.x);
		FirstAngle = Radian * Mathf.Rad2Deg;
		// Atan2 returns -180 to 180; negative results are mapped into 180–360 so angles run from 0
		// to 360, so -90 becomes 270.
		if(FirstAngle < 0)
		{
			FirstAngle *= -1;
			FirstAngle = 360 - FirstAngle;
		}
	}
	
	void OnMouseDrag()
	{
		// Rotation only happens while the pointer is over the collider; leaving it pauses rotation
		// until the pointer comes back.
		if(BtnOn && BtnEnter)
		{
			Vector2 Ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Radian = Mathf.Atan2(Ray.y - transform.position.y, Ray.x - transform.position.x);
			SecondsAngle = Radian * Mathf.Rad2Deg;
			if(SecondsAngle < 0)
			{
				SecondsAngle *= -1;
				SecondsAngle = 360 - SecondsAngle;
			}
			if(FirstAngle != SecondsAngle)
			{
				// Rotation is relative to the needle angle saved on press: with the needle at 30,
				// a press at 90 and a drag to 120, the needle goes to 60.
				Angle = Rotevalue + (SecondsAngle - FirstAngle);
				Needle[0].transform.localRotation = Quaternion.Euler(0, 0, Angle);
			}
		}
	}
	
	void OnMouseUp()
	{
		BtnOn = false;
		BtnEnter = false;
		Radian = 0;
		FirstAngle = 0;
		SecondsAngle = 0;
		float Angle = Needle[0].transform.localEulerAngles.z;
		// This check uses the needle's angle as Unity reports it, which falls between 0 and 360.
		if(Angle >= 249 && Angle <= 255.5f)
		{
			gameObject.collider2D.enabled = false;
			GameManager.SendMessage("ClockOk");
		}
	}
	
	void OnMouseEnter()
	{
		BtnEnter = true;
	}
	void OnMouseExit()
	{
		BtnEnter = false;
	}
}
