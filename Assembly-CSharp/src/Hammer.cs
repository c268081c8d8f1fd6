/*
 * A melee part whose successful hits also make the struck part dizzy in proportion to impact
 * speed.
 */
using UnityEngine;

public class Hammer : MeleeObj {

	public float dizzyRate=0.1f;
	public Hammer () {
		
	}
	
	// Use this for initialization
	protected void Start () {
		base.Start();
		objtype = GameObjType.Hammer;
	}
	
	//锤子额外伤害是造成眩晕
	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		if(base.OnCollide(collisionInfo,other))
		{
				BodyObj bodyObj=(BodyObj)other;
				// With dizzyRate 0.1 and a relative speed of 20, OnDizzy receives 2.
				bodyObj.OnDizzy(dizzyRate*collisionInfo.relativeVelocity.magnitude);
				return true;
		}
		return false;
	}
}
