/*
 * Lets the player drag a butterfly within a bounded area, with MiniButterfly copying its position.
 * If ButterflyCol reports an overlap with the target on release, both snap to ButterflyPos,
 * dragging is turned off and GM is notified.
 */
using UnityEngine;

public class st16_Butterfly1Move : MonoBehaviour {

	[SerializeField]
	private GM_St16 GM;
	
	[SerializeField]
	private st16_Butterfly ButterflyCol;
	
	[SerializeField]
	private GameObject ButterflyPos, MiniButterfly;

	private Vector3 screenPoint;
	private Vector3 offset;
	private bool BtnOn;
    
    void OnMouseDown(){
		BtnOn = true;
	    screenPoint = Camera.main.WorldToScreenPoint(transform.position);
    	  // This offset keeps the grabbed point under the pointer, so the butterfly's center
    	  // doesn't jump to it.
    	  offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z + 1));
    }
    
    void OnMouseUp(){
		BtnOn = false;
		if(ButterflyCol.TriggerFlg)
		{
			// Turning off the collider stops further mouse events, so the butterfly stays where it
			// snapped.
			gameObject.collider2D.enabled = false;
			Vector3 Pos = ButterflyPos.transform.localPosition;
			transform.localPosition = Pos;
			MiniButterfly.transform.localPosition = Pos;
			GM.ButterflyMoveEnd();
		}
	}
     
    void OnMouseDrag(){
    	if(BtnOn)
		{
	       Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
	       Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
	       transform.position = curPosition;
			
			// After the world-space move, the local position is clamped to x -2 to 2 and y -1.1 to
			// 1.3, with z fixed at -1. Dragging to local x 3 leaves it at 2.
			Vector3 tmpPos = transform.localPosition;
			tmpPos.x = Mathf.Clamp(transform.localPosition.x, -2f, 2f);
			tmpPos.y = Mathf.Clamp(transform.localPosition.y, -1.1f, 1.3f);
			tmpPos.z = -1;
			transform.localPosition = tmpPos;
			
			MiniButterfly.transform.localPosition = tmpPos;
		}
    }
}
