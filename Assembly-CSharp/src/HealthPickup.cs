/*
 * A pickup that restores health, acting only when the robot is below maxHealth.
 */
using UnityEngine;

public class HealthPickup : Pickup {
	public HealthPickup()
	{
		
	}
	protected override void CanPick(RobotMember member)
	{
		if(member.health<member.maxHealth)//if市血量不满
		{
			// point is a percentage of maxHealth: point 50 with maxHealth 200 adds 100.
			member.health+=point/100*member.maxHealth;
			Pick ();
			// The owning peer sends the new health and tells the others to remove the pickup at
			// its block coordinates.
			if(CrossScene.Instance().boolOnline && member.networkView.isMine){
				member.networkView.RPC ("RPCChangeHP",RPCMode.Others,member.health);
				block.plane.GetComponents<NetworkView>()[0].RPC("RPCHealthPickup",RPCMode.Others,(int)block.posX,(int)block.posY,(int)block.posZ);
			}
		}
	}
}
