/*
 * Spins the tower's SphereJoint about Z at 500 degrees per second. It also slides the weapon along
 * local Z between 0.5-moveDelta and 0.5+moveDelta, which is 0 to 1 with the default.
 */
using UnityEngine;

public class SwordTower : BuildingBase {

    public Transform weapon;
    SphereJoint jointBase;
    
    public float moveDelta = 0.5f;
	protected override void Start () {

        if (this.boolStart)
            return;
        base.Start();
        this.jointBase = GetComponent<SphereJoint>();
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        weapon.localPosition = new Vector3(0, 0, Mathf.Sin(Time.time * 2)*moveDelta + 0.5f);

        this.jointBase.angle = new Vector3(0, 0, Time.time *500);
	}
}
