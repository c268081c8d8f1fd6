/*
 * A core building that makes enemy AI robots entering its sphere target it. During a game, a
 * building change adds its lifeNum to the BirthPoint, and the death of a red core calls WinGame.
 * lifeNum is saved as an extra node.
 */
using System;
using UnityEngine;
using BECodeLib;

public class CoreTower : BuildingBase {

	protected BuildingMember buildingMember;
	public uint lifeNum;
		
	#region implemented abstract members of Block
	protected override void Start ()
	{
		// Returning here skips the member lookup on repeat calls.
		if (boolStart)return;
		base.Start ();
		//得到team
		buildingMember= transform.parent.GetComponent<BuildingMember>();
	}
	
	public virtual void OnSphereTrigger(Collider other){
		ShoulderObj shoulder = other.GetComponent<ShoulderObj>();
		if (!shoulder)return ;
		RobotMember robotMember = shoulder.transform.parent.GetComponent<RobotMember>();
		if (!robotMember)return ;
		// Only robots of another team are redirected; for example, a blue robot touching a red
		// core gets focusCoreTower set.
		if (robotMember.team!= buildingMember.team){
			//			调用killer和攻击消息
			
			RobotAI ai = robotMember.GetComponent<RobotAI>();
			if (ai){
				ai.focusCoreTower = transform;
				Debug.Log("attract enemy");
			}
		}
	}
		
	public override void Plant ()
	{
		base.Plant ();	
		// The sphere trigger only starts reporting once the tower is planted.
		transform.parent.Find("Sphere").GetComponent<CoreShereTrigger>().gameObject.active= true;
	}
	#endregion
	
	public override void SaveOther (BECode be)
	{
		be.AddNode<UInt32>("lifeNum", lifeNum);
	}
	public override void LoadOther (BECode be)
	{
		if (be.GetSon("lifeNum")!=null){
			be.Read<UInt32>(out lifeNum);
			be.ToParent();
			// Each loaded life adds ten points; for example, a lifeNum of 3 adds 30.
			points += (int)lifeNum * 10;
		}
	}
	public override void OnChangeBuilding ()
	{
		if (CrossScene.Instance().state== CrossScene.State.Game){			
			GameObject.Find("BirthPoint").GetComponent<BirthPoint>().lifeNum+=lifeNum;
		}
	}
	public override void OnDie ()
	{
		base.OnDie ();
		if (CrossScene.Instance().state== CrossScene.State.Game){
			if (member.team==Team.Red){
				GameObject.Find("Main Camera").GetComponent<GameUI>().WinGame();
			}
			
		}
	}

}
