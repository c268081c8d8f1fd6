/*
 * Simple robot controller run in FixedUpdate. About once a second ChangeMind picks a target and a
 * small random walk vector. The target is the core tower if one is set; otherwise it is the
 * nearest collider on the Player layer within sensorRadius whose parent belongs to another team.
 * Each step the robot walks the random vector, turns its foot to face the target horizontally and,
 * while in range, fires a random weapon about every two seconds. It also adjusts its walk to keep
 * between minDistance and maxDistance and plays a random timed animation as a melee attack when
 * close.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobotAI : MonoBehaviour {
	private RobotMove bodyMove;
	public Transform focusEnemy;
	public Transform focusCoreTower;
	private TeamMember teamMember;
	private AnimSet animSet;
	
	public float sensorRadius = 140;
	public float minDistance = 1.5f;
	public float maxDistance = 3.0f;
	
	public float walkSpeed = 0.3f;
	
	private float changeMindTimer;
	
	private List<Weapon> weapons;
	
	Vector2 randomMove;
	
	float lastShootTime;

	public float nowDistance;

	// Use this for initialization
	void Start () {
		bodyMove = transform.Find("Foot").GetComponent<RobotMove>();
		teamMember = GetComponent<TeamMember>();
		animSet = GetComponent<AnimSet>();
		weapons = new List<Weapon>();
		AddWeapon(teamMember.transform);
	}
	
	/// <summary>
	/// Collects Weapon components depth-first from the whole hierarchy, including the root itself.
	/// </summary>
	void AddWeapon(Transform ts) {
		Weapon wp = ts.GetComponent<Weapon>();
		if (wp) {
			weapons.Add(wp);
		}
		for (int i = 0; i < ts.childCount; i++) {
			Transform child = ts.GetChild(i);
			AddWeapon(child);
		}
	}
	
	void OnDrawGizmosSelected() {
		if (!enabled) return;
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(bodyMove.transform.position, sensorRadius);
	}
	
	void ChangeMind() {
		/***reset***/
		if (focusCoreTower) {
			focusEnemy = focusCoreTower;
			return ;
		}
		
		focusEnemy = null;
		// Bit mask that restricts the overlap query to the Player layer.
		LayerMask layer = 1 << LayerMask.NameToLayer("Player");
		Collider[] enemys = Physics.OverlapSphere(bodyMove.transform.position, sensorRadius, layer);
		float nearestDistance = float.MaxValue;
		foreach(Collider cd in enemys) {
			if (bodyMove.collider == cd) continue;
			Transform enemyBody = cd.transform.parent;
			if (teamMember.team != enemyBody.GetComponent<TeamMember>().team) {
				// Squared distance is enough to pick the nearest and avoids a square root.
				float distance = (bodyMove.transform.position - cd.transform.position).sqrMagnitude;
				if (distance < nearestDistance) {
					focusEnemy = cd.transform;
					nearestDistance = distance;
				}
			}
		}

		// A random point within radius 0.5, used as the walk input until the next decision.
		randomMove = Random.insideUnitCircle * 0.5f;
	}
	
	void FixedUpdate() {
		/*****ai part****/
		changeMindTimer += Time.fixedDeltaTime;
		if (changeMindTimer > 1) {
			changeMindTimer = 0;
			ChangeMind();
		}
		//先走随机方向 查看情况调整
		/***move***/
		bodyMove.Walk(randomMove.x, randomMove.y);
		
		if (!focusEnemy) return ;
		
		/***rotate***/
		//change focus dir
		Vector3 dir = focusEnemy.position - bodyMove.transform.position;
		Debug.DrawRay(bodyMove.transform.position, dir, Color.blue);
		float distance = dir.magnitude;
		nowDistance = distance;

		//change the focus' height
		Vector3 pos = focusEnemy.position;
		pos.y = bodyMove.transform.position.y;
		
		bodyMove.transform.LookAt(pos);
		// rotY is the look yaw minus 90 degrees, so facing yaw 180 gives rotY 90.
		bodyMove.rotY = bodyMove.transform.rotation.eulerAngles.y - 90;
		
		/***shoot***/
		if (distance > sensorRadius) {
			return ;
		}
		
		/***for more complicated Ai that can fire weapon***/
		if (weapons.Count > 0) {
			// This timer advances only while the target is within sensorRadius.
			lastShootTime += Time.fixedDeltaTime; 
			if (lastShootTime > 2) {
				lastShootTime = 0;
				int index = Random.Range(0, weapons.Count);
				weapons[index].Fire();
			}
		}
		
		// Beyond maxDistance the robot walks with -walkSpeed, and under minDistance with
		// +walkSpeed; between the two it keeps only the random walk.
		if (distance > maxDistance) {
			#region move
			bodyMove.Walk(-walkSpeed, 0);
			#endregion
		}
		else {
			if (distance < minDistance) {
				#region move
				bodyMove.Walk(walkSpeed, 0);
				#endregion
			}
			/***attack with a melee attack***/
			if (animSet.playingNum <= 0 && animSet.timeAnims.Count > 0) {
				int index = Random.Range(0, animSet.timeAnims.Count);
				animSet.timeAnims[index].Play();
			}
		}
	}
}
