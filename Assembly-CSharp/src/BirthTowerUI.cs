/*
 * Adds controls to the building window, through the OtherUI hook, for a BirthTower's robot file
 * and spawn settings. Each frame, every field is drawn from the tower's current value and parsed
 * straight back into it. Any text that fails to parse therefore snaps to a fixed default at once.
 */
using System;
using UnityEngine;
using BECodeLib;

public class BirthTowerUI : BuildingUI {

	public Rect[] rects2 = new Rect[10];
	
	BirthTower tower;
	
	string firstShotTime;
	string robotHealth;
	string robotDamage;
	string robotNum;

	void OnEnable(){
		tower=GetComponent<BirthTower>();
	}

	protected override  void OtherUI() {
		GUI.TextField(rects2[0] ,tower.filename);
		if(GUI.Button(rects2[1], Lang.S(Lang.V.Change)))
		{
			FileDlg fd = GameObject.Find("Main Camera").GetComponent<FileDlg>();
			fd.cbOnOK = OnLoadRobot;
			// The FileDlg must sit on the object named "Main Camera"; its OK handler is
			// OnLoadRobot.
			fd.SetPath(Application.dataPath+"\\..\\airobots", true);
		}
		
		GUI.Label(rects2[2], Lang.S(Lang.V.Delay));
		firstShotTime = GUI.TextField(rects2[3], tower.firstShotTime.ToString());
		// Empty, non-numeric, negative or too-large text throws inside IsNumberic, so typing "abc"
		// sets the delay to 3.
		if(!IsNumberic(firstShotTime)){
			tower.firstShotTime = 3;
		}
		else
			tower.firstShotTime  = Convert.ToUInt32(firstShotTime);
		
		GUI.Label(rects2[4], Lang.S(Lang.V.Health));
		robotHealth = GUI.TextField(rects2[5], tower.robotHealth.ToString());
		if(!IsNumberic(robotHealth)){
			tower.robotHealth = 100;
		}
		else
			tower.robotHealth  = Convert.ToUInt32(robotHealth);
		
		GUI.Label(rects2[6], Lang.S(Lang.V.Damage));
		robotDamage = GUI.TextField(rects2[7], tower.robotDamageRate.ToString());
		float damage;
		if(!float.TryParse(robotDamage, out damage)){
			tower.robotDamageRate = 0.5f;
		}
		else
			tower.robotDamageRate  = damage;
		
		GUI.Label(rects2[8], Lang.S(Lang.V.Num));
		robotNum = GUI.TextField(rects2[9], tower.robotNum.ToString());
		if(!IsNumberic(robotNum)){
			tower.robotNum = 5;
		}
		else
			tower.robotNum  = Convert.ToUInt32(robotNum);		
		
	}
	
	void OnLoadRobot(string path, string filename, string word)
	{
		// An empty selection leaves the tower unchanged; otherwise the word argument is stored,
		// not filename.
		if(filename.Length <= 0)
			return;
		tower.filename = word;
	}
	
	bool IsNumberic(string oText)
	{
		try
		{
			
			Convert.ToUInt32(oText);
			
			return true;
		}
		catch
		{
			return false;
		}
	}
}
