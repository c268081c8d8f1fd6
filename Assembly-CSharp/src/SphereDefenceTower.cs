/*
 * Makes a core tower that also acts as a shield. Bullets from another team that reach its sphere
 * trigger are destroyed and replaced by a half-second effect. Planting shows the sibling "Sphere"
 * renderer and death deactivates it.
 */
using UnityEngine;


public class SphereDefenceTower : CoreTower
{
    public GameObject effect;
    
    public override void OnSphereTrigger(Collider other)
    {
        BulletObj bo = other.GetComponent<BulletObj>();
        if (!bo)
        {
            return;
        }

        if (bo.teamMember.team != this.buildingMember.team)
        {
            Destroy(other.gameObject);
            GameObject go = (GameObject)Instantiate(effect, other.transform.position, Quaternion.identity);
            Destroy(go, 0.5f);
        }
    }

    /// <summary>
    /// Overridden with empty bodies, so the base hover reactions do not run for this tower.
    /// </summary>
    protected override void  OnMouseEnter()
    {
        
    }
    protected override void OnMouseExit()
    {
      
    }

    public override void Plant()
    {
        base.Plant();
        transform.parent.Find("Sphere").renderer.enabled = true;
    }
    public override void OnDie()
    {
        base.OnDie();
        transform.parent.Find("Sphere").gameObject.active = false;
    }
}
