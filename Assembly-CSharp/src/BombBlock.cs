/*
 * A deadly block that explodes when hit. Damage spawns a full or simple explosion depending on the
 * distance to the main camera, then hides the block by deactivating it and mirroring its height
 * below zero. Reset undoes both.
 */
using UnityEngine;

public class BombBlock : DeadBlock {
	
	public GameObject explosion;
	public GameObject simpleExplosion; //简易，用于操作对象过远时
	
	public float damageRange;	
	
	private Transform cam;

	protected override void Start ()
	{
		base.Start ();
		objtype = GameObjType.CannonBall;

		//主摄像机，用于距离有远到近的变化  
		cam = GameObject.Find("/Main Camera").transform;
	}
	
	//	碰撞时
	public override void Damage ()
	{
		//当距离太远的时候，播放简易的爆炸。非简易，增加渲染负担

		Vector3 dir = transform.position - cam.position;
		// Comparing squared lengths avoids a square root; within 20 units the full effect plays.
		if (dir.sqrMagnitude < 20*20){
			Instantiate(explosion,transform.position,transform.rotation);
		}else{
			Instantiate(simpleExplosion,transform.position,transform.rotation);
		}
		gameObject.active = false;
		transform.position = new Vector3(transform.position.x,-transform.position.y,transform.position.z);
	}
	
	public override void Reset(){
		if (gameObject.active)return;
		base.Reset ();
		gameObject.active = true;
		// Abs undoes the mirrored height set in Damage.
		transform.position = new Vector3(transform.position.x,Mathf.Abs(transform.position.y),transform.position.z);
	} 
}
