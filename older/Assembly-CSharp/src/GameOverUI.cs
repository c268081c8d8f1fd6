/*
 * Shows a win or lose window; OK goes on through CrossScene.OnSelectLevel after a win and returns
 * through CrossScene.BackToSelectLevel after a loss.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour {
	
	public Rect windowRect;
	
	public bool boolWin;
	
	public GUISkin skin;
	
	void OnGUI ()
	{		
		GUIHelper.SetMatrix();
		
		windowRect  = GUI.Window(15, windowRect, WindowFunction, boolWin? Lang.S(Lang.V.You_Win) : Lang.S(Lang.V.You_Lose));
	}
	
	void WindowFunction (int windowID) 
	{
		// Inside the window the component's own skin replaces the shared one used for the frame.
		GUIHelper.SetMatrix(skin);
		
		if(boolWin)
		{
			Rect r = new Rect(10,20,480,100);
			
			GUI.Label(r, Lang.S(Lang.V.You_win_Go_to_next_level));

		}
		else
		{
			Rect r = new Rect(10,20,480,100);
			
			GUI.Label(r, Lang.S(Lang.V.You_lose_try_again));

		}
		
		Rect r2 = new Rect(200,150,120,50);
		
		if(GUI.Button(r2, Lang.S(Lang.V.OK)))
		{
			if(boolWin)
			{
				CrossScene.Instance().OnSelectLevel();
			}
			else
			{
				CrossScene.Instance().BackToSelectLevel();
			}
		}
	}
}
