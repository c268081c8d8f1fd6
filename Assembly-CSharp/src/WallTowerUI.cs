/*
 * Adds four buttons to the building UI that step the WallTower by one and call Change after each
 * step. Up lowers height, Dn raises it, Lf widens and Rt narrows.
 */
using UnityEngine;
using BECodeLib;
public class WallTowerUI : BuildingUI {
	WallTower tower;
	public Rect[] rects2=new Rect[4];

	void OnEnable(){
		tower=GetComponent<WallTower>();
	}
	
	protected override void OtherUI(){
		if(GUI.Button(rects2[0],Lang.S(Lang.V.Up))){
			tower.height--;
			tower.Change();
		}
		if(GUI.Button(rects2[1],Lang.S(Lang.V.Dn))){
			tower.height++;
			tower.Change();
		}
		if(GUI.Button(rects2[2],Lang.S(Lang.V.Lf))){
			tower.width++;
			tower.Change();
		}
		if(GUI.Button(rects2[3],Lang.S(Lang.V.Rt))){
			tower.width--;
			tower.Change();
		}
	}
}
