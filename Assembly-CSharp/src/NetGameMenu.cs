/*
 * In-game menu window that NetGameUI enables with the Menu button. Back disconnects and goes to
 * the hall when online or to level selection otherwise, Cancel hides the window, and Suicide kills
 * the focused robot and hides it.
 */
using UnityEngine;

public class NetGameMenu : MonoBehaviour {

	public Rect windowRect;


	void Awake()
	{
		CrossScene.Instance().state = CrossScene.State.Game;
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		windowRect = GUI.Window((int)WindowID.NetGame,windowRect,WindowFunction,Lang.S(Lang.V.Game_Menu));
	}

	void WindowFunction(int windowID)
	{
		Rect btn = new Rect(50,50,100,40);
		if(GUI.Button(btn,Lang.S(Lang.V.Back)))
		{
			Network.Disconnect();
			if(CrossScene.Instance().boolOnline)
				CrossScene.Instance().OnHall();
			else
				CrossScene.Instance().OnSelectLevel();
		}
		btn = new Rect(50,100,100,40);
		if(GUI.Button(btn,Lang.S(Lang.V.Cancel)))
		{
			enabled=false;
		}
		btn = new Rect(50,200,100,40);
		if(GUI.Button(btn,new GUIContent(Lang.S(Lang.V.Suicide),Lang.S(Lang.V.SuicideDesc))))
		{
			NetBirthPoint.focusBody.GetComponent<RobotMember>().Suicide();
			this.enabled=false;
		}
		// DragWindow is called last, so the buttons above receive their clicks before the window
		// drag does.
		GUI.DragWindow();
	}
}
