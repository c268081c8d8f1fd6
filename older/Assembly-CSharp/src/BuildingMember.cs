/*
 * Team member for buildings. It cannot be cut. On death it removes its child joints, stops any
 * weapon AI, unregisters its base from the ground plane and is destroyed three seconds later.
 */
using UnityEngine;

public class BuildingMember : TeamMember 
{
	public BuildingMember()
	{
		
	}
	
	public override void Start ()
	{
		base.Start ();
		boolCanCut=false;
	}
	
	public override void OnDie (bool boolexplode)
	{
		// boolDie keeps repeated death calls from running this teardown twice.
		if(boolDie)
			return;
		
		base.OnDie (boolexplode);
		boolDie=true;
		
		for(int i=0;i<transform.childCount;i++)
		{
			Transform child=transform.GetChild(i);
			Destroy(child.GetComponent<SphereJoint>());
			Destroy(child.GetComponent<ConfigurableJoint>());
		}
		
		if(GetComponent<WeaponBuildingAI>())
			GetComponent<WeaponBuildingAI>().enabled=false;
		BuildingBase bb=transform.Find("Base").GetComponent<BuildingBase>();
		GameObject.Find("/Plane").GetComponent<GroundPlane>().DelBuilding(bb);
		bb.OnDie();
		bb.enabled=false;
		
		Destroy(this.gameObject,3);
	}
}
