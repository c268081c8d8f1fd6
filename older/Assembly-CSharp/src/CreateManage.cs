/*
 * Keeps the part being placed and the named prefabs; while placing, a right click deletes the part
 * and a left click binds it to bindtoObj.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateManage : MonoBehaviour
{
	public BasicObj creatingObj;
	public GameObject subMesh;
	public List<GameObject> prefabs;
	
	/// <summary>
	/// Creates the prefab.
	/// </summary>
	/// <returns>
	/// The prefab.
	/// </returns>
	/// <param name='name'>
	/// Name.
	/// </param>
	public GameObject CreatePrefab(string name)
	{
		foreach(GameObject prefab in prefabs)
		{
			if(prefab.name==name)				
			{
				return (GameObject)Instantiate(prefab,new Vector3(0,0,0),prefab.transform.rotation);
			}
		}
		// An unknown name yields a new empty GameObject, not null.
		return new GameObject();
	}
	void Update ()
	{
		if(creatingObj)
		{
			if(Input.GetMouseButtonDown(1))
			{
				creatingObj.OnDelete();
			}
			else if(Input.GetMouseButtonDown(0))
			{
				if(creatingObj.bindtoObj)
				creatingObj.MouseDown(creatingObj.bindtoObj.gameObject);
			}
		}
	}
}
