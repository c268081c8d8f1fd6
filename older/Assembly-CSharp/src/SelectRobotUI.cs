/*
 * Robot selection screen frame: it reports the SelectRobot state to CrossScene, sets the global
 * GUI skin in Start, and draws Back and Next buttons that call delegates the owner must set.
 */
using UnityEngine;

public class SelectRobotUI : MonoBehaviour
{
	public delegate void CBOnNext();
	public CBOnNext cbOnNext;
	public delegate void CBOnPre();
	public CBOnPre cbOnPre;

	public GUISkin globalSkin;
	public GUISkin skin;
	Rect titleRect;
	
	void Awake()
	{
		CrossScene.Instance().state = CrossScene.State.SelectRobot;
	}

	void Start()
	{
		CrossScene.Instance().Call();
		GUIHelper.skin = globalSkin;
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix(skin);
		if(GUI.Button(new Rect(50,688,100,60),Lang.S(Lang.V.Back)))
		{
			cbOnPre();
		}
		
		if(GUI.Button(new Rect(874,688,100,60),Lang.S(Lang.V.Next)))
		{
			cbOnNext();
		}
		
		GUIHelper.ShowToolTip();
	}
}
