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
		Rect rect1 = new Rect(265,60,20,30);
		GUI.Label(rect1,"x");
		Rect rect2 = new Rect(265,90,20,30);
		GUI.Label(rect2,"y");
		Rect rect3 = new Rect(275,65,200,30);
		float angle = GUI.HorizontalSlider(rect3,jointWeapon.angle.x,0, 89);
		jointWeapon.angle = new Vector3(angle,0,0);		

		Rect rect4 = new Rect(275,95,200,30);
		angle = GUI.HorizontalSlider(rect4,jointBase.angle.z,
		                              -jointBase.maxAngle.z,jointBase.maxAngle.z);
		jointBase.angle = new Vector3(0,0,angle);		
	}
}
