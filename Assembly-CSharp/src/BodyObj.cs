/*
 * A robot body part that can take damage, be cut off, be stunned and catch fire. Start gives the
 * part its own cut health, 20% of the owner's maxHealth, and OnCut detaches the part when that
 * runs out. Heating past burnPoint spawns a flame that uses the part's mesh. While burning, the
 * part drains the owner's health once per second, and cooling below burnPoint puts the flame out.
 * Online, changes are sent as RPCs instead of applied locally, and fire RPCs go out only from the
 * controlling client.
 */
using UnityEngine;

public class BodyObj : GameObj {
	private float health;
	private float burnPoint = 80;
	private bool boolBurn = false;
	private GameObject flame;
	private float burnDamageRate = 1.5f;
	private float lastBurnDamageTime = 0;
	
	// Use this for initialization
	protected override void Start () {
		base.Start ();
		objtype = GameObjType.Body;
		Transform body = FindBody();
		if (body) {
			// With maxHealth 500, the part can take 100 cut damage before it breaks off.
			health = body.GetComponent<TeamMember>().maxHealth * 0.2f;
		}
	}

	public bool OnDamage (float d, Vector3 push) {
		Transform body = FindBody();
		if (!body) return false;
		bool died = false;
		if (member) {
			died = member.DamageHP(d);
		}
		if (bodyMove) {
			// The push is scaled by 100/maxHealth, so sturdier robots are knocked back less; with
			// maxHealth 200 a push is halved.
			bodyMove.Push(push/member.maxHealth*100);
		}
		return died;
	}

	public virtual void OnCut (float d) {
		if (!member.boolCanCut || member.boolSuper)
			return;
		if (!transform.parent || health <= 0) return;
		health = health - d;
		health = Mathf.Max (0, health);
		if (health <= 0) {
			if (CrossScene.Instance().boolOnline) {
				net.RPC("RPCCutDown", RPCMode.All, partIndex);
			} else {
				BreakFromParent();
			}
		}
	}

	public virtual void OnDizzy (float time) {
		if (member.boolSuper)
			return;
		if (CrossScene.Instance().boolOnline) {
			net.RPC("RPCDizzy", RPCMode.All, partIndex, time);
		} else {
			Dizzy(time);
		}
	}


	public void Dizzy (float time) {
		Transform body = FindBody ();
		if (!body) {
			return;
		}
		AnimSet anim = body.GetComponent<AnimSet> ();
		if (anim) {
			anim.Dizzy(time);
		}
		if (body.Find ("Foot")) {
			body.Find ("Foot").GetComponent<BodyMove> ().Dizzy (time);
		}
	}

	protected override void FixedUpdate () {
		base.FixedUpdate ();
		// Below burnPoint, a burning part is put out. At or above it, a burning part loses
		// burnDamageRate health once per second, but only while that leaves health above zero. At
		// health 1.2 and rate 1.5, no damage is applied.
		if (temprature < burnPoint) {
			if (boolBurn) {
				if (CrossScene.Instance().boolOnline) {
					if (bodyMove.boolControl)
						net.RPC("RPCDisBurn", RPCMode.All, partIndex);
				} else {
					DisBurn();
				}
			}
		} else if (boolBurn && Time.time-lastBurnDamageTime>=1 && member && member.health - burnDamageRate>0) {
			lastBurnDamageTime = Time.time;
			if (CrossScene.Instance().boolOnline) {
				if (bodyMove.boolControl) {
					net.RPC("RPCChangeHP", RPCMode.All, member.health-burnDamageRate);
				}
			} else {
				member.DamageHP(burnDamageRate);
			}
		}
	}

	public void DisBurn() {
		boolBurn = false;
		Destroy (flame);
	}

	public override void Heat(float r) {
		base.Heat(r);
		if (temprature > burnPoint && !boolBurn) {
			if (CrossScene.Instance().boolOnline) {
				if (bodyMove.boolControl)
					net.RPC("RPCBurn", RPCMode.All, partIndex);
			} else {
				Burn();
			}
		}
	}

	public void Burn () {
		boolBurn = true;
		flame = (GameObject)Instantiate(CommonPrefabs.Instance().bodyBurn, transform.position, transform.rotation);
		flame.transform.parent = transform;
		flame.GetComponent<MeshFilter>().mesh =GetComponent<MeshFilter>().mesh;
	}
}
