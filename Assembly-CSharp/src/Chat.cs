/*
 * Keeps a capped chat history and draws it with an input line that opens when the Talk button is
 * pressed and closes on Enter. Sent text goes by RPC to every peer, the sender included, and each
 * peer colors it by the sender's team. Plain messages are added in white.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chat : MonoBehaviour {
	
	public GUISkin skin;
	public GUISkin historySkin;
	
	bool boolInput = false;
	string text;
	List<Entry> entries = new List<Entry>();
	
	public Rect[] rects = new Rect[3];
	// 0: chat text line, 1 history list position, 2 each history item position
	
	Vector2 scrollPosition = Vector2.zero;
	
	int maxLine = 30;
	
	public struct Entry {
		public string text;
		public Color color;
	}
	void OnGUI() {
		GUIHelper.SetMatrix(skin);
		
		if(boolInput)
		{
			GUI.FocusControl("Chat input field");
			GUI.SetNextControlName ("Chat input field");
			string tmp = GUI.TextField(rects[0], text);
			// An edit that would reach maxLine characters is dropped, so the text stays at most 29
			// characters long.
			if(tmp.Length < maxLine)
				text = tmp;
			
			if (Event.current.type == EventType.keyDown && Event.current.character == '\n') {
				if(text.Length > 0)
					networkView.RPC("RPCApplyGlobalChatText", RPCMode.All, text, ScoreUI.PlayerInfor.myIndex);
				text = "";
				boolInput = false;
			}
		}
		
		scrollPosition = GUI.BeginScrollView (rects[1], scrollPosition, new Rect(0,0,1, entries.Count * rects[2].yMin));
		
		GUI.skin  = historySkin;
		for (int i = 0; i < entries.Count; i++) {
			Entry item = entries[i];
			GUI.contentColor = item.color;
			// Items are laid out from the bottom. With 30 slots and 5 entries, entry 0 sits in
			// slot 25 and the newest always lands in slot 29.
			Rect r = new Rect (rects[2].xMin, rects[2].yMin * (maxLine - entries.Count+i), rects[2].width, rects[2].height);
			GUI.TextField (r, entries[i].text);
		}
		
	   	if (!boolInput) {
			GUIUtility.keyboardControl = 0;
		}
		
		GUI.EndScrollView();
		
		
	}
	
	void Update() {
		if (!boolInput && Input.GetButton("Talk")) {
			text = "";
			boolInput = true;
		}
	}
	
	public void AddMessage(string str,Color color)
	{
		Entry e;
		e.text= str;
		e.color = color;
		entries.Add(e);
		// The history holds at most maxLine entries, and the oldest is dropped first.
		if (entries.Count > maxLine) {
			entries.RemoveAt(0);
		}
	}
	
	[RPC]
	void RPCApplyGlobalChatText(string str, int sender) {
		ScoreUI.PlayerInfor player = GetComponent<ScoreUI>().GetPlayer(sender);
		if(player.team ==  Team.Blue)
		{
			AddMessage(player.name+":"+str, new Color(0.5f, 0.5f,1));
		}
		else
		{
			AddMessage(player.name+":"+str, new Color(1, 0.5f,0.5f));
		}
	}
	
	[RPC]
	void RPCApplyGlobalMessage(string str) {
		
		AddMessage(str, Color.white);
		
	}
	
	
}
