/*
 * Kills any robot whose RobotMove collider enters this trigger, without an explosion.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		RobotMove robot = other.GetComponent<RobotMove>();
		if (robot) {
			robot.member.OnDie(false);
		}
	}
}
