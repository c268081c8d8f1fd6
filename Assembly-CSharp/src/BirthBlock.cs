/*
 * A spawn-point block that, when planted during a game, adds itself to a static list for its team.
 * Offline, the first blue point is only recorded. Every other point spawns randomBirthPrefab three
 * units up, registers a robot player over RPC, and copies the enemy count, health and damage
 * settings from CrossScene into the spawner.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class BirthBlock : Block {
	public string file;
	public Team team;
	public GameObject body;
	public bool boolControl = false;
	public int level;

	public GameObject randomBirthPrefab = null;

	public static List<BirthBlock> blueBirths = new List<BirthBlock>();
	public static List<BirthBlock> redBirths = new List<BirthBlock>();

	/// <summary>
	/// Both lists are static, so they keep their entries across levels until this empties them.
	/// </summary>
	public static void Clear(){
		blueBirths.Clear();
		redBirths.Clear();
	}

	
	public override void Plant ()
	{
		base.Plant ();
		if (CrossScene.Instance().state== CrossScene.State.Game){

			//记录出生点
			if (team==Team.Blue)blueBirths.Add(this);
			else redBirths.Add(this);

			if (!CrossScene.Instance().boolOnline ){
				//只生成蓝队一个，（红队的有1000000）
				if (team==Team.Blue && blueBirths.Count==1){
					return ;
				}

				GameObject obj = (GameObject)Instantiate(randomBirthPrefab,transform.position+new Vector3(0,3,0),transform.rotation) ;

				GameObject gameUI = GameObject.Find ("Main Camera");
				// Post-increment: this spawner gets the current index, and the shared counter
				// moves on for the next robot.
				int playerIndex = ScoreUI.PlayerInfor.lastPlayerIndex++;
				gameUI.networkView.RPC("RPCAddPlayer",RPCMode.All,playerIndex,"机器人",(int)team);

				RandomBirth birth = obj.GetComponent<RandomBirth>();
				birth.lifeNum = CrossScene.Instance().enemyNum;
				birth.robotHP = CrossScene.Instance().enemyHP;
				birth.damageRate = CrossScene.Instance().enemyDamage;
				birth.playerIndex = playerIndex;

			}
		}
	}
}
