/*
 * Planting this building turns on the WeaponBuildingAI of its parent.
 */
using UnityEngine;

public class WeaponBuilding : BuildingBase {
    public GameObject weapon;
    public override void Plant() {
        base.Plant();
        transform.parent.GetComponent<WeaponBuildingAI>().enabled =true;
    }
}
