/*
 * A clickable palette entry. Clicking first tells any piece already being created to delete
 * itself. It then spawns a copy of createObj with this entry's mesh, material and meshIndex, which
 * becomes CreateManage's creatingObj. Hovering highlights the entry and shows its localized
 * description as the tooltip.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour 
{
	protected CreateManage creatingObjsManage;
	public int meshIndex;
	public Lang.V descEnum;
	public GameObject createObj;
	// Use this for initialization
	protected void Start () 
	{
		creatingObjsManage = GameObject.Find("/CreatingObjs").GetComponent<CreateManage>();
	}
	
	void OnMouseEnter()
	{
		renderer.material.shader = Shader.Find("Reflective/Specular");	
		GUIHelper.tooltip = Lang.S(descEnum);
	}
	
	void OnMouseExit()
	{
		renderer.material.shader = Shader.Find("Reflective/Diffuse");
		GUIHelper.tooltip = "";
	}
	
	void OnMouseDown()
	{
		
		if(creatingObjsManage.creatingObj)
			creatingObjsManage.creatingObj.OnDelete();
		// The copy starts at height 10000, away from the scene's objects.
		GameObject newObj = (GameObject)Instantiate(createObj,new Vector3(0, 10000,0),Quaternion.identity);
		newObj.name = createObj.name;
		newObj.renderer.material = (gameObject.renderer.material);
		newObj.GetComponent<MeshFilter>().mesh = gameObject.GetComponent<MeshFilter>().mesh;
		AttachObj attachObj = newObj.GetComponent<AttachObj>();
		attachObj.meshIndex = meshIndex;
		creatingObjsManage.creatingObj = attachObj;
	}
}
