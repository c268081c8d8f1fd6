/*
 * Draws a draggable window, titled with the object's name, whose Turn button increments the
 * block's rotation; subclasses add controls through OtherUI or replace WindowFunction.
 */
using UnityEngine;

public class BlockUI : MonoBehaviour {

	public Rect windowRect;

	public Rect[] rects;
	
	protected Block block;
	
	void OnGUI () {
		
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window(9, windowRect, WindowFunction, this.name);
		
	}
	
	protected virtual void WindowFunction (int windowID) {
		
		if(GUI.Button(rects[0], Lang.S(Lang.V.Turn)))
		{
			block.rotation++;
		}
		
		OtherUI();
		
		GUI.DragWindow();
	}
	
	protected virtual void OtherUI()
	{
		
	}
}
