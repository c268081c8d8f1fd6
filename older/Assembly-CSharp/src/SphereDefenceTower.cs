/*
 * A core tower whose sphere trigger destroys bullets from other teams and shows an effect at each
 * for half a second. Planting shows the sphere's renderer, and dying hides the sphere object.
 */
using UnityEngine;

public class SphereDefenceTower : CoreTower {
    public GameObject effect;

    public override void OnSphereTrigger(Collider other) {
        BulletObj bullet = other.GetComponent<BulletObj>();
        if (!bullet)
            return;
        if (bullet.teamMember.team != buildingMember.team) {
            Destroy(other.gameObject);
            GameObject go = (GameObject)Object.Instantiate(effect, other.transform.position, Quaternion.identity);
            Destroy(go, 0.5f);
        }

    }
    /// <summary>
    /// Empty overrides stop the base hover handlers from running for this tower.
    /// </summary>
    protected override void OnMouseEnter() {

    }
    protected override void OnMouseExit() {
    }

    public override void Plant() {
        base.Plant();
        transform.parent.Find("Sphere").renderer.enabled = true;
    }
    public override void OnDie() {
        base.OnDie();
        transform.parent.Find("Sphere").gameObject.active = false;
    }

}
