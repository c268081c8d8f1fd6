/*
 * A magnet part that welds itself to another robot's MeleeObj part with a breakable FixedJoint
 * when it is the acting side of the collision, and slows that robot.
 */
using UnityEngine;

//磁铁，吸铁石，吸金属物体
public class Magnet:BodyObj {
	//两铁块相遇则粘到一起，形成了框架，消灭了bodyobj和robotmember的Count的对应关系
	public Magnet()
	{
		
	}

	protected override void Start () {
		base.Start();
		objtype = GameObjType.Magnet;
	}
	
	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		//铁身碰铁身不管
		Transform body=FindBody();
		Transform otherBody=other.FindBody();
		
		// Parts of the same robot are ignored, including two parts that both have no body.
		if(body==otherBody) return false;
		
		if(other is MeleeObj)
		{
			MeleeObj meleeObj=(MeleeObj)other;
			StickTo(meleeObj);
			if(otherBody&&otherBody.Find("Foot"))
				otherBody.Find("Foot").GetComponent<BodyMove>().Slow(1f);//接受磁力的部分受到牵制速度变慢

		}
		
		
		// Returns false in every case, even after sticking.
		return false;
	}
	
	//和一个MeleeObj接触，让双方的部件之间连起固定关节
	private void StickTo(MeleeObj obj)
	{
		FixedJoint fixedJoint=collider.attachedRigidbody.gameObject.AddComponent<FixedJoint>();
		fixedJoint.connectedBody=obj.collider.attachedRigidbody;
		// The low break limits let a strong pull tear the weld apart.
		fixedJoint.breakForce=20;
		fixedJoint.breakTorque=20;
	}
}
