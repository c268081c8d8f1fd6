/*
 * Shows a draggable window listing a robot's timed animations and then its weapons. Each row has a
 * background texture, a name label and a key button; the button plays the animation or fires the
 * weapon. SetRobot must run first: it enables the component and fills both lists, which
 * WindowFunction reads on every GUI pass.
 */
using UnityEngine;
using System.Collections.Generic;
public class RobotAnimsUI : MonoBehaviour {
	public Rect windowRect;
	public Rect[] rects;
	List<TimeAnim> anims;
	List<Weapon> weapons;
	string robotName;
	public GUISkin	skin;
	Vector2 scrollPosition=Vector2.zero;
	
	public Texture2D animTex;
	public Texture2D weaponTex;
	public Texture2D superTex;
	
	public void SetRobot(GameObject body,string filename){
		enabled = true;
		robotName = MD5Helper.Instance().GetShortName(filename);
		// Keeps only the text after the last backslash; with no backslash, LastIndexOf gives -1,
		// so the whole short name is kept.
		robotName=robotName.Substring(robotName.LastIndexOf("\\")+1);
		AnimSet animSet=body.GetComponent<AnimSet>();
		anims=new List<TimeAnim>();
		foreach(TimeAnim a in animSet.timeAnims){
			anims.Add(a);
		}
		weapons=new List<Weapon>();
		
		AddWeapon(body.transform);
	}
	/// <summary>
	/// Walks the transform tree depth-first from the body, adding every Weapon found on a node or
	/// any of its descendants, so weapons are listed in hierarchy order.
	/// </summary>
	void AddWeapon(Transform ts){
		Weapon w=ts.GetComponent<Weapon>();
		if(w){
			weapons.Add(w);
		}
		for(int i=0;i<ts.childCount;i++){
			AddWeapon(ts.GetChild(i));
		}
	}
	void OnGUI(){
		GUIHelper.SetMatrix(skin);
		windowRect=GUI.Window((int)WindowID.RobotAnims, windowRect, WindowFunction, robotName);
	}
	void WindowFunction(int windowID){
		// The content height is one row step (rects[1].yMin) for each animation and weapon. For
		// example, 3 animations and 2 weapons with a step of 30 give a height of 150.
		scrollPosition=GUI.BeginScrollView(rects[0],scrollPosition,new Rect(0,0,200,(weapons.Count+anims.Count)*rects[1].yMin));
		for(int i=0;i<anims.Count;i++){
			if(anims[i].boolSuper){
				Rect line=new Rect(rects[1].xMin,rects[1].yMin*i,rects[1].width,rects[1].height);
				GUI.DrawTexture(line,superTex);
			}else{
				Rect line=new Rect(rects[1].xMin,rects[1].yMin*i,rects[1].width,rects[1].height);
				GUI.DrawTexture(line,animTex);
			}
			Rect lrect=new Rect(rects[2].xMin,rects[2].yMin*i,rects[2].width,rects[2].height);
			GUI.Label(lrect,anims[i].name);
			
			Rect brect=new Rect(rects[3].xMin,rects[3].yMin*i,rects[3].width,rects[3].height);
			if(GUI.Button(brect,new GUIContent(anims[i].keyCode.ToString(),"Click button to play"))){
				anims[i].Play();
			}
		}
		for(int i=0;i<weapons.Count;i++){
			Rect line=new Rect(rects[1].xMin,rects[1].yMin*(i+anims.Count),rects[1].width,rects[1].height);
			GUI.DrawTexture(line,weaponTex);
			Rect lrect=new Rect(rects[2].xMin,rects[2].yMin*(i+anims.Count),rects[2].width,rects[2].height);
			GUI.Label(lrect,weapons[i].name);
			
			Rect brect=new Rect(rects[3].xMin,rects[3].yMin*(i+anims.Count),rects[3].width,rects[3].height);
			if(GUI.Button(brect,new GUIContent(weapons[i].keyCode.ToString(),"Click button to shoot"))){
				weapons[i].Fire();
			}
		}
		GUI.EndScrollView();
		GUI.DragWindow();
	}
}
