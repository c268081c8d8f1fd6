/*
 * Adds a key field to the object UI. Clicking it opens KeyCodeUI, whose OnRecordKey callback
 * stores the chosen key on this Weapon.
 */
using UnityEngine;
using BECodeLib;
public class WeaponUI : ObjUI {
	Weapon weapon;
	public Rect[] rects2=new Rect[2];
	
	protected new void OnEnable(){ //隐藏父类的OnEnable方法
		base.OnEnable();
		weapon=GetComponent<Weapon>();
	}
	
	protected override void OtherUI(){
		GUI.Label(rects2[0],"Key:");
		if (GUI.Button(rects2[1],weapon.keyCode.ToString())){
			KeyCodeUI kui=GameObject.Find("/Main Camera").GetComponent<KeyCodeUI>();
			kui.cbOnOK=OnRecordKey;
			kui.enabled=true;
		}
	}
	
	void OnRecordKey(KeyCode keycode){
		weapon.keyCode=keycode;
	}
}
