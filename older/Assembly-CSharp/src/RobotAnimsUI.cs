/*
 * Shows a draggable window that lists a robot's timed animations and every weapon found in its
 * body hierarchy, one row each with an icon, a name and a button labelled with its key. SetRobot
 * must run first: it enables the component and fills the two lists that WindowFunction reads on
 * every GUI pass. Clicking a row's button plays that animation or fires that weapon.
 */
using System.Collections.Generic;
using UnityEngine;

public class RobotAnimsUI : MonoBehaviour
{
	public Rect windowRect;
	public Rect[] rects;
	List<TimeAnim> anims;
	List<Weapon> weapons;
	string robotName;
	public GUISkin skin;
	Vector2 scrollPosition;
	public Texture2D animTex,weaponTex,superTex;

	public void SetRobot(GameObject body,string filename)
	{
		enabled = true;
		robotName = MD5Helper.Instance().GetShortName(filename);
		// Keeps only the text after the last backslash; with no backslash LastIndexOf gives -1, so
		// the whole name is kept.
		robotName = robotName.Substring(robotName.LastIndexOf("\\")+1);

		AnimSet animSet = body.GetComponent<AnimSet>();
		anims = new List<TimeAnim>();
		foreach(TimeAnim ta in animSet.timeAnims)
			anims.Add(ta);

		weapons = new List<Weapon>();
		AddWeapon(body.transform);
	}

	/// <summary>
	/// Walks the transform tree depth-first, adding a node's own Weapon before its children's, so
	/// list order follows the hierarchy.
	/// </summary>
	void AddWeapon(Transform ts)
	{
		Weapon weapon = ts.GetComponent<Weapon>();
		if(weapon)
			weapons.Add(weapon);

		for(int c = 0;c < ts.childCount;c ++)
		{
			AddWeapon(ts.GetChild(c));
		}
	}

	void OnGUI()
	{
		GUIHelper.SetMatrix(skin);
		windowRect = GUI.Window(10,windowRect,WindowFunction,robotName);
	}

	void WindowFunction(int windowID)
	{
		// Rows are spaced rects[1].yMin apart, animations first and weapons after; with 3
		// animations and a spacing of 40 the first weapon row sits at 120, and the content is
		// (3+weapons)*40 high.
		scrollPosition = GUI.BeginScrollView(rects[0],scrollPosition,
		                                     new Rect(0,0,200,(weapons.Count+anims.Count)*rects[1].yMin));
		
		for(int i = 0;i < anims.Count;++ i)
		{
			if(anims[i].boolSuper)
			{
				Rect r = new Rect(rects[1].xMin,rects[1].yMin*i,rects[1].width,rects[1].height);
				GUI.DrawTexture(r,superTex);
			}
			else
			{
				Rect r = new Rect(rects[1].xMin,rects[1].yMin*i,rects[1].width,rects[1].height);
				GUI.DrawTexture(r,animTex);
			}
			
			Rect t = new Rect(rects[2].xMin,rects[2].yMin*i,rects[2].width,rects[2].height);
			GUI.Label(t,anims[i].name);
			Rect tr = new Rect(rects[3].xMin,rects[3].yMin*i,rects[3].width, rects[3].height);
			if(GUI.Button(tr,new GUIContent(anims[i].keyCode.ToString(),"Click button to play")))
				anims[i].Play();
		}
		
		for(int i = 0;i < weapons.Count;++ i)
		{
			Rect r = new Rect(rects[1].xMin,rects[1].yMin*(i+anims.Count),rects[1].width,rects[1].height);
			GUI.DrawTexture(r,weaponTex);
			Rect t = new Rect(rects[2].xMin,rects[2].yMin*(i+anims.Count),rects[2].width,rects[2].height);
			GUI.Label(t,weapons[i].name);
			Rect tr = new Rect(rects[3].xMin,rects[3].yMin*(i+anims.Count),rects[3].width, rects[3].height);
			if(GUI.Button(tr,new GUIContent(weapons[i].keyCode.ToString(),"Click button to shoot")))
				weapons[i].Fire();
		}
		
		GUI.EndScrollView();
		
		GUI.DragWindow();
	}
}
