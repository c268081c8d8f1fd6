/*
 * Room setup window: edits the room name and player limit held by CrossScene, shows the selected
 * map's short name, and offers cancel, change-map and play buttons.
 */
using UnityEngine;
using System;

public class RoomInforUI : MonoBehaviour
{
	string levelName;
	string maxPlayerString;
	
	public Rect[] rects = new Rect[10];
	
	void OnEnable()
	{
		levelName = MD5Helper.Instance().GetShortName(CrossScene.Instance().selectLevel);
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		rects[0] = GUI.Window(16,rects[0],WindowFunction,Lang.S(Lang.V.GameRoom));
	}
	
	void WindowFunction(int windowID)
	{
		GUI.Label(rects[1],Lang.S(Lang.V.Name));
		CrossScene.Instance().roomName = GUI.TextField(rects[2],CrossScene.Instance().roomName);
		GUI.Label(rects[3],Lang.S(Lang.V.Players));
		// A cleared field stays empty until a number is typed; the count is 64 meanwhile.
		maxPlayerString = GUI.TextField(rects[4],maxPlayerString == "" ? "" : CrossScene.Instance().maxPlayer.ToString());
		// Non-numeric or negative text gives 64; otherwise the count is clamped to 2..64, so "1"
		// becomes 2 and "100" becomes 64.
		if(!IsNumberic(maxPlayerString))
			CrossScene.Instance().maxPlayer = 64;
		else
			CrossScene.Instance().maxPlayer = Math.Min(64,Math.Max(Convert.ToUInt32(maxPlayerString),2));
		
		GUI.Label(rects[8],Lang.S(Lang.V.Map));
		GUI.TextField(rects[9],levelName);		
		if(GUI.Button(rects[5],Lang.S(Lang.V.Cancel)))
		{
			enabled = false;
			// Cancel hands control back to the hall screen on the same object.
			GetComponent<HallUI>().enabled = true;
		}
		if(GUI.Button(rects[6],Lang.S(Lang.V.Change)))
		{
			CrossScene.Instance().isServer = true;
			CrossScene.Instance().OnSelectLevel();
		}
		// Play is offered only once a level has been chosen; this side is marked as server before
		// the network scene loads.
		if(CrossScene.Instance().selectLevel.Length > 0 && GUI.Button(rects[7],Lang.S(Lang.V.Play)))
		{
			CrossScene.Instance().isServer = true;
			Application.LoadLevel("NetGame");
		}
		
		GUI.DragWindow();
	}
	
	private bool IsNumberic(string oText) 
	{ 
	    try 
	    { 
	        Convert.ToUInt32(oText); 
	        return true; 
	     } 
	    catch 
	    { 
	        return false; 
	     } 
	}
}
