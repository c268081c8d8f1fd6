/*
 * A palette entry for sub-meshes. Clicking destroys any piece being created, then spawns
 * CreateManage's subMesh prefab with this entry's mesh, material and meshIndex as the new
 * creatingObj.
 */
using UnityEngine;

public class SelectSubMesh : SelectItem 
{
	// Use this for initialization
	new void Start () 
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnMouseDown()
	{
		if(creatingObjsManage.creatingObj)
			Destroy(creatingObjsManage.creatingObj.gameObject);
		GameObject go = GameObject.Find("/CreatingObjs").GetComponent<CreateManage>().subMesh;
		GameObject newObj = (GameObject)Instantiate(go,new Vector3(0,10000,0), Quaternion.identity);
		newObj.GetComponent<MeshFilter>().mesh = gameObject.GetComponent<MeshFilter>().mesh;
		newObj.renderer.material = (gameObject.renderer.material);
		// The added MeshCollider is a trigger, so it reports overlaps instead of colliding.
		newObj.AddComponent<MeshCollider>();
		newObj.collider.isTrigger = true;
		SubMesh sub = newObj.GetComponent<SubMesh>();
		sub.meshIndex = meshIndex;
		creatingObjsManage.creatingObj = sub;	
	}
}
