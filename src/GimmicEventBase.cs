/*
 * A tappable gimmick. ButtonDown plays an optional ButtonTweenScale and runs DownEvent. When UpObj
 * is set, it also hides every view of the tagged GimmicGroup and shows UpObj. ButtonUp runs
 * UpEvent.
 */
using UnityEngine;

public class GimmicEventBase : MonoBehaviour
{
	private GimmicGroup gimmic;

	[SerializeField]
	private GameObject UpObj;

	public System.Action DownEvent{get;set;}

	public System.Action UpEvent{get;set;}


	protected virtual void Awake()
	{
	}
	
	
	protected virtual void Start()
	{
		// Needs an object tagged GimmicGroup in the scene; ButtonDown uses this reference when
		// UpObj is set.
		gimmic = GameObject.FindGameObjectWithTag("GimmicGroup").GetComponent<GimmicGroup>();
	}

	public virtual void ButtonDown()
	{
		ButtonTweenScale buttonscale = gameObject.GetComponent<ButtonTweenScale> ();
		if (buttonscale != null) {
			buttonscale.StarUp ();
		}
		if (DownEvent != null)
		{
			DownEvent();
			if(UpObj!=null){
				gimmic.GimmicUnDisp();
				UpObj.SetActive(true);
				Singleton<GM_Base>.Instance.GimmicDisp(UpObj.name);
				Singleton<NGUIManager>.Instance.GimmicDisp();
			}
		}
	}

	public virtual void ButtonUp()
	{
		if(UpEvent != null)
		{
			UpEvent();
		}
	}
}
