/*
 * Shows a draggable window with one button for each of four network areas. Clicking a button
 * passes its area to cbOnOK and disables the component, so OnGUI stops drawing the window.
 */
using UnityEngine;

public class AreaDlg : MonoBehaviour {
	public delegate void CBOnOK(Lang.V area);
	public CBOnOK cbOnOK;
	
	public Rect windowRect;
	public Rect[] rects; // 0. list; 1.one
	Vector2 scrollPosition;
	
	Lang.V[] areas = new Lang.V[]{
		Lang.V.US, Lang.V.EU, Lang.V.ASIA, Lang.V.CN
	};
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window((int)WindowID.Area, windowRect, WindowFunction, Lang.S(Lang.V.NetArea));
	}
	


	
	void WindowFunction(int windowID)
	{
		// rects[1].yMin sets the row spacing: with a yMin of 40, the content is 160 high and the
		// buttons sit at 0, 40, 80 and 120.
		scrollPosition = GUI.BeginScrollView (rects[0], scrollPosition, new Rect(0,0,1, rects[1].yMin * areas.Length));
		for(int i= 0; i<areas.Length; ++i)
		{
			Rect r = new Rect(rects[1].xMin, rects[1].yMin *i, rects[1].width, rects[1].height);
			if(GUI.Button(r, Lang.S(areas[i])))
			{
				cbOnOK(areas[i]);
				enabled = false;
			}
		}
		GUI.EndScrollView();
		
		GUI.DragWindow();
	}
	
	
}
