/*
 * Body part that ignores cuts and ordinary detach requests and separates from its parent only
 * through OnRobotDie.
 */
using UnityEngine;

//shoulder or bullet

public class ShoulderObj : BodyObj {
	protected void Start () {
		base.Start();
	}
	
	public override void OnCut(float d) {
		return ;
	}
	
	public override void BreakFromParent() {
		return ;
	}
	
	void OnRobotDie() {
		base.BreakFromParent();
	}
}
