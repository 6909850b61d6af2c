/*
 * Turns mouse presses into gimmick taps once InitEnd has been called. Each frame MouseTap converts
 * the pointer to world space, checks for any collider there, then probes only taplayers. On the
 * frame the button goes down it calls ButtonDown on the hit object's GimmicEventBase. Every press
 * also spawns a TouchBase effect at the pointer and plays a sound, whether or not a gimmick was
 * hit.
 */
using UnityEngine;

public class InputEventTrigger : MonoBehaviour
{
	public LayerMask taplayers;
	private Camera viewcamera;

	private bool init = false;

	[SerializeField]
	private GameObject tapprefab;

	void Awake()
	{
		// Requires a GameObject named View Camera; every screen-to-world conversion here uses it.
		viewcamera = GameObject.Find("View Camera").GetComponent<Camera>();
	}

	public void InitEnd()
	{
		init = true;
	}

	void Update()
	{
		if(init)UpdateButton();
	}

	public void  TapEffect(){
		Vector3 pos = viewcamera.ScreenToWorldPoint(Input.mousePosition);
		// Loaded from Resources on each press, spawned at the origin, then moved to the pointer's
		// world position.
		GameObject obj = (GameObject)Instantiate(Resources.Load("TouchBase"),Vector3.zero,Quaternion.identity);
		obj.transform.position = pos;
		AudioController.Play( "タッチ");
	}


	void UpdateButton()
	{

		MouseTap ();
		
		if( Input.GetMouseButtonDown(0) ){
			TapEffect();
			
		}

	}

	void MouseTap()
	{
		Vector3 pos = viewcamera.ScreenToWorldPoint (Input.mousePosition);
		Collider2D col = Physics2D.OverlapPoint (pos);

		if (col != null) {
			// A ray with no direction finds the first taplayers collider at the tap point itself.
			var hit2d = Physics2D.Raycast (pos, Vector2.zero,float.PositiveInfinity, taplayers);
			if (hit2d) {
				// GetMouseButtonDown is checked first, so the press frame counts only as a down,
				// not also as a move.
				if (Input.GetMouseButtonDown (0)) {
					ButtonDown (hit2d.transform);
				} else if (Input.GetMouseButton (0)) {
					ButtonMove (hit2d.transform);
				} else if (Input.GetMouseButtonUp (0)) {
					ButtonUp (hit2d.transform);
				}
			}
		}
	}

	void DeviceTap()
	{
		int touchcnt = Input.touches.Length;
		if (Input.touches.Length == 0) {
			return;
		}

		for (int i = 0 ; i < touchcnt ; i++) {
			Touch touch = Input.GetTouch(i);
			Vector3 pos = viewcamera.ScreenToWorldPoint(touch.position);
			Collider2D col = Physics2D.OverlapPoint (pos);

			if (col != null) {
				var hit2d = Physics2D.Raycast (pos, Vector2.zero,float.PositiveInfinity, taplayers);
				if (hit2d) {
					if (touch.phase == TouchPhase.Began) {
						ButtonDown (hit2d.transform);
					} else if (touch.phase == TouchPhase.Moved) {
						ButtonMove (hit2d.transform);
					} else if (touch.phase == TouchPhase.Ended) {
						ButtonUp (hit2d.transform);
					}
				}
			}
		}
	}

	void ButtonDown( Transform other )
	{
		// Hit objects without a GimmicEventBase are ignored.
		if( other.gameObject.GetComponent<GimmicEventBase>() )
		{
			GimmicEventBase g = other.gameObject.GetComponent<GimmicEventBase>();
			g.ButtonDown();
		}
	}

	void ButtonUp( Transform other )
	{
	}

	void ButtonMove( Transform other )
	{
	}
}
