/*
 * Marks one robot type as chosen: a click switches off the spotlight of the type named in
 * CrossScene, then lights this one and stores its object name there.
 */
using UnityEngine;

public class SelectRobotType : MonoBehaviour {
	GameObject spotlight;
	
	public Lang.V descEnum;
	
	// Use this for initialization
	void Start () {
		spotlight=transform.Find("Spotlight").gameObject;
	}
	
	public void Focus(){
		spotlight.active=true;
		CrossScene.Instance().robotType=name;
	}
	
	public void LoseFocus(){
		spotlight.active=false;
	}
	
	void OnMouseDown(){
		GameObject obj=GameObject.Find(CrossScene.Instance().robotType);
		if (obj){
			obj.GetComponent<SelectRobotType>().LoseFocus();
		}
		
		Focus();
	}
	
	void OnMouseEnter(){
		GUIHelper.tooltip=Lang.S(descEnum);
	}
	
	void OnMouseExit(){
		GUIHelper.tooltip="";
	}
}
