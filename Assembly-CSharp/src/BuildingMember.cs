/*
 * Team member for buildings, which can never be cut. On death it removes its parts' joints, stops
 * its weapon AI, drops its Base from the GroundPlane's building list and destroys itself after
 * three seconds.
 */
using UnityEngine;

public class BuildingMember : TeamMember {

	// Use this for initialization
	public override void Start () {
		base.Start ();
		boolCanCut = false;
	}

	public override void OnDie (bool boolexplode) {
		// The boolDie flag makes repeated OnDie calls no-ops.
		if (boolDie)
			return;
		base.OnDie (boolexplode);
		boolDie = true;

		for (int i = 0; i < transform.childCount; ++i) {
			Transform part = transform.GetChild(i);
			Destroy (part.GetComponent<SphereJoint>());
			Destroy (part.GetComponent<ConfigurableJoint>());
		}

		if (GetComponent<WeaponBuildingAI>()) {
			GetComponent<WeaponBuildingAI>().enabled = false;
		}
		BuildingBase buildingBase = transform.Find("Base").GetComponent<BuildingBase>();
		GameObject.Find("/Plane").GetComponent<GroundPlane>().DelBuilding(buildingBase);
		buildingBase.OnDie();
		buildingBase.enabled = false;

		Destroy (gameObject, 3f);
	}
}
