/*
 * Trigger beam that damages body parts of robots on other teams and spawns a hit effect at the
 * struck part.
 */
using UnityEngine;

public class Lazer : MonoBehaviour {
	
	private TeamMember member;
	public GameObject hiteffect;
	
	public float damageRate = 40;
	
	// Use this for initialization
	void Start () {
		// The owning robot's TeamMember is expected two levels above this object.
		member = transform.parent.parent.GetComponent<TeamMember>();
	}
	
	void OnTriggerEnter(Collider other) {
		GameObj gobj = other.GetComponent<GameObj>();
		if (!gobj) {
			return;
		}
		
		if (gobj.objtype == GameObjType.Body) {
			BodyObj body = gobj as BodyObj;
			// Parts whose body is on the beam owner's team are ignored.
			if (body && member.team != body.FindBody().GetComponent<TeamMember>().team) {
				body.OnDamage(damageRate, Vector3.zero);
				GameObject effect = (GameObject)Instantiate(hiteffect, other.transform.position, Quaternion.identity);
				Destroy(effect, 0.5f);
			}
		}
	}
}
