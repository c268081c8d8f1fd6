/*
 * A networked spawn point. RPCBirth sets the file, team, player index and robot parts, then starts
 * the base Load coroutine. Only the owning peer places itself on a random team birth block (or a
 * default marker) and network-instantiates the robot 4 units above. RPCInitial is buffered so
 * every peer, including late joiners, links the body to this point. When the robot dies, the owner
 * clears the old body's buffered RPCs before loading again.
 */
using UnityEngine;
using System.Collections.Generic;


//出生点对象
//出生可以选择队伍，机器类型等
//另外要注意，机器序列化有两个问题，一个数据代入问题，如果采用网络对象permission创建，存在许可权限的问题
//另一个就是采用Instantiate，这样就存在另外一个序列化问题，因为创建时body拷贝data无法通过检查
public class NetBirthPoint : BirthPoint
{
	/// <summary>
	/// Holds the body most recently spawned by this peer.
	/// </summary>
	public static GameObject focusBody;
	
	public int playerIndex;
	public RobotParts parts;

	public NetBirthPoint()
	{
		
	}
	
	/// <summary>
	/// Left empty so nothing loads until RPCBirth arrives.
	/// </summary>
	protected override void Start()
	{
	}
	
	//出生时加载机体
	protected override void Load()
	{		
		if(!networkView.isMine) return;
		//重置出生点位置
		ResetPos();
		//生成机器对象
		body = (GameObject)Network.Instantiate(parts.bodyPrefab,transform.position+new Vector3(0,4,0),Quaternion.identity,(int)NetworkGroup.Body);
		
		body.networkView.RPC ("RPCInitial",RPCMode.AllBuffered,this.networkView.viewID);
		focusBody=body;
	}
	
	private void ResetPos(){
		List<BirthBlock> births;
		if(team==Team.Blue)
			births = BirthBlock.blueBirths;
		else
			births = BirthBlock.redBirths;
		if(births.Count>0){
			// The integer Random.Range excludes its maximum, so index always falls within 0 to
			// Count-1.
			int index = Random.Range(0,births.Count);
			transform.position = births[index].transform.position;
			transform.rotation = births[index].transform.rotation;
		}else{
			// With no birth blocks for the team, fixed scene markers are used instead.
			if(team == Team.Blue){
				transform.position = GameObject.Find ("DefaultBirth/Blue").transform.position;
				transform.rotation = GameObject.Find ("DefaultBirth/Blue").transform.rotation;
			}else{
				transform.position = GameObject.Find ("DefaultBirth/Red").transform.position;
				transform.rotation = GameObject.Find ("DefaultBirth/Red").transform.rotation;
			}
		}
	}
	
	//机器人触发时，生成新机器人，旧机体暂停，出生点清空
	protected override void OnBirthRobotDie() //被回调，鲜有返回
	{

		if(!networkView.isMine) return;

		//等下一帧body销毁completed，然后播报
		//保证model中的memberlist中没有此body的member
		
		Network.RemoveRPCs(body.networkView.viewID);
		// This removes every buffered RPC this player sent in the Body group, so a rejoining peer
		// doesn't replay the dead robot.
		Network.RemoveRPCs(Network.player,(int)NetworkGroup.Body);
		//如果不做移除将会执行上一个机器的body
		
		StartCoroutine(Load(2));
		
		
	}
	
	[RPC]
	void RPCBirth(int playerIndex, int team, string robotType,string file, NetworkMessageInfo msg)
	{
		//设置属性
		this.file="robots/"+file;
		this.team = (Team)team;
		this.playerIndex=playerIndex;
		parts=	GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(robotType);
		StartCoroutine(Load(0.5f));
	}
}
