/*
 * Trigger that heals a robot whose shoulder part enters it, but only while that robot is below max
 * health.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour {
	public float healthPoint = 50;
	void OnTriggerEnter(Collider other) {
		ShoulderObj so = other.GetComponent<ShoulderObj>();
		if (so) {
			RobotMember rbm = so.FindBody().GetComponent<RobotMember>();
			if (rbm.health < rbm.maxHealth) {
				// healthPoint is a percentage of maxHealth: 50 on a 200-max robot adds 100.
				rbm.health += healthPoint / 100 * rbm.maxHealth;
				Destroy(transform.parent.gameObject);
			}
		}
	}
}
