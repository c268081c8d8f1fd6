/*
 * Melee weapon part that turns collisions into damage. A hit counts only if SetDamage ran within
 * the last 0.5 s and 0.5 s have passed since the last counted hit. Then enemy bodies and blocks
 * take damage, and clashes with other weapons play a sound. A trail shows while the owner is in
 * super state.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class MeleeObj : GameObj {

	public GameObject hitEffect;
	
	public GameObject simpleEffect;

	protected Transform cam;

	public List<AudioClip> hitMetalClips;
	
	public List<AudioClip> hitBodyClips;

	public float damageRate;
	
	protected float needCoolDownTime = 0.5f;
	
	protected float cooldownTimer;
	
	private float jointSpeed;
	private float jointAffectMaxTime = 0.5f;
	
	private float jointAffectTimer;
	
	private TrailRenderer trail;
	
	// Use this for initialization
	protected void Start () {
		base.Start();
		trail = GetComponent<TrailRenderer>();

		cam = GameObject.Find("/Main Camera").transform;
	}
	
	public virtual void SetDamage(float speed) {
		// A new speed replaces the held one, and restarts the 0.5 s window, only if it is higher
		// or the window has already run out.
		if (speed > jointSpeed ||Time.time - jointAffectTimer > jointAffectMaxTime) {
			jointAffectTimer = Time.time;
			jointSpeed = speed;
		}
	}
		
	protected void Shock(Vector3 pos) {

		GameObject effect;
		
		// Beyond a squared distance of 200 from the camera, about 14 units, the simpler effect is
		// used.
		if ((cam.position - pos).sqrMagnitude > 200) {
			effect = (GameObject)Instantiate(simpleEffect, pos, Quaternion.identity);
		}
		else {
			effect = (GameObject)Instantiate(hitEffect, pos, Quaternion.identity);
			Destroy(effect, 0.5f);
		}
	
		Destroy(effect, 0.5f);
	}
	
	void FixedUpdate() {
		if (trail) {
			if (member.boolSuper && !trail.enabled) {
				trail.enabled = true;
			}
			else if (!member.boolSuper && trail.enabled) {
				trail.enabled = false;
			}
		}
	}
	
	public override bool OnCollide(Collision collisionInfo, GameObj other) {
		// The cooldown stamp is set only after both checks pass, so a rejected collision does not
		// delay the next hit.
		if (Time.time - cooldownTimer < needCoolDownTime) return false;
		if (Time.time - jointAffectTimer > jointAffectMaxTime) {
			jointSpeed = 0;
			return false;
		}
		cooldownTimer = Time.time;
		if (member.boolDie) return false;

		if (other is BodyObj) {
			Transform thisBody = FindBody();
			if (!thisBody) return false;
			Transform enemyBody = other.FindBody();
			if (thisBody == enemyBody) return false;
			if (!enemyBody) return false;
			
			BodyObj otherGO = other as BodyObj;
			
			TeamMember enemyMem = enemyBody.GetComponent<TeamMember>();
			
			if (member.team != enemyMem.team) {
				Rigidbody body = collider.attachedRigidbody;
				
				// Damage scales with both rates and the impact speed. For example, 2 × 1.5 ×
				// relative speed 4 gives 12, pushed along this weapon's direction of travel.
				if (otherGO.OnDamage(member.damageRate * collisionInfo.relativeVelocity.magnitude * damageRate, body.velocity.normalized)) {
					member.AddKillScore(enemyBody.GetComponent<TeamMember>());
				}
				member.focusEnemy = enemyMem;
				Shock(collisionInfo.contacts[0].point);

				if (hitBodyClips.Count > 0) {
					int hitClipIndex = Random.Range(0, hitBodyClips.Count);	
					
					if (!audio.isPlaying)
						audio.PlayOneShot(hitBodyClips[hitClipIndex]);
				}
				// Only a hit on an enemy body returns true.
				return true;
			}
		}
		else if (other is MeleeObj) {
			/***add sound splash***/
			if (audio && hitMetalClips.Count > 0) {
				//check sound
				int hitClipIndex = Random.Range(0, hitMetalClips.Count);
				if (!audio.isPlaying) {
					audio.PlayOneShot(hitMetalClips[hitClipIndex]);
				}
			}
		}
		else if (other is Block) {
			Block otherGO = other as Block;
			otherGO.OnDamage(member.damageRate * damageRate * collisionInfo.relativeVelocity.magnitude);
		}
		return false;
	}
	
	public override void OnSameKindCollide(Vector3 velocity, GameObj other) {
		if (audio) {
			audio.Play();
		}
	}
}
