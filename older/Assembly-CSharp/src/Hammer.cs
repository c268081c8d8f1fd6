/*
 * Melee part whose accepted hits make the struck body dizzy.
 */
using UnityEngine;

public class Hammer : MeleeObj {

	public float dizzyRate = 0.1f;

	// Use this for initialization
	protected void Start () {
		base.Start();
		objtype = GameObjType.Hammer;
	}
	
	public override bool OnCollide (Collision collisionInfo, GameObj other)
	{
		if (base.OnCollide(collisionInfo, other)) {
			//change the target's enrgy `
			BodyObj b = other as BodyObj;
			// For example, a 20 unit/s impact with dizzyRate 0.1 passes 2.
			b.OnDizzy(dizzyRate * collisionInfo.relativeVelocity.magnitude);
			return true;
		}
		return false;
	}
}
