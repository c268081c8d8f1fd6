/*
 * Waits for one key or mouse button and hands it to cbOnOK, then disables itself, which stops both
 * the polling and the window; cbOnOK must be set before the component is enabled.
 */
using UnityEngine;

public class KeyCodeUI : MonoBehaviour
{
	public delegate void CBOnOK( KeyCode code );
	
	public Rect windowRect;
	public Rect[] rects;

	public CBOnOK cbOnOK = null;
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();

		windowRect = GUI.Window((int)WindowID.KeyCode, windowRect, WindowFunction, "KeyCode Record" );
	}
	
	void Update()
	{
		if( Input.anyKeyDown )
		{
			// The scan stops before Mouse0, so mouse buttons come only from the window's buttons.
			for( KeyCode code = KeyCode.Backspace; code < KeyCode.Mouse0; code++ )
			{		
				if( Input.GetKeyDown( code ) )
				{
					cbOnOK( code );
					enabled = false;
					break;
				}
			}
		}
	}
	
	void WindowFunction(int windowID)
	{
		GUI.Label(rects[4], Lang.S(Lang.V.Press_any_key) );
		if( GUI.Button(rects[0], Lang.S(Lang.V.MouseLeft) ) )
		{
			cbOnOK( KeyCode.Mouse0 );
			enabled = false;
		}
		
		if( GUI.Button(rects[1], Lang.S(Lang.V.MouseMiddle) ) )
		{
			cbOnOK( KeyCode.Mouse2 );
			enabled = false;
		}
		
		if( GUI.Button(rects[2], Lang.S(Lang.V.MouseRight) ) )
		{
			cbOnOK( KeyCode.Mouse1 );
			enabled = false;
		}
		
		// Cancel closes the window without calling back.
		if( GUI.Button(rects[3], Lang.S(Lang.V.Cancel) ) )
		{
			enabled = false;
		}
		
		GUI.DragWindow();
	}
}
