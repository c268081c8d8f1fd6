/*
 * On its first collision after Start, the shell collects every collider within damageRange. It
 * damages stone blocks and heats enemy-team parts, both by distance, and plays a near or far
 * explosion. It then hides itself, stops responding and is destroyed two seconds later.
 */
using UnityEngine;

public class CannonBall : BulletObj{

	public GameObject explosion;
	public GameObject simpleExplosion;
	
	public float damageRange;
	public Transform body;
	public Collider[] colliders;
	protected override void Start () {
		base.Start();
		objtype = GameObjType.CannonBall;
	}
	
	//寻找伤害施加体
	public override Transform FindBody()
	{
		return body;
	}
	
	protected override void OnCollisionEnter (Collision collisionInfo) {
		
		// boolStart comes from GameObj.Start, so a collision that arrives before Start has run is
		// ignored; enabled is cleared at the end, so each shell explodes only once.
		if (!boolStart || !enabled) return;

			//计算爆炸体半径
		colliders = Physics.OverlapSphere(transform.position,damageRange);
		
		// Every copy heats what it hits, so the victim's own peer sends the burn; online, only the
		// shooter's own copy damages stone, so each break is counted once across peers.
		bool mine = CrossScene.Instance().boolOnline&& teamMember.networkView.isMine || !CrossScene.Instance().boolOnline;
		foreach(Collider obj in colliders)
		{
			if (collider == obj) continue; //排除自己

			BodyObj bodyObj=obj.GetComponent<BodyObj>();
			if(!bodyObj) //如果不是BodyObj则可能是石头
			{
				StoneBlock stoneBlock=obj.GetComponent<StoneBlock>();

				if(stoneBlock && mine)
				{
					Vector3 offset=transform.position-obj.transform.position;
					float distance=offset.magnitude;
					// Stone damage falls off with distance: with both damageRates at 1 and the
					// block 0.9 away, OnDamage gets 10/(0.1+0.9)=10. Only when OnDamage returns
					// true online is the break sent, buffered so peers that join later also see
					// it.
					if(stoneBlock.OnDamage(10*teamMember.damageRate*damageRate/(0.1f+distance)) &&CrossScene.Instance().boolOnline)
					{
						stoneBlock.plane.GetComponents<NetworkView>()[0].RPC("RPCStoneBlockBreak",RPCMode.OthersBuffered,(int)stoneBlock.posX,(int)stoneBlock.posY,(int)stoneBlock.posZ);	
					}
				}
				
				continue; //pass
			}

			Transform body=bodyObj.FindBody();
			if(!body) continue; //如果没找到Body则pass

			TeamMember item=body.GetComponent<TeamMember>();
			// Parts of the shooter's own team are skipped, so a shell never heats its own side.
			if(teamMember.team!=item.team)
			{
				Vector3 offset=transform.position-obj.transform.position;
				float distance=offset.magnitude;
				// OverlapSphere tests bounds, but this check measures to the collider's transform,
				// so some overlapping parts are still left out.
				if(distance<damageRange)
				{
					print("damageRate="+damageRate);
					// Heat is damageRate/(0.1+distance): rate 1 at distance 0.4 gives 2, and
					// GameObj.Heat caps temperature at 100.
					bodyObj.Heat(damageRate/(0.1f+distance));
					// The shooter ends up focused on the last enemy heated in this loop.
					teamMember.focusEnemy=item;
				}	
			}
			
		}
		
		
		
		// Comparing squared length with 20*20 avoids a square root.
		if ((transform.position - cam.position).sqrMagnitude < 20*20) { //非常近才出现fireball
			Instantiate(explosion, transform.position, transform.rotation);
		} else
			Instantiate(simpleExplosion, transform.position, transform.rotation);
		
		GetComponent<ParticleEmitter>().emit = false;
		GetComponent<MeshRenderer>().enabled = false;
		
		// Disabling makes the guard above reject later collisions while the object lingers for its
		// two-second delayed Destroy.
		enabled = false;
		Destroy(gameObject, 2);
	}
}
