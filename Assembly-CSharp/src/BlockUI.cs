/*
 * Draws a draggable window titled with the GameObject's name. Its Turn button adds one to the
 * Block's rotation, and subclasses add their own controls through OtherUI.
 */
using UnityEngine;

public class BlockUI : MonoBehaviour {
	public Rect windowRect;
	
	public Rect[] rects;
	
	protected Block block;
	
	void OnEnable(){
		block = GetComponent<Block>();
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window((int)WindowID.Buliding, windowRect, WindowFunction, name);
	}
	
	
	
	
	protected virtual void WindowFunction(int windowID)
	{
    	if (GUI.Button(rects[0], Lang.S(Lang.V.Turn)))
        {
    		block.rotation = block.rotation+1;
        }

    	OtherUI();
		
		GUI.DragWindow();
	}

	
	protected virtual void OtherUI() {}
}
