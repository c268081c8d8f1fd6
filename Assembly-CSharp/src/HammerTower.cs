/*
 * Spins this tower's SphereJoint about Z at 300 degrees per second of game time. It also redraws a
 * line from the tower to a sibling named "hammer" on every physics step.
 */
using UnityEngine;

public class HammerTower : BuildingBase {

    SphereJoint jointBase;
    LineRenderer line;

    Transform hammer;

	protected override void Start () {

        if (this.boolStart)
            return;
        base.Start();
        jointBase = GetComponent<SphereJoint>();
        line = GetComponent<LineRenderer>();
        hammer = transform.parent.Find("hammer").transform;
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        jointBase.angle = new Vector3(0, 0, Time.time * 300);

        line.SetPosition(0, this.transform.position);
        line.SetPosition(1, hammer.position);
	}
}
