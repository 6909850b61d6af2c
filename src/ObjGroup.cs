/*
 * At Awake, gathers GimmicEventBase components from its direct children and grandchildren into
 * eventlist, skipping duplicates. StageGroup searches this list by name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ObjGroup : MonoBehaviour {

	private List<GimmicEventBase> gimmic_group = new List<GimmicEventBase>();
	public List<GimmicEventBase> eventlist{get{return gimmic_group;}}

	void Awake () {
		// Children are visited in name order, and each child's own children are added right after
		// it. Deeper levels are not searched.
		foreach(Transform t in transform.Cast<Transform>().OrderBy(t => t.name)){
			GimmicEventBase gimmic = t.GetComponent<GimmicEventBase>();
			if(gimmic != null){
				if (!gimmic_group.Contains(gimmic)) {
					gimmic_group.Add(gimmic);
				}
			}
			foreach(Transform a_child in t.Cast<Transform>().OrderBy(c => c.name)){
				GimmicEventBase child_gimmic = a_child.GetComponent<GimmicEventBase>();
				if(child_gimmic != null){
					if (!gimmic_group.Contains(child_gimmic)) {
						gimmic_group.Add(child_gimmic);
					}
				}
			}
		}
	}
}
