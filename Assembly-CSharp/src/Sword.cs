/*
 * A melee part that, after a base hit succeeds, also cuts a BodyObj target.
 */
using UnityEngine;

//可伤害body 没有特殊处理

public class Sword : MeleeObj {
	
	public float cutRate=0.5f;
	
	public Sword()
	{
	
	}
	// Use this for initialization
	protected void Start () {
		base.Start();
		objtype = GameObjType.Sword;
	}
	
	//剑撞击造成额外伤害：截肢
	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		if(base.OnCollide(collisionInfo,other))
		{
				BodyObj bodyObj=other as BodyObj;
				if(bodyObj)
				bodyObj.OnCut(member.damageRate*cutRate*collisionInfo.relativeVelocity.magnitude);
				// Returns true even when the target is not a BodyObj and no cut was applied.
				return true;
		}
		return false;
	}
}
