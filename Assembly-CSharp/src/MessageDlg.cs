/*
 * Shows a message box: Show stores the title and text and enables the component, so OnGUI draws
 * the box until Close disables it again.
 */
using UnityEngine;

public class MessageDlg : MonoBehaviour {

	public Rect menuRect;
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
		GUI.Box(menuRect,title);
		// Offsets are relative to menuRect.
		Rect showRect = new Rect(menuRect.x+10,menuRect.y+20,480,200);
		GUI.Label(showRect,content);
		// The Close button sits below the text area, inside menuRect.
		Rect rect = new Rect(menuRect.x+200,menuRect.y+240,100,50);
		if(GUI.Button(rect,Lang.S(Lang.V.Close)))
		{
			enabled=false;
		}
	}
	
}
