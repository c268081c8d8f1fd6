/*
 * Shows an OK/Cancel window: Show stores the text and enables the component, OK disables it and
 * then calls cbOnOK, and Cancel only disables it.
 */
using UnityEngine;

public class QuestionDlg : MonoBehaviour {

	public Rect windowRect;

	public delegate void CBOnOK();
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
		windowRect = GUI.Window ((int)WindowID.Question, windowRect,WindowFunction,title);
	}

	void WindowFunction(int windowID)
	{
		Rect showRect = new Rect(10,20,480,200);
		GUI.Label(showRect,content);
		Rect rect = new Rect(30,100,100,50);
		if(GUI.Button(rect,Lang.S(Lang.V.OK)))
		{
			// Disabling before the callback lets the callback call Show again and keep the dialog
			// open.
			enabled = false;
			// cbOnOK has to be assigned before OK is clicked.
			cbOnOK();
		}
		rect = new Rect(170,100,100,50);
		if(GUI.Button(rect,Lang.S(Lang.V.Cancel)))
		{
			enabled = false;
		}
	}
}
