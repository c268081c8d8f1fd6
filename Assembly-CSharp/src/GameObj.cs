/*
 * Base for robot parts. Start ties each part to its robot root (the ancestor tagged Body), that
 * root's RobotMember and BodyMove, and the root's NetworkView, and registers the part with the
 * member. When two parts collide, only the side with the higher objtype, or for equal types the
 * higher instance ID, runs its handler. Each part also carries a temperature that Heat and Cool
 * change and FixedUpdate decays toward zero. Dropping below freezePoint freezes the part and
 * rising above it thaws it; online, only the controlling peer decides and tells all peers by RPC.
 */
using UnityEngine;
using BECodeLib;
public class GameObj : MonoBehaviour {

	public NetworkView net;
	public GameObjType objtype;
	protected BodyMove bodyMove;
	protected RobotMember member;
	public int partIndex;
	protected bool boolStart=false;
	public GameObj otherc;
	public GameObj thisc;
	
	protected virtual void Start () {
		// In the editor scene the robot is found by the fixed path /Body instead of walking up
		// parents.
		if(CrossScene.Instance().state==CrossScene.State.ManEditor)
		{
			if(GameObject.Find("/Body/Foot"))
			{
				bodyMove=GameObject.Find("/Body/Foot").GetComponent<BodyMove>();
				member=GameObject.Find("/Body").GetComponent<RobotMember>();
			}
		}
		else
		{
			Transform body=FindBody();
			
			if(body)
			{	
				member=body.GetComponent<RobotMember>();
				if(body.Find("Foot"))
					bodyMove=body.Find("Foot").GetComponent<BodyMove>();	
				member.AddGameObj(this);
				net=body.networkView;
			}
		}
		
		// Set last, so subclasses that check it ignore events until linking has finished.
		boolStart=true;
	}
	
	//碰撞后调用，首先判断接受碰撞的低优先级碰撞体是否有GameObj脚本（表示是部件）,如果没有则return，即不处理非部件碰撞
	//如果是部件则转交之,如果自己的优先级低于其，则调用OnCollide,表示自己被撞了
	protected virtual void OnCollisionEnter(Collision collisionInfo) 
	{
		if(!enabled) return;
		
		GameObj otherc=collisionInfo.contacts[0].otherCollider.GetComponent<GameObj>();
		
		if(!otherc)
		{
			return;
		}
		this.otherc=otherc;
		GameObj thisc=collisionInfo.contacts[0].thisCollider.GetComponent<GameObj>();
		this.thisc = thisc;
		if(!thisc)
		{
			return;
		}
		
		if(thisc.objtype==otherc.objtype)
		{
			// Both parts receive this callback with roles swapped, so comparing instance IDs lets
			// exactly one of the two act.
			if(thisc.GetInstanceID()>otherc.GetInstanceID())
				thisc.OnSameKindCollide(collisionInfo.relativeVelocity,otherc);
		}
		else if((int)thisc.objtype>(int)otherc.objtype)
			thisc.OnCollide(collisionInfo,otherc);
	}
	
	//作为高优先级碰撞体（有GameObj脚本的）的碰撞检测被调用，可在派生类重载，供其碰撞检测
	//比如Melee对BodyObj可以判定伤害，所以重载，Melee对StoneBlock的可以转化为菱面碰撞体打破石头，也重载之
	public virtual bool OnCollide(Collision collisionInfo,GameObj other){return false;}
	public virtual void OnSameKindCollide(Vector3 velocity,GameObj other){}
	
	public virtual Transform FindBody()
	{
		// The result is cached in m_body, so later calls skip the walk.
		if(m_body) return m_body; //如果已经找到了那么直接返回
		m_body=transform.parent;
		if(m_body)
		while(m_body.tag!="Body")
		{
			m_body=m_body.parent;
			if(!m_body) break;
		}
	
		return m_body;
	}
	
	public virtual void Save(BECodeLib.BECode be){}
	
	public virtual void Load(BECodeLib.BECode be){}
	
	//内置关节专用，从body断开，变为独立部件
	public virtual void BreakFromParent()
	{
		Transform body=FindBody();
		// Jointed parts lose their joints; other parts are moved directly under the body and given
		// their own Rigidbody.
		if(GetComponent<SphereJoint>())
		{
			//通知行走机构，关节物体不存在了，推出奔跑模式
			if(body.GetComponent<AnimSet>())
				body.GetComponent<AnimSet>().NotifyDelJoint(GetComponent<SphereJoint>());
			
			Destroy(GetComponent<SphereJoint>());
			Destroy(GetComponent<ConfigurableJoint>());
		}
		else
		{
			transform.parent=body;
			gameObject.AddComponent<Rigidbody>();
		}
	}
	
	//温度逐渐回归，高于结冰温度时解冻
	protected virtual void FixedUpdate() {
		// Decay runs per physics step: from -90 it takes about 236 steps to rise past -80 and
		// thaw.
		temprature*=0.9995f;
		if(temprature>freezePoint&&boolFreeze)
		{
			// Online, only the controlling peer sends the RPC, and it goes to All, so DisFreeze
			// runs on every peer, including the sender.
			if(CrossScene.Instance().boolOnline)
			{
				if(bodyMove.boolControl)
					net.RPC("RPCDisFreeze", RPCMode.All,partIndex);
			}
			else
			{
				DisFreeze ();	
			}
		}

	}
	
	public void DisFreeze(){
		boolFreeze = false;
		Destroy (coldObj); 
		SphereJoint sphereJoint = GetComponent<SphereJoint>();
		if(sphereJoint)
			sphereJoint.DisFreeze ();
		
	}
	//以下变量用于冻结和发热
	private float freezePoint = -80;//结冰温度
	private Transform m_body; //机体中心	
	private bool boolFreeze;// 是否结冰了
	protected float temprature;//部件温度
	private GameObject coldObj; //部件结冰预制体
	
	public virtual void Heat(float r) {
		temprature += r;
		temprature = Mathf.Min(temprature, 100f);
	}
	
	public virtual void Cool(float r) {
		temprature -= r;
		temprature = Mathf.Max(temprature,-100);
		
		// The boolFreeze check stops repeated cooling from freezing the same part again.
		if(temprature<freezePoint&&!boolFreeze)
		{
			if(CrossScene.Instance().boolOnline)
			{
				if(bodyMove.boolControl)
					net.RPC("RPCFreeze",RPCMode.All,partIndex);
			}
			else
			{
				Freeze();	
			}
		}
	}

	public void Freeze(){
		this.boolFreeze = true;
		// The frost object copies the part's mesh and is parented to it, so it follows the part
		// until DisFreeze destroys it.
		coldObj = (GameObject)Instantiate(CommonPrefabs.Instance().bodyCold,transform.position,transform.rotation);
		coldObj.transform.parent = transform;
		coldObj.GetComponent<MeshFilter>().mesh = GetComponent<MeshFilter>().mesh;
		SphereJoint sphereJoint = GetComponent<SphereJoint>();
		if(sphereJoint)
			sphereJoint.Freeze ();
	}
}
