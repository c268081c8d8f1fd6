/*
 * A clickable catalogue item: hovering highlights it and shows its tooltip, and a click replaces
 * any object being placed with a fresh copy of createObj.
 */
using UnityEngine;

public class SelectItem : MonoBehaviour {
	protected CreateManage creatingObjsManage;
	
	public int meshIndex;
	
	public Lang.V descEnum;
	
	public GameObject createObj;
	
	protected void Start(){
		creatingObjsManage=GameObject.Find("/CreatingObjs").GetComponent<CreateManage>();
	}
	
	//@MK2GUI
	void OnMouseEnter(){
		renderer.material.shader=Shader.Find("Reflective/Specular");
		GUIHelper.tooltip=Lang.S(descEnum);
	}
	
	//@MK2GUI
	void OnMouseExit(){
		renderer.material.shader=Shader.Find("Specular");
		GUIHelper.tooltip="";
	}
	
	//@MK2GUI
	void OnMouseDown(){
		if (creatingObjsManage.creatingObj){
			creatingObjsManage.creatingObj.OnDelete();
		}
		
		GameObject newObj = (GameObject)Instantiate(createObj,
				new Vector3(0,10000,0),Quaternion.identity);
		// The copy keeps the prefab's name without the Clone suffix, and it must carry an
		// AttachObj.
		newObj.name=createObj.name;
		
		AttachObj attachObj=newObj.GetComponent<AttachObj>();
		attachObj.meshIndex=meshIndex;
		
		creatingObjsManage.creatingObj=attachObj;
	}
}
