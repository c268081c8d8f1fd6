/*
 * Magnet body part that, when a melee weapon from another body touches it, joins itself to that
 * weapon with a breakable FixedJoint and slows the weapon owner's Foot movement.
 */
using UnityEngine;

public class Magnet : BodyObj {
	// Use this for initialization
	protected override void Start () {
		base.Start();
		objtype = GameObjType.Magnet;
	}
	
	public override bool OnCollide(Collision collisionInfo, GameObj other) {
		// add fixed joint
		Transform body = FindBody();
		Transform enemy = other.FindBody();
		// A weapon on the same body as this magnet is ignored.
		if (body == enemy) return false;
		
		if (other is MeleeObj) {
			MeleeObj mObj = other as MeleeObj;
			StickTo(mObj);
			if (enemy && enemy.Find("Foot")) {
				enemy.Find("Foot").GetComponent<BodyMove>().Slow(1);
			}
		}
		return false;
	}
	
	void StickTo(MeleeObj obj) {
		FixedJoint fj = collider.attachedRigidbody.gameObject.AddComponent<FixedJoint>();
		fj.connectedBody = obj.collider.attachedRigidbody;
		fj.breakForce = 10;
		fj.breakTorque = 10;
	}
}
