/*
 * Sets up the robot editor scene. In Start it hooks WeaponRacksUp to the end of the WeaponDown
 * clip, builds the rack for CrossScene's robotType, spawns that type's body, and focuses the
 * camera and selection on its shoulder. The rack animations toggle mainUI.boolWeapnRackEnable, and
 * the Menu button asks whether to return to the RobotType scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponRack : MonoBehaviour {
	public MainUI mainUI;
	MeshSuit meshSuit;
	public List<GameObject> robTypes;
	GameObject rack;
	void Start () {
		mainUI=GameObject.Find("/Main Camera").GetComponent<MainUI>();
		// An event at the clip's full length runs WeaponRacksUp when WeaponDown finishes, so the
		// racks rise again unless MainUI is in the Test or Anim state.
		AnimationEvent e=new AnimationEvent();
		e.time=gameObject.animation.GetClip("WeaponDown").length;
		e.functionName="WeaponRacksUp";
		gameObject.animation.GetClip("WeaponDown").AddEvent(e);
		RobotParts rp=ChangeRobotType();
		GameObject robPref=rp.bodyPrefab;
		GameObject robot;
		
		Vector3 pos=new Vector3(-10.92577f,-15.83789f,62.34995f);			
		robot=(GameObject)Instantiate(robPref, pos, Quaternion.identity);
		robot.tag="Body";
		robot.name="Body";
		BodyState bs=robot.GetComponent<BodyState>();
		Transform shoulder=robot.transform.Find("Shoulder");
		
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus=shoulder;
		
		AttachObj ao=shoulder.GetComponent<AttachObj>();
		BasicObj.mousepickObj=ao;
		bs.focusObj=ao;
		bs.OnStructState();
	}
	/// <summary>
	/// Destroys any previous rack, then instantiates the first prefab whose name equals robotType
	/// under this transform with an identity local transform. Returns null if no prefab matches.
	/// </summary>
	public RobotParts ChangeRobotType(){
		RobotParts rp=null;
		if(rack){
			Destroy(rack);
		}
		
		foreach(GameObject goRack in robTypes){
			if(goRack.name==CrossScene.Instance().robotType){
				rack=(GameObject)Instantiate(goRack, new Vector3(0,0,0), goRack.transform.rotation);
				rack.transform.parent=transform;
				rack.transform.localPosition=Vector3.zero;
				rack.transform.localRotation=Quaternion.identity;
				rack.transform.localScale=Vector3.one;
				rp=GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(CrossScene.Instance().robotType);
				break;
			}
		}
		return rp;
	}
	public void WeaponRacksDown(){
		// Ignored while any animation is playing, so a second press in mid-animation does nothing.
		if(animation.isPlaying) return;
		gameObject.animation.Stop();
		gameObject.animation.Play("WeaponDown");
		mainUI.boolWeapnRackEnable=false;
	}
	
	public void WeaponRacksUp(){
		if(mainUI.state==MainUI.State.Test||mainUI.state==MainUI.State.Anim)return;
		gameObject.animation.Play("WeaponUp");
		mainUI.boolWeapnRackEnable=true;
	}
	
	void Update(){
		if(Input.GetButtonDown("Menu")){
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu),Lang.S(Lang.V.Back_to_Main_Menu));
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK=OnMainMenu;
		}
	}
	void OnMainMenu(){
		Application.LoadLevel("RobotType");
	}
}
