/*
 * Moves its weapon back and forth along local z, between 0.5 minus moveDelta and 0.5 plus
 * moveDelta on a sine. It also spins its base joint at 500 degrees per second.
 */
using UnityEngine;

public class SwordTower : BuildingBase {
    public Transform weapon;
    SphereJoint jointBase;
    public float moveDelta = 0.5f;
    protected override void Start() {
        if (boolStart)
            return;
        base.Start();
        jointBase = GetComponent<SphereJoint>();
    }

    void FixedUpdate() {
        weapon.localPosition = new Vector3(0, 0, Mathf.Sin(Time.time * 2) * moveDelta + 0.5f);
        jointBase.angle = new Vector3(0, 0, Time.time * 500);
    }

}
