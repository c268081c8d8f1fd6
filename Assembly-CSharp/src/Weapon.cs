/*
 * A firing weapon part. Fire takes energy from the RobotMember, slows the robot and computes a
 * muzzle point ahead of the mesh. When controlled and online it tells other peers by RPC, then
 * calls Fire(pos,rot). That spawns and launches the bullet, applies recoil and gives the bullet
 * the shooter and damageRate. Update fires on key down for the controlling peer, and Save and Load
 * keep keyCode.
 */
using UnityEngine;
using BECodeLib;
//武器类，可开火，选择能量进行火力强弱调整

public class Weapon : BodyObj{
//只接受body的伤害，没有选择直接击飞对方的伤害
//只向外不向内
//开火定时发射炮弹
	public float strength; //strength是发射机所能提供的反作用力度
	public GameObject bulletType;//子弹类型
	public KeyCode keyCode;//开火键
	
	public float energyCost=10;
	public float bulletSpeed=10; //子弹速度
	public float damageRate=1;//伤害基础系数	
	
	//开火系统
	//从父对象的Parts和body获得反作用力和该武器的发射子弹的动力
	public virtual GameObject Fire()
	{
		// Without a member, no energy is checked or charged and the robot isn't slowed.
		if(member)
		{
			if(member.energy<energyCost) //判断能量是否足够
				return null;
			
			member.DamageEnergy(energyCost);
			bodyMove.Slow(1);
			
		}
		//根据发射口的位置向量算出发射出生点的向量
		Vector3 bulletPos=transform.localToWorldMatrix.MultiplyPoint(new Vector3(0,0,2*GetComponent<MeshFilter>().mesh.bounds.size.z)); 
		
		//向服务端发送开火请求，服务端发送开火指令，禁止被执行者再次发送，采用条件的执行代码块
		if(bodyMove.boolControl)
			if(CrossScene.Instance().boolOnline)
				net.RPC("RPCFire",RPCMode.Others,partIndex,bulletPos,transform.rotation);
		
		// The local shot uses the same position and rotation sent to the other peers.
		return Fire(bulletPos,transform.rotation);
	}

	public virtual GameObject Fire(Vector3 pos,Quaternion rot)
	{
		//实例化子弹
		GameObject bullet=(GameObject)Instantiate(bulletType,pos,rot);
		// Ignoring the weapon's own collider stops the bullet hitting it at spawn.
		Physics.IgnoreCollision(bullet.collider,collider);
		
		//对子弹施加向前推动力
		
		bullet.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0,0,bulletSpeed),ForceMode.VelocityChange);
	
	//对该武器的father施加反作用力		
		collider.attachedRigidbody.AddRelativeForce(new Vector3(0,0,-strength),ForceMode.Acceleration);
	
		//追加炮弹的基础系数,设置队伍
		BulletObj bulletObj=bullet.GetComponent<BulletObj>();
		// Bullets such as CannonBall read the team and rate from these fields when they hit.
		bulletObj.teamMember=member;
		bulletObj.damageRate=damageRate;
		
		return bullet;
	}
	
	//监控按键操作，按下指定键，调用开火系统发射炮弹
		public virtual void Update()
		{
			if(CrossScene.Instance().boolOnline&&!bodyMove.boolControl) return;
			if(bodyMove &&  bodyMove.boolControl &&(Input.GetKeyDown(keyCode)))
			{
				Fire();
			}
		}
		
		
		//重写保存加载方法，增加部件特殊属性
		public override void Save(BECode be)
		{
			
			// keyCode is stored as a ushort, and Load casts it back.
			be.AddNode<ushort>("keyCode",(ushort)this.keyCode);
		}
		
		public override void Load(BECode be)
		{
			// If there is no keyCode node, the current key is kept.
			if(be.GetSon("keyCode")!=null)
			{
				ushort keyCode;
				be.Read<ushort>(out keyCode);
				this.keyCode=(KeyCode)keyCode;
				be.ToParent();
			}
		}
}
