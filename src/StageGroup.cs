/*
 * Collects ObjGroup components from its children and grandchildren, then finds gimmick events by
 * object name across those groups.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StageGroup : MonoBehaviour {

	private List<ObjGroup> obj_group = new List<ObjGroup>();
	public List<ObjGroup> eventlist{get{return obj_group;}}
	 
	private Dictionary<string, GimmicEventBase> _eventlist = new Dictionary<string, GimmicEventBase>();
	public Dictionary<string, GimmicEventBase> EventList {get{return _eventlist;}}
	
	void Awake () {
		// Uses the same two-level, name-sorted, duplicate-free scan as ObjGroup, one level higher.
		foreach(Transform t in transform.Cast<Transform>().OrderBy(t => t.name)){
			ObjGroup group = t.GetComponent<ObjGroup>();
			if(group != null){
				if (!obj_group.Contains(group)) {
					obj_group.Add(group);
				}
			}
			foreach(Transform a_child in t.Cast<Transform>().OrderBy(c => c.name)){
				ObjGroup child_group = a_child.GetComponent<ObjGroup>();
				if(child_group != null){
					if (!obj_group.Contains(child_group)) {
						obj_group.Add(child_group);
					}
				}
			}
		}
	}
	
	public GimmicEventBase GetGimmicEvent(string name){
		// Searches the groups in collection order and returns the first match, so a repeated name
		// resolves to the earliest entry; returns null when nothing matches.
		for(int i=0 ; i < obj_group.Count ; i++){
			for(int j=0;j<obj_group[i].eventlist.Count;j++){
				if(obj_group[i].eventlist[j].name == name){
					return obj_group[i].eventlist[j];
				}
			}
		}
		return null;
	}
	
	public GimmicEventBase _GetGimmicEvent(string name){
		// The Dictionary indexer throws KeyNotFoundException when the key is missing, rather than
		// returning null.
		return _eventlist[name];
	}
}
