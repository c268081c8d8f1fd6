/*
 * A healing building. Once a second it picks the nearest damaged same-team unit on the Player
 * layer within sensorRadius. Each physics step it then draws a line to that unit and restores 3%
 * of its max health per second. At start, the Sphere child is scaled to the radius.
 */
using UnityEngine;

public class CureTower : BuildingBase {
	public float sensorRadius = 10;
	private BuildingMember teamMember;

	private LineRenderer line;
	private Transform sphere;

	private Collider focusCollider;
	private TeamMember focusMember;

	private Transform focusTransform;

	private float changeMindTimer;

	private float cureRate= 0.03f;

	protected override void Start ()
	{
		if (boolStart)return;
		base.Start ();
		teamMember = transform.parent.GetComponent<BuildingMember>();
		line = GetComponent<LineRenderer>();

		Transform sphereObj = transform.parent.Find("Sphere").transform;
		// Two-thirds of the diameter across and a much flatter height; for example, a radius of 10
		// gives x and z of 6.67 and y of 0.33.
		sphereObj.localScale = new Vector3(sensorRadius,sensorRadius/20,sensorRadius)*2/3;
	}

	public override void Plant ()
	{
		base.Plant ();
	}
	

	
	void OnDrawGizmosSelected() {
		if (! this.enabled)
			return;
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, sensorRadius);
	}
	
	private void ChangeMind(){
		//选择一个，改变方向
		LayerMask mask = 1<<LayerMask.NameToLayer("Player");
		Collider[] cols = Physics.OverlapSphere(transform.position, sensorRadius, mask);
		// Cleared first, so a scan that finds no candidate leaves the tower idle until the next
		// one.
		focusTransform = null;
		float minRadius = float.MaxValue;
		foreach (Collider c in cols){
			// Skips its own collider, which is also on the Player layer after Plant.
			if (this.collider==c)continue;
			Transform t = c.transform.parent;
			TeamMember member = t.GetComponent<TeamMember>();
			if (teamMember.team == member.team && member.health<member.maxHealth){
				float r = (transform.position-c.transform.position).magnitude;
				if (r<minRadius){
					focusTransform = c.transform;
					focusMember = member;
					minRadius= r;
				}
			}
		}
	}

	private void FixedUpdate(){

		changeMindTimer += Time.fixedDeltaTime;
		// A new target is searched for once more than a second has built up.
		if (changeMindTimer> 1.0f){
			changeMindTimer= 0;
			ChangeMind();
		}
		if (focusTransform){
			line.enabled = true;
			line.SetPosition(0,transform.position);
			line.SetPosition(1,focusTransform.position);

			//治疗
			focusMember.health += cureRate * focusMember.maxHealth* Time.fixedDeltaTime;

		}else{
			line.enabled = false;

		}

	}

}
