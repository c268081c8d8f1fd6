/*
 * Holds a robot type's part prefabs and its body prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;


public class RobotParts : MonoBehaviour {
	public List<GameObject> prefabs;
	public GameObject bodyPrefab;
	
	public GameObject CreatePrefab(string name){
		foreach (GameObject prefab in prefabs){
			if (prefab.name==name){
				return (GameObject)Instantiate(prefab,new Vector3(0,0,0),prefab.transform.rotation);
			}
		}
		// A name with no matching prefab yields a new empty GameObject, never null.
		return new GameObject();
	}
}
