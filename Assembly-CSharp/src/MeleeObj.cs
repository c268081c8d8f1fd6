/*
 * Base for melee weapon parts that deal damage on collision. A hit counts only inside the window
 * opened by SetCanDamage and outside the cooldown. Then an enemy BodyObj takes speed-scaled
 * damage, another MeleeObj gives a metal clang, and a StoneBlock takes damage. Online, only the
 * controlling client judges hits and sends effects and health as RPCs; MeleeDamage and
 * MetalHitMetal replay them on receivers. The trail shows only while the owner is in its boolSuper
 * state.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeleeObj : GameObj {
	//近身攻击武器的基类，剑，铲子，电锯都从此派生
	public GameObject hitEffect; //打上去发出的粒子效果
	
	protected Transform cam; //摄像机，可能会用到
	
	public List<AudioClip> hitMetalClips; //打到金属音效
	public List<AudioClip> hitBodyClips; //打到人音效
	protected float cooldownTimer; //冷却用计时器
	
	public float damageRate; //施加伤害系数
	private float jointAffectTimer; //持续计时，装饰关节断开后，用来限制还能打到身体的时间
	private const float jointAffectMaxTime= 0.5f; //关节断开后，持续能打到身体的最大时间
	
	private TrailRenderer trail;
	protected float needCoolDownTime = .2f;
	protected override void Start()
	{
		base.Start();
		trail = GetComponent<TrailRenderer>();
		cam = GameObject.Find("/Main Camera").transform;
	}
	
	//设置牵连伤害
	public void SetCanDamage()
	{
		//设置此刻为起始计时
		jointAffectTimer=Time.time;
	}
	
	//碰撞发出粒子效果
	protected void Shock(Vector3 pos)
	{
		//发出粒子效果，0.5秒之后删除
		GameObject hit = (GameObject)Instantiate(hitEffect, pos, Quaternion.identity);
		Destroy(hit, 0.5f);
	}
	
	protected override void FixedUpdate() {
		base.FixedUpdate();
		if(trail!= null){
			if(member.boolSuper){
				if(!trail.enabled)
					trail.enabled = true;
			}else{
				if(trail.enabled)
					trail.enabled = false;
			}
		}
	}
	
	//碰撞碰到BodyObj进行判断并伤害，碰撞碰到MeleeObj，不需要判断是哪个的MeleeObj，只要碰到，就播伤金属的声音，
	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		if(!enabled) return false;
		if(CrossScene.Instance().boolOnline&&!bodyMove.boolControl) return false;

		if(Time.time-jointAffectTimer>jointAffectMaxTime)
			return false;
		
		//碰肉冷却时间
		if(Time.time-cooldownTimer<needCoolDownTime)
			return false;
		
		// The cooldown starts before the owner, team and target checks, so even a collision that
		// deals no damage blocks hits for the next 0.2 s.
		cooldownTimer=Time.time;
		
		if(member.boolDie) return false;
		
		//如果目标是BodyObj否则就是MeleeObj
		if(other is BodyObj)
		{
			Transform body=FindBody();
			if(!body) return false;
			Transform otherBody=other.FindBody();
			

			//如果是自己身上的关节不算
			if(body==otherBody||!otherBody) return false;
			BodyObj bodyObj=(BodyObj)other;
			TeamMember otherMember=otherBody.GetComponent<TeamMember>();
			
			//如果不是友方
			if(member.team!=otherMember.team)
			{
				Rigidbody rigidbody=collider.attachedRigidbody;
				// Damage is the owner's damageRate × relative speed × this weapon's damageRate; 1
				// × 8 × 2.5 gives 20. The push follows this weapon's own velocity.
				float damage=member.damageRate*collisionInfo.relativeVelocity.magnitude*damageRate;
				Vector3 force=damage*rigidbody.velocity.normalized;
				
				//计算伤害并统计是否击杀敌人，如果击杀则加分
				if(bodyObj.OnDamage(damage,force)) 
					member.AddKillScore(otherBody.GetComponent<TeamMember>());
				
				//只要打到对方，就锁定焦点
				member.focusEnemy=otherMember;
				
				if(CrossScene.Instance().boolOnline)
				{
					// Others get the hit position and the target's health after this hit.
					net.RPC("RPCMeleeDamage",RPCMode.Others,partIndex,collisionInfo.contacts[0].point); 
					bodyObj.net.RPC("RPCDamageHP",RPCMode.Others,otherMember.health,force);
				}
				
				Shock(collisionInfo.contacts[0].point);
				if(hitBodyClips.Count>0)
				{	
					int index=Random.Range(0,hitBodyClips.Count);
					// A hit sound is skipped while the audio source is still playing.
					if(!audio.isPlaying)
						audio.PlayOneShot(hitBodyClips[index]);
				}
				return true; // return true代表可攻击目标生效
			}
		}
		else
		{
			if (other is MeleeObj)
			{
				if(CrossScene.Instance().boolOnline)
				{
					net.RPC ("RPCMeleeHitMetal",RPCMode.All,partIndex);
				}
				else
				{
					MetalHitMetal();
				}
				return false; //return false代表不可攻击目标没有伤害，但是可以继续碰撞
			}
			else
			{
				if(other is StoneBlock)
				{
					StoneBlock stoneblock = (StoneBlock)other;
					float damage = member.damageRate*this.damageRate*collisionInfo.relativeVelocity.magnitude;
					// A break is sent buffered, so clients that join later also receive it, keyed
					// by the block's grid coordinates.
					if(stoneblock.OnDamage(damage)&&CrossScene.Instance().boolOnline)
					{
						stoneblock.plane.GetComponents<NetworkView>()[0].RPC("RPCStoneBlockBreak",
						RPCMode.OthersBuffered,(int)stoneblock.posX,(int)stoneblock.posY,(int)stoneblock.posZ);
					}
					Shock(collisionInfo.contacts[0].point);
					if(CrossScene.Instance().boolOnline)
				{
					net.RPC("RPCMeleeDamage",RPCMode.Others,partIndex,collisionInfo.contacts[0].point); 
				}
				}
			}
		}
		
		// Every path except an enemy body hit returns false.
		return false;
		
	}

	
	/// <summary>
	/// Replays a hit received over the network: spawns the effect at pos and plays a random body
	/// sound.
	/// </summary>
	public void MeleeDamage(Vector3 pos){
		Shock(pos);
		//触肉击打声音的Play
		if(hitBodyClips.Count>0)
		{	
			int index=Random.Range(0,hitBodyClips.Count);
			if(!audio.isPlaying)
				audio.PlayOneShot(hitBodyClips[index]);
		}
	}
	
	public void MetalHitMetal(){
		//触金属击打声音的Play
		if(audio)
		{
			if(hitMetalClips.Count>0)
			{
				int index=Random.Range(0,hitMetalClips.Count);
				if(!audio.isPlaying)
				audio.PlayOneShot(hitMetalClips[index]);
			}
		}
	}
	
	//同类Object之间的碰撞 如金属碰撞到金属绕过if条件
	public override void OnSameKindCollide(Vector3 velocity, GameObj other)
	{
		// Online, only the controlling client broadcasts the clang to everyone, itself included.
		if(CrossScene.Instance().boolOnline)
		{
			if(bodyMove.boolControl)
					net.RPC ("RPCMeleeHitMetal",RPCMode.All,partIndex);
		}
		else
		{
			MetalHitMetal();
		}
	}
}
