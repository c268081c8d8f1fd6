/*
 * Heats any enemy body part inside this trigger each physics step and makes that part's owner the
 * focused enemy. Same-team parts are ignored.
 */
using UnityEngine;

public class Flame : MonoBehaviour {
	public TeamMember teamMember;
	public float rate = 2;
	void OnTriggerStay (Collider other) {
		
		GameObj gobj = other.GetComponent<GameObj>();
		if (!gobj)
			return;
		Transform body = gobj.FindBody();
		if (!body)
			return;
		TeamMember tmember = body.GetComponent<TeamMember>();
		if (teamMember.team != tmember.team) {
			gobj.Heat(rate);
			teamMember.focusEnemy = tmember;
		}
	}
}
