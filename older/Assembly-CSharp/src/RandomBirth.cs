/*
 * Spawn point that loads a random .be5 robot file from the robots folder and makes it AI-driven
 * with fixed stats. On each death it chooses another random file, reloads through the Load(0.5f)
 * coroutine and decrements lifeNum.
 */
using UnityEngine;
using System.IO;

public class RandomBirth : BirthPoint {
	private System.Collections.Generic.List<FileInfo> robotFiles;
	// Use this for initialization
	protected override void Start () {
		if (robotFiles == null) {
			DirectoryInfo dir = new DirectoryInfo("robots");
			FileInfo[] files = dir.GetFiles();
			robotFiles = new System.Collections.Generic.List<FileInfo>();
			foreach(FileInfo info in files) {
				// Keeps any file whose name contains .be5 anywhere, not only at the end.
				if (info.Name.IndexOf(".be5") >= 0) {
					robotFiles.Add(info);
				}
			}
		}
		GetComponent<Renderer>().enabled = false;
		file = robotFiles[Random.Range(0, robotFiles.Count)].FullName;
		Load();
	}

	protected override void Load () {
		base.Load();
		body.AddComponent<RobotAI>();
		RobotMember rm = body.GetComponent<RobotMember>();
		rm.maxHealth = 100;
		rm.energy = 45;
		rm.boolCanCut = true;
		rm.coolRate = 100;
	}
	
	protected override void OnBirthRobotDie() {
		file = robotFiles[Random.Range(0, robotFiles.Count)].FullName;
		StartCoroutine(Load(0.5f));
		lifeNum --;
	}
	
	protected override void OnLevelUp() {
	}
}
