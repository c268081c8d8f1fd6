/*
 * Gives its point value of energy to a robot below 100 energy and consumes itself. Online, the
 * owner's client tells the others which block's pickup was taken.
 */
using UnityEngine;

public class EnergyPickup : Pickup  {
	protected override void CanPick (RobotMember member) {
		if (member.energy < 100) {
			member.energy += point;
			Pick ();
			if (CrossScene.Instance().boolOnline && member.networkView.isMine) {
				print ("RPCEnergyPickup");
				block.plane.GetComponents<NetworkView>()[0].RPC("RPCEnergyPickup", RPCMode.Others, (int)block.posX, (int)block.posY, (int)block.posZ);
			}
		}
	}
}
