using UnityEngine;

public class Sword : MeleeObj {
	/***cut will deduce target max health***/
	public float cutRate = 0.5f;

	// Use this for initialization
	protected void Start () {
		base.Start();
		objtype = GameObjType.Sword;
	}
	
	public override bool OnCollide(Collision collisionInfo, GameObj other) {
		if (base.OnCollide(collisionInfo, other)) {
			//change the target's enrgy `
			BodyObj b = other as BodyObj;
			if (b) {
				// Cut amount = damageRate * cutRate * impact speed, e.g. 10 * 0.5 * 4 = 20.
				b.OnCut(member.damageRate * cutRate * collisionInfo.relativeVelocity.magnitude);
			}
			// Non-body targets still count as handled.
			return true;
		}
		return false;
	}
}
