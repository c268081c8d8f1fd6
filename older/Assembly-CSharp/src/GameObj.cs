/*
 * Base component for robot parts and other collidable objects. On start it finds the
 * player-controlled body, by fixed scene paths in the editor scene and otherwise by walking up
 * parents to a transform tagged "Body", and registers itself with that body's TeamMember.
 * Collisions between two GameObj parts are routed so that one part of each pair does the handling:
 * same-kind pairs go to OnSameKindCollide on the part with the larger instance ID, and mixed pairs
 * go to OnCollide on the part whose objtype ranks higher. Subclasses override the collision hooks,
 * Save/Load and BreakFromParent.
 */
using UnityEngine;
using BECodeLib;

public class GameObj : MonoBehaviour {

	protected BodyMove bodyMove;
	
	protected TeamMember member;
	
	public GameObjType objtype = GameObjType.Ground;
	
	public int partIndex;
	
	/// <summary>
	/// Set at the end of Start, so it reads true only once the body lookup and registration have
	/// run.
	/// </summary>
	protected bool boolStart;
	
	//for other code use
	public GameObj otherc;
	public GameObj thisc;
	
	protected virtual void Start () {
		if (CrossScene.Instance().state == CrossScene.State.ManEditor) {
			if (GameObject.Find("/Body/Foot")) {
				bodyMove = GameObject.Find("/Body/Foot").GetComponent<BodyMove>();
				member = GameObject.Find("/Body").GetComponent<TeamMember>();
			}
		}
		else {
			Transform body = FindBody();
			//if have body,then add TeamMember
			if (body) {
				member = body.GetComponent<TeamMember>();
				if (body.Find("Foot")) {
					bodyMove = body.Find("Foot").GetComponent<BodyMove>();
				}
				
				member.AddGameObj(this);
			}
		}
		
		boolStart = true;
	}
	
	protected virtual void OnCollisionEnter(Collision collisionInfo) {
		if (!enabled) return;
		GameObj otherGO = collisionInfo.contacts[0].otherCollider.GetComponent<GameObj>();
		if (!otherGO) return;
		otherc = otherGO;
		GameObj thisGO = collisionInfo.contacts[0].thisCollider.GetComponent<GameObj>();
		thisc = thisGO;
		if (!thisGO) return;
		//if same kind then ,one execute encounter 
		if (thisGO.objtype == otherGO.objtype && thisGO.GetInstanceID() > otherGO.GetInstanceID()) {
			thisGO.OnSameKindCollide(collisionInfo.relativeVelocity, otherGO);
		}
		else {
			//specific what happen
			if (thisGO.objtype > otherGO.objtype) {
				thisGO.OnCollide(collisionInfo, otherGO);
			}
		}
	}
	
	public virtual bool OnCollide(Collision collisionInfo, GameObj other) {
		return false;
	}
	
	public virtual void OnSameKindCollide(Vector3 velocity, GameObj other) {
	
	}

	//find the body which is controll by player
	public virtual Transform FindBody() {
		// Only a found body is cached; a null result leaves m_body empty, so the walk repeats on
		// the next call.
		if (m_body) return m_body;
		m_body = transform.parent;
		if (m_body) {
			// Stops at the first ancestor tagged Body, or ends with null once it passes the root.
			while (m_body.tag != "Body") {
				m_body = m_body.parent;
				if (!m_body) {
					break;
				}
			}
		}
		
		return m_body;
	}
	
	public virtual void Save(BECode be) {
		
	}
	
	public virtual void Load(BECode be) {
		
	}

	public virtual void BreakFromParent() {
		Transform body = transform.parent;
		if(body.GetComponent<AnimSet>()) {
			body.GetComponent<AnimSet>().NotifyDelJoint(GetComponent<SphereJoint>());
		}
		Object.Destroy(GetComponent<SphereJoint>());
		Object.Destroy(GetComponent<ConfigurableJoint>());
	}
	
	private Transform m_body;
}
