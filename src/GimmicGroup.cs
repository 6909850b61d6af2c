/*
 * Holds a stage's switchable gimmick views and the lookup from names to their event components.
 * Awake gathers ObjGroup components from children and grandchildren, in name order and without
 * duplicates, so other scripts' Start can call GetGimmicEvent. Start then takes every direct child
 * as a view and hides them all. GimmicDisp shows one view and GimmicUnDisp hides all.
 * RedisplayCheck maps the shown view to the view it returns to, and Redisplay shows that one.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class GimmicGroup : MonoBehaviour
{
	private GameObject GameManager;
	public GameObject[] GimmicObj;
	public string GimmicUpName = string.Empty;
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
		// Drops the first two characters of the level name; the name must be at least two
		// characters long or Substring throws.
		StageName = Application.loadedLevelName.Substring(2);	
		GameManager = GameObject.Find ("GameManager");
	}

	public bool RedisplayCheck()
	{
		// No break: if several views are active, the last one in child order wins, and if none is
		// active GimmicUpName keeps its previous value.
		for (int i = 0 ; i < GimmicObj.Length ; i++) {
			if (GimmicObj [i].activeSelf) {
				GimmicUpName = GimmicObj[i].name;
			}
		}

		// Each match renames GimmicUpName to its parent view and returns true, e.g. Card2 becomes
		// Card; an unlisted name returns false and stays as is.
		if (GimmicUpName == "Card") {
			GimmicUpName = "Chick";
			return true;
		}
		if (GimmicUpName == "Card2") {
			GimmicUpName = "Card";
			return true;
		}
			
		// Leaving any of these views stops the named audio clip, if it is playing, before going
		// back to Shelf.
		if (GimmicUpName == "Helicopter" || GimmicUpName == "Aquarium" || GimmicUpName == "Chick" || GimmicUpName == "Pot" || GimmicUpName == "Hock" || GimmicUpName == "Bottle" ) {
			if(AudioController.IsPlaying( "水槽" ))
			{
				AudioController.Stop( "水槽" );
			}
			GimmicUpName = "Shelf";
			return true;
		}
		if (GimmicUpName == "FlowerMark") {
			GimmicUpName = "BaseFlowr";
			return true;
		}
		if (GimmicUpName == "IceTenkey") {
			GimmicUpName = "IceBase";
			return true;
		}
		if (GimmicUpName == "Fruit") {
			GimmicUpName = "Bench";
			return true;
		}
		if (GimmicUpName == "BaseUp" || GimmicUpName == "BaseTop" || GimmicUpName == "Pole") {
			GimmicUpName = "Base";
			return true;
		}

		if (GimmicUpName == "PoleUp") {
			GimmicUpName = "Pole";
			return true;
		}

		if (GimmicUpName== "Anchor") {
			GimmicUpName = "Aquarium";
			return true;
		}

		if (GimmicUpName  == "Teapot") {
			GimmicUpName = "Table";
			return true;
		}

		if (GimmicUpName== "PotName") {
			GimmicUpName = "Pot";
			return true;
		}

		if (GimmicUpName == "PlateBase") {
			GimmicUpName = "Statue";
			return true;
		}

		if (GimmicUpName == "BenchDown") {
			GimmicUpName = "Bench";
			return true;
		}


		return false;

	}

	public void Redisplay()
	{
		for (int i = 0 ; i < GimmicObj.Length ; i++) {
			// The name is cleared on the first match, so later children no longer match; with no
			// match the name is kept.
			if (GimmicObj [i].name == GimmicUpName) {
				GimmicObj [i].SetActive (true);
				GimmicUpName = string.Empty;
			}
		}
		Singleton<NGUIManager>.Instance.GimmicDisp();
	}

	public void GimmicDisp(string Name)
	{
		for (int i = 0 ; i < GimmicObj.Length ; i++) {
			if (GimmicObj [i].name == Name) {
				GimmicObj[i].SetActive(true);
				break;
			}
		}
	}

	public void GimmicUnDisp()
	{
		for (int i = 0 ; i < GimmicObj.Length ; i++) {
			if (GimmicObj [i].activeSelf) {
				GimmicObj[i].SetActive(false);
			}
		}
	}

	public GimmicEventBase GetGimmicEvent(string name)
	{
		// Linear search in ObjGroup order that returns the first event whose GameObject has this
		// name, or null.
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
