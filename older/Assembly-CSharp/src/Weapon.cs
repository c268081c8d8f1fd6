/*
 * Fires bullets from a robot part, on a mouse click on it or on its bound key while its body is
 * controlled. Fire pays the energy cost, sends the NetFire RPC to other peers, then spawns the
 * bullet locally at the same position and rotation. The key binding is saved and loaded as a
 * ushort node.
 */
using UnityEngine;
using BECodeLib;

public class Weapon : BodyObj {

	public float energyCost = 10;

	public float strength;
	public float bulletSpeed = 10;
	public float damageRate = 1;
	public GameObject bulletType;

	public KeyCode keyCode;
	
	private RobotMember robotMember;
	
	void Start () {
		base.Start();
		objtype = GameObjType.Body;
		
		Transform body = FindBody();
		if (!body) {
			body = GameObject.Find("/Body").transform;
		}
		// The energy owner is taken only from a body with a Foot child; without one, firing costs
		// no energy and does not slow the body.
		if (body && body.Find("Foot"))
			robotMember = body.GetComponent<RobotMember>();
	}

	public virtual GameObject Fire() {
		//decrease energy
		if (robotMember) {
			if (robotMember.energy < energyCost) {
				return null;
			}
			robotMember.DamageEnergy(energyCost);
			bodyMove.Slow(1);
		}
		Vector3 bulletPos;
		// Spawns the bullet ahead of the weapon along local z at twice the mesh depth, e.g. a
		// depth of 1 gives local z 2.
		bulletPos = transform.localToWorldMatrix.MultiplyPoint(new Vector3(0, 0, 2 * GetComponent<MeshFilter>().mesh.bounds.size.z));
			
		// Only the controlling side sends the RPC, passing the position and rotation computed
		// here.
		if (bodyMove.boolControl && net.enabled) {
			net.RPC("NetFire", RPCMode.Others, new object[] {partIndex, bulletPos, transform.rotation});
		}
		
		//generate a bullet
		return Fire(bulletPos, transform.rotation);
	}
	
	public virtual GameObject Fire(Vector3 pos, Quaternion rot) {
		GameObject bullet
			= (GameObject)Instantiate(bulletType, pos, rot);
		// Keeps the new bullet from colliding with the weapon that spawned it.
		Physics.IgnoreCollision(bullet.collider, collider);
		Rigidbody bulletrgbd = bullet.GetComponent<Rigidbody>();
		Vector3 bulletForce = new Vector3(0,0,bulletSpeed);
		bulletrgbd.AddRelativeForce(bulletForce, ForceMode.VelocityChange);
		Rigidbody rgbd = GetComponent<Collider>().attachedRigidbody;
		// Recoil pushes the weapon's rigidbody back along local -z by strength.
		Vector3 weaponForce = new Vector3(0, 0, -strength);
		rgbd.AddRelativeForce(weaponForce, ForceMode.Acceleration);
		BulletObj bulletObj = bullet.GetComponent<BulletObj>();
		bulletObj.teamMember = member;
		bulletObj.damageRate = damageRate;
		return bullet;
	}
	
	void OnMouseDown() {
		Fire();
	}
	
	public void Update() {
		if (bodyMove && bodyMove.boolControl && Input.GetKeyDown(keyCode)) {
			Fire();
		}
	}
	
	public override void Save(BECode be)
	{
		be.AddNode<ushort>("keyCode", (ushort)keyCode);
	}
	
	public override void Load(BECode be)
	{
		// Load enters the keyCode child node, then returns to the parent node afterwards.
		be.GetSon("keyCode");
		ushort key;
		be.Read<ushort>(out key);
		keyCode = (KeyCode)key;
		be.ToParent();
	}
}
