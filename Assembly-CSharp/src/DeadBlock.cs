/*
 * A hazard block that hurts robots whose box-shaped character collider enters its trigger. Online,
 * only the robot's owning client sends RPCs that set the lowered health everywhere and report the
 * block by its grid position. Offline, it lowers health directly and calls Damage, which plays a
 * random hit clip unless one is already playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeadBlock : Block {
	public List<AudioClip> hitBodyClips;
	public float damageRate=50f;	

	
	private void OnTriggerEnter(Collider other){
		if (other.GetComponent<CharacterController>() && other is BoxCollider){

			RobotMember robotMember = other.transform.parent.GetComponent<RobotMember>();
			if (CrossScene.Instance().boolOnline){
				if (robotMember.networkView.isMine){
					robotMember.networkView.RPC("RPCChangeHP",RPCMode.All,robotMember.health-damageRate);
					
					plane.GetComponents<NetworkView>()[0].RPC("RPCDeadBlock",RPCMode.All,(int)posX,(int)posY,(int)posZ);
				}
			}else{
				robotMember.health -= damageRate;
				print("damageRate="+damageRate);
				Damage();
			}
		}
	}
	
	//碰撞时
	public virtual void Damage(){
		int i = Random.Range(0,hitBodyClips.Count);
		if (!audio.isPlaying)audio.PlayOneShot(hitBodyClips[i]);
	}
}
