/*
 * While a part is being created, a right click deletes it and a left click binds it to bindtoObj
 * if one is set. GetRobotParts returns the first prefab whose name matches, or null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateManage : MonoBehaviour {

	public BasicObj creatingObj;
	
	public List<GameObject> prefabs;
	
	public RobotParts GetRobotParts(string type){
		foreach(GameObject go in prefabs){
			if (go.name == type){
				return go.GetComponent<RobotParts>();
			}
		}
		return null;
	}

	void Update () {
		if (creatingObj){
			if (Input.GetMouseButtonDown(1)){
				creatingObj.OnDelete();
			}
			else if (Input.GetMouseButtonDown(0) && creatingObj.bindtoObj){
				creatingObj.MouseDown(creatingObj.bindtoObj.gameObject);
			}
		}
	}
}
