/*
 * Scales immediate-mode GUI from a 1024×768 design layout to the real screen, converts mouse
 * positions into that layout, and draws a tooltip box near the cursor.
 */
using UnityEngine;

class GUIHelper
{		
	public static float designWidth = 1024;	
	public static float designHeight = 768;	

	public static GUISkin skin;

	static public void SetMatrix()
	{
		SetMatrix(skin);
	}

	static public void SetMatrix(GUISkin s)
	{

		Vector3 pos = Vector3.zero;
		var q = Quaternion.identity;
		// On a 2048×1536 screen both scales are 2, so a design rect at (100, 100) is drawn at
		// (200, 200).
		Vector3 scale = new Vector3(Screen.width/designWidth, Screen.height/designHeight, 1);
		GUI.matrix = Matrix4x4.TRS(pos, q, scale);
		
		// A null skin falls back to the shared static skin.
		if(s)
		{
			GUI.skin = s;
		}
		else
		{	
			GUI.skin = skin;
		}
		
	}
	
	static public Vector2 GetMousePos()
	{
		return new Vector2(Input.mousePosition.x/Screen.width*designWidth, Input.mousePosition.y/Screen.height*designHeight);
	}
	
	public static string tooltip = "";
	
	static public void ShowToolTip()
	{
		string tip;
		
		if(GUI.tooltip.Length >0)
		{
			tip = GUI.tooltip;
		}
		else
		{
			tip = tooltip;
		}
		
        if (tip.Length > 0)
        {
			// The box gains one 50-pixel line per 18 characters: a 40-character tip gets 40/18 + 1
			// = 3 lines, 150 pixels high.
			int lineCount=tip.Length/18 + 1;
			
            GUI.skin = skin;
			
			GUI.contentColor = new Color(0.8f, 0.8f, 1.0f, 1);
			
			// The tip is placed in real screen pixels, so the design scaling is dropped, and the
			// box is pushed back inside the right and bottom edges when it would overflow.
			GUI.matrix = Matrix4x4.identity;
			
			// Input.mousePosition counts y from the bottom, so it is subtracted from Screen.height
			// to get GUI's top-down position.
			Rect r = new Rect(Input.mousePosition.x + 20, Screen.height - Input.mousePosition.y + 20, 400, 50*lineCount);

			if( r.xMax > Screen.width)
			{
				r = new Rect(
					Screen.width - r.width,
					r.yMin,
					r.width,
					r.height);
			}
			
			if( r.yMax > Screen.height)
			{
				r = new Rect(
					r.xMin,
					Screen.height- r.height,
					r.width,
					r.height);
			}
			
			GUI.depth = 0;
			
            GUI.Box(r, tip);
			
        }
	}
}
