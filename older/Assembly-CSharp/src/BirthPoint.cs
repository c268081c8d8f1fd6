/*
 * Spawns a robot body from bodyObj with this point's file, team, level and control flag. When a
 * spawned robot dies, another spawns two seconds later while lives remain; otherwise the game is
 * lost.
 */
using UnityEngine;
using System.Collections;

public class BirthPoint : MonoBehaviour {
	public string file;
	public GameObject bodyObj;
	public Team team;
	public uint lifeNum = 1;
	public GameObject body;
	public bool boolControl;
	protected string robotFile;
	public int level;
	
	protected virtual void Start() {
	}
	
	
	protected virtual void Load() {
		body = Instantiate(bodyObj, transform.position, transform.rotation) as GameObject;
		body.GetComponent<BodyState>().Initial(file,team);
		RobotMember rm = body.GetComponent<RobotMember>();
		rm.team = team;
		rm.creator = gameObject;
		rm.boolCanCut = false;
		rm.level=level;
		
		// Only the BodyMove on the child named Foot receives the control flag.
		body.transform.Find("Foot").GetComponent<BodyMove>().SetControl(boolControl);
	}
	
	
	protected IEnumerator Load(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Load();
	}
	
	protected virtual void OnBirthRobotDie() {
		// lifeNum counts remaining respawns: with the default 1, the first death respawns and the
		// second calls LoseGame.
		if (lifeNum > 0) {
			StartCoroutine(Load(2f));
			lifeNum--;
		} else {
			GameUI gui = GameObject.Find("/Main Camera").GetComponent<GameUI>();
			gui.LoseGame();
		}
	}
	
	protected virtual void OnLevelUp() {
		level++;
	}
}
