/*
 * Spawns AI robots from a robot file under airobots, and only while a game is running. FixedUpdate
 * adds time to a timer. Once the timer passes firstShotTime the first robot is born, and after
 * that one more each time it passes shotElapse, because Birth sets it back to zero. Birth keeps to
 * a total stock (robotNum) and a cap on robots alive at once (maxLiveRobotNum), and it makes each
 * robot stronger the longer it has been since the first birth. SaveOther and LoadOther store the
 * filename and three numbers as named nodes.
 */
using System;
using UnityEngine;
using BECodeLib;

public class BirthTower : BuildingBase {
	public string filename;
	public UInt32 firstShotTime=3;
	public UInt32 shotElapse=5;
	public UInt32 robotNum=1000000;
	public UInt32 maxLiveRobotNum=2;
	public float  robotHealth = 50f;
	private float incTimeRate= 1.00f/30;
	private float healthIncRate = 1.1f;
	public float robotDamageRate = 0.5f;
	private float damageIncRate = 1.1f;
	private float timer;

	private bool boolEnable;

	private UInt32 liveNum;

	private float startTime;

	public GameObject bodyObj;

	
	#region implemented abstract members of Block
	protected override void Start ()
	{
		if (boolStart)return;
		base.Start ();

		if (CrossScene.Instance().state != CrossScene.State.Game) this.enabled = false;

		// Starting the timer at a random point between 0 and shotElapse puts towers out of step
		// with each other.
		timer = UnityEngine.Random.Range(0f,shotElapse);
	}

	private void FixedUpdate(){
		timer+=Time.fixedDeltaTime;

		if(!boolEnable){
			//第一个机器人出现的时间
			if (timer > firstShotTime){
				boolEnable = true;
				startTime= Time.time;
				Birth();
			}
		}else{
			//基本的机器人出现时间
			if (timer > shotElapse){
				Birth();
			}
		}
	}

	//		记录当前基地生成的机器人数目
	private void OnBirthRobotDie(){
		liveNum--;
		if (CrossScene.Instance().state== CrossScene.State.Game){
			GameUI gameUI = GameObject.Find ("/Main Camera").GetComponent<GameUI>();
			if (member.team==Team.Red){
				gameUI.redTeamRobNum--;
			}
		}


		// Both counters are unsigned, so this holds only when both are zero: the tower dies once
		// its stock is spent and its last robot is gone.
		if (liveNum<=0 && robotNum<=0){
			member.OnDie(false);
		}
	}

	protected virtual void OnLevelUp(){

	}

	protected virtual GameObject Birth(){
		//			生成Robot ,碰到Collider 发送事件
		if (robotNum <= 0)return null;
		// The timer is reset before the cap check, so a full tower waits another shotElapse before
		// trying again. When no stock is left, the timer is not reset.
		timer = 0;
		//			人口已满返回
		if (liveNum >= maxLiveRobotNum)return null;
		liveNum++;
		robotNum--;
		
		BECode file = new BECode();
		file.Load("airobots\\"+ filename,false);
		
		Vector3 pos = transform.position;
		pos.y+=2;
		
		GameObject obj = (GameObject)GameObject.Instantiate(bodyObj,pos,Quaternion.identity) ;
		obj.tag="Body";
		obj.name = "Body";


		RobotMember robotMember = obj.GetComponent<RobotMember>();

		// t grows by 1 every 30 seconds after the first birth. At 60 s, t is 2, so health is 50 ×
		// 1.1² = 60.5. Max keeps both multipliers at 1 or more.
		float t = Mathf.Max(0, Time.time-this.startTime)*incTimeRate;
		robotMember.maxHealth = this.robotHealth * Mathf.Max(1,Mathf.Pow(healthIncRate,t));
		robotMember.damageRate = this.robotDamageRate * Mathf.Max(1,Mathf.Pow(damageIncRate,t));

		// 不能超级化
		robotMember.hasSuperMode = false;

		Debug.Log("rob damage="+robotMember.damageRate+"t="+t);
		//			解析file	
		obj.GetComponent<BodyState>().Load(file);
		//			合成Mesh
		for(int i=0;i<obj.transform.childCount;i++){
			AttachObj attachObj = obj.transform.GetChild(i).GetComponent<AttachObj>();
			if (attachObj){
				attachObj.StartRecuisive();
				
				MeshCombiner.Combine(attachObj.gameObject);
			}
		} 
		//			关闭Shoulder等Obj的AI

		AttachObj.DisableAll(obj.transform);
		BasicObj.ChangeKinimetState(obj.transform,false);


		//			打开Move 
		obj.transform.Find ("Foot").GetComponent<BodyMove>().enabled = true;

		// This needs a parent that carries BuildingMember, and the robot takes that parent's team.
		robotMember.team = (transform.parent.GetComponent<BuildingMember>().team);
		robotMember.creator = gameObject;

		// 基地生成速度加快
		robotMember.energeGenerateSpeed *= 3;
		// 降低干扰信号
		robotMember.coolRate = 100;

		obj.AddComponent<RobotAI>();

		return obj;
	}
	
	public override void Plant ()
	{
		base.Plant ();

		gameObject.layer = LayerMask.NameToLayer("Default");
	}

	public override  void SaveOther (BECode be)
	{
		be.AddNode<string>("filename",filename);
		be.AddNode<UInt32>("firstShotTime",firstShotTime);
		be.AddNode<UInt32>("shotElapse",shotElapse);
		be.AddNode<UInt32>("robotNum",robotNum);
	}
	public override  void LoadOther (BECode be)
	{
		be.GetSon("filename");
		be.Read<string>(out filename);
		be.ToParent();
		be.GetSon("firstShotTime");
		be.Read<UInt32>(out firstShotTime);
		be.ToParent();
		be.GetSon("shotElapse");
		be.Read<UInt32>(out shotElapse);
		be.ToParent();
		be.GetSon("robotNum");
		be.Read<UInt32>(out robotNum);
		be.ToParent();
		// In a game, the Red counter gains the whole stock, which the decrement in OnBirthRobotDie
		// later takes back.
		if (CrossScene.Instance().state== CrossScene.State.Game){
			GameUI ui = GameObject.Find("/Main Camera").GetComponent<GameUI>();
			if (member.team==Team.Red){
				ui.redTeamRobNum += robotNum;
			}
		}
	}
	#endregion
}
