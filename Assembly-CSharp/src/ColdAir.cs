/*
 * Cools every GameObj inside this trigger by rate on each physics step it stays there.
 */
using UnityEngine;

public class ColdAir : MonoBehaviour {
	public float rate = 3;
	void OnTriggerStay (Collider other) {
		GameObj gobj = other.GetComponent<GameObj>();
		if (gobj) {
			gobj.Cool(rate);
		}
	}
}
