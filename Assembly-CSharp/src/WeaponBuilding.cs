/*
 * Turns on the parent's WeaponBuildingAI when planted, so the weapon AI runs only once the
 * building is placed.
 */
using UnityEngine;

public class WeaponBuilding : BuildingBase
{
    public GameObject weapon;
    

    public override void Plant()
    {
        base.Plant();
        transform.parent.GetComponent<WeaponBuildingAI>().enabled = true;
    }
}
