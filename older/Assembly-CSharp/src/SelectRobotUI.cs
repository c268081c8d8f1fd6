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
		Rect rect1 = new Rect(50,688,100,60);
		if(GUI.Button(rect1,Lang.S(Lang.V.Back)))
		{
			cbOnPre();
		}
		
		Rect rect2 = new Rect(874,688,100,60);
		if(GUI.Button(rect2,Lang.S(Lang.V.Next)))
		{
			cbOnNext();
		}
		
		GUIHelper.ShowToolTip();
	}
}
