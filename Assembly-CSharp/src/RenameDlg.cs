/*
 * Shows a text-input dialog: Show seeds the field, OK hides the window and passes the edited text
 * to cbOnOK, and Cancel only hides it.
 */
using UnityEngine;

public class RenameDlg : MonoBehaviour {

	public Rect windowRect;
	public Rect[] rects;
	public delegate void CBOnOK(string content);
	public CBOnOK cbOnOK;

	private string title;
	private string content;
	
	public GUISkin skin;
	public void Show(string title,string content)
	{
		enabled = true;
		this.title=title;
		this.content = content;
	}
	void OnGUI()
	{
		GUIHelper.SetMatrix(skin);
		windowRect = GUI.Window (14, windowRect,WindowFunction,title);
	}

	void WindowFunction(int windowID)
	{
		// TextField returns the edited text on each pass, and storing it back keeps the edits
		// across frames.
		content = GUI.TextField(rects[0],content);
		if(GUI.Button(rects[1],Lang.S(Lang.V.OK)))
		{
			enabled = false;
			cbOnOK(content);
		}
		if(GUI.Button(rects[2],Lang.S(Lang.V.Cancel)))
		{
			enabled = false;
		}
	}
}
