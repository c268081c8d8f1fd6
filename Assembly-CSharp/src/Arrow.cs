/*
 * A projectile that lasts 15 seconds. On its first hit it drops its physics, shoves any struck
 * rigidbody with twice its velocity, sticks to it and is removed 5 seconds later.
 */
using UnityEngine;

public class Arrow : BulletObj {
	protected void Start () {
		base.Start ();
		objtype = GameObjType.Arrow;
		Destroy (gameObject, 15f);
	}

	public override Transform FindBody () {
		if (!teamMember)
			return null;
		return teamMember.transform;
	}

	protected override void OnCollisionEnter(Collision collisionInfo) {
		base.OnCollisionEnter (collisionInfo);
		// Destroy waits until the end of the frame, so rigidbody.velocity can still be read below.
		Destroy (rigidbody);
		Destroy (collider);
		Collider col = collisionInfo.contacts [0].otherCollider;
		Rigidbody rig = col.attachedRigidbody;
		if (rig) {
			rig.AddForce(rigidbody.velocity*2, ForceMode.Impulse);
			transform.parent = col.transform;
		}
		Destroy (gameObject, 5f);
	}

	public override bool OnCollide(Collision collisionInfo, GameObj other) {
		base.OnCollide(collisionInfo, other);
		return true;
	}
}
