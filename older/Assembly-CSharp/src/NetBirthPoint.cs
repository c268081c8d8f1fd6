/*
 * Network spawn point for one player's robot. The buffered NetInitial RPC sets the file, team and
 * index on every peer and starts the base Load coroutine. Only the owning peer then moves to a
 * team birth position and network-instantiates the body, and it reloads after that body dies.
 */
using UnityEngine;

public class NetBirthPoint : BirthPoint {
	public int playerIndex;
	//when stuff was created,need save it for bullet use
	public static GameObject focusBody;
	/// <summary>
	/// The empty override skips the base Start, so loading begins only from NetInitial.
	/// </summary>
	protected override void Start() {
	}
	
	protected override void Load() {
		if (!this.networkView.isMine) {
			return ;
		}

		ResetPos();

		// The body spawns 3 units above the point in group 1, whose buffered RPCs OnBirthRobotDie
		// clears.
		body = (GameObject)Network.Instantiate(bodyObj, transform.position + new Vector3(0, 3, 0), transform.rotation, 1);
		body.networkView.RPC("NetInitial", RPCMode.AllBuffered, new object[]{networkView.viewID});
		focusBody = body;
	}
	
	void ResetPos() {
		System.Collections.Generic.List<BirthBlock> births;
		if (team == Team.Blue) {
			births = BirthBlock.blueBirths;
		}
		else {
			births = BirthBlock.redBirths;
		}
		if (births.Count > 0) {
			int index = Random.Range(0, births.Count);
			transform.position = births[index].transform.position;
			transform.rotation = births[index].transform.rotation;
		}
		else {
			// With no birth blocks for the team, the DefaultBirth object of that colour is used.
			if (team == Team.Blue) {
				transform.position = GameObject.Find("DefaultBirth/Blue").transform.position;
				transform.rotation = GameObject.Find("DefaultBirth/Blue").transform.rotation;
			}
			else {
				transform.position = GameObject.Find("DefaultBirth/Red").transform.position;
				transform.rotation = GameObject.Find("DefaultBirth/Red").transform.rotation;
			}
		}
	}
	
	protected override void OnBirthRobotDie() {
		if (!this.networkView.isMine) {
			return ;
		}
		Network.RemoveRPCs(body.networkView.viewID);
		Network.RemoveRPCs(Network.player, 1);
		StartCoroutine(Load (2));
	}
	
	//Client 
	[RPC]
	void NetInitial(int playerIndex, int team, string file, NetworkMessageInfo msg) {
		this.file = "robots/" + file;
		this.team = (Team)team;
		this.playerIndex = playerIndex;
		StartCoroutine(Load(0.5f));
	}
}
