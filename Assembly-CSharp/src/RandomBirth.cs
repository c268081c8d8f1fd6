/*
 * Spawn point that chooses a random .be5 robot file from the "robots" folder for each spawn and
 * respawn. It turns the loaded body into an AI-driven robot with this spawner's HP, damage rate
 * and player number.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
public class RandomBirth : BirthPoint {
	List< FileInfo > robotFiles;
	public int playerIndex;
	public float damageRate;
  public float robotHP;
	protected override void Start () {
		if(robotFiles==null){
			DirectoryInfo info=new DirectoryInfo("robots");
			FileInfo[] fileinfos=info.GetFiles();
			robotFiles=new List<FileInfo>();
			foreach(FileInfo fi in fileinfos){
				// IndexOf matches ".be5" anywhere in the name, not only as the extension.
				if(fi.Name.IndexOf(".be5")>=0){
					robotFiles.Add(fi);
				}
			}
		}
    	GetComponent<Renderer>().enabled=false;
		// The integer Random.Range excludes its upper bound, so it yields a valid index from 0 to
		// Count-1.
		file=robotFiles[Random.Range(0,robotFiles.Count)].FullName;
		StartCoroutine(Load(1));
	}
	protected override void Load(){
		base.Load();
		body.AddComponent<RobotAI>();
		RobotMember rm=body.GetComponent<RobotMember>();
    	rm.maxHealth=robotHP;
		rm.energeGenerateSpeed=0.04f;
		rm.damageRate=damageRate;
      	rm.energy=45;
      	rm.boolCanCut=true;
      	rm.coolRate=100;
    	rm.playerIndex=playerIndex;//玩家ID
	}
	protected override void OnBirthRobotDie(){
		file=robotFiles[Random.Range(0,robotFiles.Count)].FullName;
		// lifeNum is tested before it is decremented. Starting from 2, the next two deaths respawn
		// and the third does not, leaving -1.
		if(lifeNum>0){
			StartCoroutine(Load(0.5f));
		}
		lifeNum--;
		print("lifeNum="+lifeNum);
	}
	protected override void OnLevelUp(){
	}
}
