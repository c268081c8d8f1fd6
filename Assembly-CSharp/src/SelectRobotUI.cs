/*
 * Sets CrossScene's state in Awake, then calls it and applies the global skin in Start. It draws
 * Back and Next buttons that invoke cbOnPre and cbOnNext, plus a button that rotates the
 * RobotViewPlatform on Boards.
 */
using UnityEngine;
using BECodeLib;
public class SelectRobotUI : MonoBehaviour {
	public delegate void CBOnNext();
	public delegate void CBOnPre();	
	
	public CBOnNext cbOnNext ;
	public CBOnPre cbOnPre;
	
	public GUISkin	globalSkin;
	public GUISkin	skin;
	Rect	titleRect;
	public Rect[] 	rects;
	
	void Awake(){
		CrossScene.Instance().state=CrossScene.State.SelectRobot;
	}
	
	void Start(){
		CrossScene.Instance().Call();
		GUIHelper.skin = globalSkin;
	}
	
	void OnGUI(){
		GUIHelper.SetMatrix(skin);
		
		if (GUI.Button(rects[0],Lang.S(Lang.V.Back))){
			cbOnPre();
		}
		if(GUI.Button(rects[1],Lang.S(Lang.V.Next))){
			cbOnNext();
		}
		if(GUI.Button(rects[2],Lang.S(Lang.V.ChangeRobot))){
			GameObject.Find("Boards").GetComponent<RobotViewPlatform>().Rotate();
		}
		GUIHelper.ShowToolTip();
	}
}
