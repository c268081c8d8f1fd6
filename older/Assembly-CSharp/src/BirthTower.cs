/*
 * Spawns AI robots from a saved design on a timer during a game, keeping at most maxLiveRobotNum
 * alive at once and robotNum in total. FixedUpdate waits firstShotTime for the first spawn, then
 * tries again every shotElapse seconds. Each robot reports its death back through OnBirthRobotDie,
 * which frees a live slot; once every robot is spent, it calls OnDie on the tower's own member.
 * Health and damage of spawned robots grow with the time since the first spawn. SaveOther and
 * LoadOther persist four of the settings.
 */
using UnityEngine;
using BECodeLib;

public class BirthTower : BuildingBase {
	public uint firstShotTime=3;
	public uint shotElapse=5;
	public uint robotNum=1000000;
	public uint maxLiveRobotNum=2;
	float timer;
	bool boolEnable;
	uint liveNum;
	public string filename;
	
	//for incease robot attribute after time passed
	float startTime;
	float incTimeRate=1/30.0f;
	
	public float robotHealth=50;
	float healthIncRate=1.1f;
	
	public float robotDamageRate=0.5f;
	float damageIncRate=1.1f;
	
	public GameObject bodyObj;
	
	protected override void Start (){
		if(boolStart)
			return;
		base.Start ();
		if(CrossScene.Instance().state!=CrossScene.State.Game){
			enabled=false;
		}
		// A random starting value staggers towers so they do not all spawn on the same step. It
		// can already exceed firstShotTime, which makes the first spawn immediate.
		timer=Random.Range(0, shotElapse);
	}
	
	void FixedUpdate(){
		timer+=Time.fixedDeltaTime;
		if(boolEnable){
			if(timer>shotElapse)
				Birth();
		}else if(timer>firstShotTime){
			boolEnable=true;
			startTime=Time.time;
			Birth();
		}
	}
	
	void OnBirthRobotDie(){
		liveNum--;
		if(CrossScene.Instance().state == CrossScene.State.Game){
			GameUI gameUI=GameObject.Find("/Main Camera").GetComponent<GameUI>();
			// The red team's UI robot count drops once per death, offsetting the robotNum that
			// LoadOther added to it.
			if(member.team==Team.Red)
				gameUI.redTeamRobNum--;
		}
		// The tower itself dies only when no robot is alive and none remain to spawn.
		if(liveNum<=0 && robotNum<=0)
			member.OnDie(false);
	}
	
	protected virtual void OnLevelUp(){
	
	}
	
	protected virtual GameObject Birth(){
		if(robotNum<=0)
			return null;
		// The timer restarts even when the live cap blocks this spawn, so the next attempt waits a
		// full shotElapse.
		timer=0;
		if(liveNum>=maxLiveRobotNum)
			return null;
		
		liveNum++;
		robotNum--;
		
		BECode be=new BECode();
		be.Load("airobots\\"+filename, false);
		
		Vector3 birthPos=transform.position;
		birthPos.y+=2;
		GameObject body=Instantiate(bodyObj, birthPos, Quaternion.identity) as GameObject;
		
		body.tag="Body";
		body.name="Body";
		RobotMember member=body.GetComponent<RobotMember>();
		// Stats grow by 10% per 30 s since the first spawn. After 60 s, t = 2, so a robotHealth of
		// 50 becomes 50 × 1.1² = 60.5. Max(1, …) keeps them from dropping below base. They are set
		// before RobotMember.Start runs, and that method copies maxHealth into health.
		float t=Mathf.Max(0, Time.time-startTime)*incTimeRate;
		member.maxHealth=robotHealth*Mathf.Max(1, Mathf.Pow(healthIncRate, t));
		member.damageRate=robotDamageRate*Mathf.Max(1, Mathf.Pow(damageIncRate, t));
		member.hasSuperMode=false;
		Debug.Log("rob damage="+member.damageRate+"t="+t);
		body.GetComponent<BodyState>().Load(be);
		for(int i=0; i<body.transform.childCount;++i){
			AttachObj attach=body.transform.GetChild(i).GetComponent<AttachObj>();
			if(attach){
				attach.StartRecuisive();
				MeshCombiner.Combine(attach.gameObject);
			}
		}
		AttachObj.DisableAll(body.transform);
		BasicObj.ChangeKinimetState(body.transform, false);
		AttachObj.DelSubMeshes(body.transform);
		
		body.transform.Find("Foot").GetComponent<BodyMove>().enabled=true;
		
		// creator lets RobotMember.OnDie send OnBirthRobotDie back to this tower.
		member.team=transform.parent.GetComponent<BuildingMember>().team;
		member.creator=gameObject;
		
		member.energeGenerateSpeed*=3;
		member.coolRate=100;
		
		//set to AI
		body.AddComponent<RobotAI>();
		
		return body;
	}
	
	public override void Plant ()
	{
		base.Plant ();
		gameObject.layer=LayerMask.NameToLayer("Default");
	}
	
	public override void SaveOther (BECode be)
	{
		be.AddNode<string>("filename", filename);
		be.AddNode<uint>("firstShotTime", firstShotTime);
		be.AddNode<uint>("shotElapse", shotElapse);
		be.AddNode<uint>("robotNum", robotNum);
	}
	public override void LoadOther (BECode be)
	{
		be.GetSon("filename");
		be.Read(ref filename);
		be.ToParent();
		be.GetSon("firstShotTime");
		be.Read<uint>(ref firstShotTime);
		be.ToParent();
		be.GetSon("shotElapse");
		be.Read(ref shotElapse);
		be.ToParent();
		be.GetSon("robotNum");
		be.Read(ref robotNum);
		be.ToParent();
		if(CrossScene.Instance().state == CrossScene.State.Game){
			GameUI gameUI=GameObject.Find("/Main Camera").GetComponent<GameUI>();
			if(member.team==Team.Red)
				gameUI.redTeamRobNum+=robotNum;
		}
	}
}
