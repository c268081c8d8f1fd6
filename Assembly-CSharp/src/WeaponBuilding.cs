using UnityEngine;

public class WeaponBuilding : BuildingBase
{
    public GameObject weapon;
    

    public override void Plant()
    {
        base.Plant();
        ((WeaponBuildingAI)transform.parent.GetComponent<WeaponBuildingAI>()).enabled = true;
    }
}
