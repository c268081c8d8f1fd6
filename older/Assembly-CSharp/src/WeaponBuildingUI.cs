/*
 * Adds two sliders to the building window: one sets the mounted weapon's joint x angle in 0..89,
 * the other sets the base joint's z angle within its ±maxAngle.z limit.
 */
using UnityEngine;

public class WeaponBuildingUI : BuildingUI
{
	SphereJoint jointBase;
	SphereJoint jointWeapon;
	
	void OnEnable()
	{
		jointBase = GetComponent<SphereJoint>();
		jointWeapon = GetComponent<WeaponBuilding>().weapon.GetComponent<SphereJoint>();
	}
	
	protected override void OtherUI()
	{
		Rect labX = new Rect(265,60,20,30);
		GUI.Label(labX,"x");
		Rect labY = new Rect(265,90,20,30);
		GUI.Label(labY,"y");
		Rect slidex = new Rect(275,65,200,30);
		float angle = GUI.HorizontalSlider(slidex,jointWeapon.angle.x,0, 89);
		// The other two axes of each joint angle are reset to 0 on every GUI pass.
		jointWeapon.angle = new Vector3(angle,0,0);		

		Rect slidey = new Rect(275,95,200,30);
		angle = GUI.HorizontalSlider(slidey,jointBase.angle.z,
		                              -jointBase.maxAngle.z,jointBase.maxAngle.z);
		jointBase.angle = new Vector3(0,0,angle);		
	}
}
