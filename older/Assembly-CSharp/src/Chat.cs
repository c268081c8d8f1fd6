/*
 * Keeps a chat history of at most maxLine entries, draws it in a scroll view, and lets the player
 * type a line after pressing Talk; Enter adds the line locally and sends it to the other peers
 * through the ApplyGlobalChatText RPC.
 */
using UnityEngine;
using System.Collections.Generic;

public class  Chat : MonoBehaviour 
{

	public GUISkin skin;
	
	public GUISkin historySkin;

	public struct Entry {
		public string sender;
		public string text;
	}
	
	private bool boolInput;
	
	private string text;
	
	private List<Entry> entries = new List<Entry>();

	public Rect[] rects = new Rect[3];
	
	Vector2 scrollPosition = Vector2.zero;
	
	int maxLine = 30;
	
	void OnGUI () {
		
		GUIHelper.SetMatrix(skin);
		
		// While input is open, focus is requested by name on every pass, so keystrokes reach the
		// field without a click.
		if(boolInput)
		{
			GUI.FocusControl("Chat input field");
			
			GUI.SetNextControlName("Chat input field");
			
			string sTmp = GUI.TextField(rects[0], text);
			
			// An edit is kept only while shorter than maxLine, so with 30 the text holds at most
			// 29 characters.
			if(sTmp.Length < maxLine)
			{
				text = sTmp;
			}
			
			if (Event.current.type == EventType.keyDown && Event.current.character == '\n')
			{
				if(text.Length > 0)
				{
					// The sender shows the line locally at once and also sends it to the other players by
					// RPC.
					ApplyGlobalChatText(text,CrossScene.Instance().yourName);
					
					networkView.RPC("ApplyGlobalChatText", RPCMode.Others, text,CrossScene.Instance().yourName);
				}
				
				text = "";
				
				boolInput = false;
			}

		}
		
		scrollPosition = GUI.BeginScrollView(rects[1], scrollPosition, new Rect(0, 0, 1, entries.Count*rects[2].yMin));
		
		GUI.skin = historySkin;
		
		for(int i=0; i<entries.Count; i++)
		{
			// Rows are shifted by maxLine minus the entry count, so the newest entry sits in the
			// last slot: with 30 slots and 3 entries they land in slots 27, 28 and 29.
			Rect r = new Rect(rects[2].xMin, rects[2].yMin*(maxLine-entries.Count+i) ,rects[2].width, rects[2].height);
			
			GUI.TextField(r, entries[i].sender + ":" + entries[i].text);
		}
		
		if(!boolInput)
		{
			// With no input open, keyboard focus is cleared so the history fields cannot keep it.
			GUIUtility.keyboardControl = 0;
		}
		
		GUI.EndScrollView();
	}
	
	void Update()
	{
		if(!boolInput)
		{
			if(Input.GetButton("Talk"))
			{
				text = "";

				boolInput = true;
			}
		}
	}
	
	[RPC]
	void ApplyGlobalChatText(string str, string sender)
	{
		Entry e;
		
		e.sender = sender;
		
		e.text = str;
		
		entries.Add(e);
		
		// Dropping the oldest entry keeps the list at most maxLine long.
		if(entries.Count > maxLine)
		{
			entries.RemoveAt(0);
		}
	}
}
