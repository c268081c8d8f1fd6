/*
 * Adds two sliders to the building UI. One sets the weapon joint's x angle between 0 and 89; the
 * other sets the base joint's z angle within plus or minus its maxAngle.z. Both are written back
 * on every GUI pass, with the other axes zeroed.
 */
using UnityEngine;

public class WeaponBuildingUI : BuildingUI {
	SphereJoint jointBase;
	SphereJoint jointWeapon;
	
	void OnEnable(){
		jointBase=GetComponent<SphereJoint>();
		jointWeapon=GetComponent<WeaponBuilding>().weapon.GetComponent<SphereJoint>();
	}
	
	protected override void OtherUI(){
		Rect labX=new Rect(265,60,20,30);
		GUI.Label(labX,"x");
		Rect labY=new Rect(265,90,20,30);
		GUI.Label(labY,"y");
		float angx=jointWeapon.angle.x;
		Rect slidex=new Rect(275,65,200,30);
		angx=GUI.HorizontalSlider(slidex, angx, 0, 89);
		jointWeapon.angle=new Vector3(angx,0,0);
		float angy=jointBase.angle.z;
		Rect slidey=new Rect(275,95,200,30);
		angy=GUI.HorizontalSlider(slidey, angy, -jointBase.maxAngle.z, jointBase.maxAngle.z);
		jointBase.angle=new Vector3(0,0,angy);
	}
}
