/*
 * Level picking screen: Awake finds the ground plane and reports the SelectLevel state to
 * CrossScene, and OnGUI offers load, play and back buttons. A loaded level is shown on the plane,
 * saved as the current level and stored in CrossScene; Play and Back call delegates that the owner
 * must set.
 */
using UnityEngine;

public class SelectLevelUI : MonoBehaviour {
	public delegate void CBOnNext();
	public CBOnNext cbOnNext;
	
	public delegate void CBOnPre();
	public CBOnPre cbOnPre;
	GroundPlane plane;
	public Rect boxRect;
	public GUISkin skin;
	
	void Awake()
	{
		plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
		CrossScene.Instance().state = CrossScene.State.SelectLevel;
		CrossScene.Instance().Call();
	}

	void OnGUI()
	{
		GUIHelper.SetMatrix(skin);

		
		if(GUI.Button(rects[0],Lang.S(Lang.V.Load)))
		{
			GetComponent<FileDlg>().cbOnOK = OnLoadLevel;
			GetComponent<FileDlg>().SetPath("levels",true);
		}
		
		if(CrossScene.Instance().selectLevel.Length > 0 &&
		   GUI.Button(rects[1],Lang.S(Lang.V.Play)))
		{
			cbOnNext();
		}
		
		if(GUI.Button(rects[2],Lang.S(Lang.V.Back)))
		{
			cbOnPre();
		}
	}
	
	void OnLoadLevel(string path,string filename,string word)
	{
		// An empty filename changes nothing.
		if(filename.Length <= 0)
			return;

		plane.Load(filename);
		BECodeLib.BECode be = GameSave.Instance().be;
		be.FindNode("level");
		// Strips the folder, e.g. a\b becomes b.
		string name = filename.Substring(filename.LastIndexOf("\\")+1);
		be.focusNode.SetObj(name);
		GameSave.Instance().Save();
		
		CrossScene.Instance().selectLevel = name;
	}
	
	public Rect windowRect;
	public Rect[] rects;
}
