/*
 * Spawns a robot body above a planted block whenever Load runs, and respawns it 2 seconds after
 * that robot dies. RobotMember gets this block as creator, and its OnDie sends OnBirthRobotDie
 * back here, which starts the Load coroutine. Blocks planted during a game also join static
 * per-team lists, which Clear empties.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirthBlock : Block {
	public string file;
	public GameObject bodyObj;
	public Team team;
	
	public GameObject body;
	public bool boolControl=false;
	public int level=0;
	
	public static List<BirthBlock> blueBirths=new List<BirthBlock>();
	public static List<BirthBlock> redBirths=new List<BirthBlock>();
	
	public static void Clear(){
		blueBirths.Clear();
		redBirths.Clear();
	}
	protected override void Start ()
	{
		base.Start ();
	}
	protected virtual void Load(){
		body=Instantiate(bodyObj, transform.position+new Vector3(0,2,0), transform.rotation) as GameObject;
		body.GetComponent<BodyState>().Initial(file, team);
		
		RobotMember member=body.GetComponent<RobotMember>();
		member.team=team;
		member.creator=gameObject;
		// level rises through OnLevelUp, and RobotMember.Start turns it into health and damage
		// scaling.
		member.level=level;
		body.transform.Find("Foot").GetComponent<BodyMove>().SetControl(boolControl);
	}
	
	protected IEnumerator Load(float waitTime){
		yield return new WaitForSeconds(waitTime);
		Load();
	}
	
	protected virtual void OnBirthRobotDie(){
		StartCoroutine(Load(2));
	}
	
	protected virtual void OnLevelUp(){
		level++;
	}
	
	public override void Plant ()
	{
		base.Plant ();
		if(CrossScene.Instance().state==CrossScene.State.Game){
			if(team==Team.Blue)
				blueBirths.Add(this);
			else
				redBirths.Add(this);
		}
	}
}
