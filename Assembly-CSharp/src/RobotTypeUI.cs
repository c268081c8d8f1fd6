/*
 * Back returns to the main menu; Next appears only once a robot type has been chosen, and it loads
 * the editor.
 */
using UnityEngine;
using BECodeLib;

public class RobotTypeUI : MonoBehaviour {
	public GUISkin	globalSkin;
	public Rect[]	rects=new Rect[2];
	
	void OnGUI(){
		GUIHelper.SetMatrix();
		if (GUI.Button(rects[0],Lang.S(Lang.V.Back))){
			Application.LoadLevel("mainmenu");
		}
		if(CrossScene.Instance().robotType.Length>0&&GUI.Button(rects[1],Lang.S(Lang.V.Next)))
        {
			Application.LoadLevel("ManEditor");
        }
		GUIHelper.ShowToolTip();
	}
}
