/*
 * Spawns a robot body at this object's position from a configuration file and respawns it after it
 * dies. Load reads the robot type from the file, gets that type's parts from CreateManage,
 * instantiates the body, and passes it the team, level, creator and control flag. OnBirthRobotDie
 * schedules a reload two seconds later, or ends the game once no lives remain.
 */
using UnityEngine;
using System.Collections;

public class BirthPoint : MonoBehaviour {
	public string file;
	public Team team;
	public GameObject body;
	public bool boolControl;
	protected string robotFile;
	public uint lifeNum = 100000;
	public int level;

	protected virtual void Start () {
	
	}

	protected virtual void Load (){
		BECodeLib.BECode code = new BECodeLib.BECode();
		code.Load(file, false);
		code.GetSon("type");
		string name;
		code.Read(out name);
		code.ToParent("root");
		RobotParts parts =GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(name);

		body = (GameObject)Instantiate(parts.bodyPrefab, this.transform.position, Quaternion.identity);
		body.GetComponent<BodyState>().Initial(code, team, parts);
		RobotMember member = body.GetComponent<RobotMember>();
		member.team = team;
		member.creator = gameObject;
		member.boolCanCut = false;
		member.level = level;
		body.transform.Find("Foot").GetComponent<BodyMove>().SetControl(boolControl);
	}

	protected IEnumerator Load (float waitTime){
		yield return new WaitForSeconds (waitTime);
		Load ();
	}

	protected virtual void OnBirthRobotDie () {
		// lifeNum is unsigned, so the game is lost only on the death that happens when it is
		// already 0. With the default of 100000, that is after 100000 respawns.
		if (lifeNum > 0) {
			StartCoroutine(Load(2.0f));
			--lifeNum;
		} else {
			GameUI ui = GameObject.Find("/Main Camera").GetComponent<GameUI>();
			ui.LoseGame();
		}
	}

	protected virtual void OnLevelUp () {
		++level;
	}
}
