/*
 * Item-box views with the same child collection and event lookup as GimmicGroup. Start hides every
 * direct child, and GimmicItemDisp shows one item by name after GimmicItemUnDisp has hidden the
 * rest.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
public class GimmicItemGroup : MonoBehaviour
{
	private GameObject GameManager;
	public GameObject[] GimmicObj;
	private string GimmicUpName = string.Empty;
	private string StageName = string.Empty;

	private List<ObjGroup> obj_group = new List<ObjGroup> ();
	
	public List<ObjGroup> eventlist{ get { return obj_group; } }

	void Awake()
	{
		
		foreach (var child in transform.Cast<Transform>().OrderBy(t => t.name)) 
		{
			ObjGroup obj = child.GetComponent<ObjGroup>(); 
			if (obj != null && !obj_group.Contains (obj))
				obj_group.Add(obj);
			
			foreach (var child2 in child.Cast<Transform>().OrderBy(t => t.name)) 
			{
				obj = child2.GetComponent<ObjGroup>(); 
				if (obj != null && !obj_group.Contains (obj))
					obj_group.Add(obj);
			}
		}
	}

	void Start(){
		GimmicObj = new GameObject[transform.childCount];	
		for (int i = 0; i < GimmicObj.Length; i++) {
			GimmicObj[i] = transform.GetChild (i).gameObject;
			GimmicObj[i].SetActive(false);			
		}
	}

	public void GimmicItemDisp(string ItemBoxName)
	{
		// Hiding everything first means the activeSelf test below always passes, so the first
		// child with a matching name is shown.
		GimmicItemUnDisp ();
		for (int i = 0; i < GimmicObj.Length; i++) {
			if (!GimmicObj[i].activeSelf && ItemBoxName == GimmicObj [i].name) {
				GimmicObj [i].SetActive (true);
				break;
			}
		}
	}
	public void GimmicItemUnDisp()
	{
		for (int i = 0; i < GimmicObj.Length; i++) {
			if (GimmicObj[i].activeSelf) {
				GimmicObj[i].SetActive (false);
				// Each item actually hidden reports its name to NGUIManager, so a call with
				// nothing shown sends no names.
				Singleton<NGUIManager>.Instance.GimmicItemName(GimmicObj[i].name);
			}
		}
	}

	public GimmicEventBase GetGimmicEvent(string name)
	{
		for (int i = 0 ; i < obj_group.Count ; i++) 
		{
			for (int j = 0 ; j < obj_group [i].eventlist.Count ; j++) 
			{
				if(obj_group[i].eventlist[j].name == name){
					return  obj_group[i].eventlist[j];
				}
			}
		}
		return null ;
	}
}
