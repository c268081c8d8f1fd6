/*
 * Scales immediate-mode GUI drawn in a fixed 1024x768 design space to the current screen, and
 * draws tooltips in raw screen pixels.
 */
using UnityEngine;

class GUIHelper
{
    static public GUISkin skin;

    public static float designWidth = 1024;
    public static float designHeight = 768;
    public static string tooltip = "";
    static public void SetMatrix()
    {
        SetMatrix(skin);
    }

	static public void SetMatrix(GUISkin s)
    {
        Vector3 pos = Vector3.zero;
        Quaternion q = Quaternion.identity;
        // A 2048x1536 screen gives scale 2,2, so a rect at design x 100 is drawn at pixel 200.
        Vector3 scale = new Vector3(Screen.width / designWidth, Screen.height / designHeight, 1);

        GUI.matrix = Matrix4x4.TRS(pos, q, scale);

		if (s)
			GUI.skin = s;
		else
			GUI.skin = skin;
    }

    public static Vector2 GetMousePos()
    {
        return new Vector2(Input.mousePosition.x / Screen.width * designWidth, Input.mousePosition.y / Screen.height * designHeight);
	}
	
	public static void ShowToolTip()
    {
        string s;
        if (GUI.tooltip.Length > 0)
        {
            s = GUI.tooltip;
        }
        else s = tooltip;
        if (s.Length > 0)
        {
            // Allows about 18 characters per line, so a 40-character tip gets 3 lines and a box
            // 150 high. The matrix is reset so the box is placed in pixels, with mouse y flipped
            // from bottom-up Input coordinates and the box pushed back inside the screen edges.
            int lineCount = s.Length / 18 + 1;
            GUI.skin = skin;
            Rect r;
            GUI.contentColor = new Color(0.8f, 0.8f, 1, 1);
            GUI.matrix = Matrix4x4.identity;
            r = new Rect(Input.mousePosition.x + 20, Screen.height - Input.mousePosition.y + 20, 400, 50*lineCount);
            if (r.xMax > Screen.width)
                r = new Rect(Screen.width - r.width, r.yMin, r.width, r.height);
            if (r.yMax > Screen.height)
                r = new Rect(r.xMin, Screen.height - r.height, r.width, r.height);
            GUI.depth = 0;		
            GUI.Box(r, s);
        }
    }
}
