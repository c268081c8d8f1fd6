/*
 * Lists the files of the MeshSuit directory in a scrolling window and passes the chosen file's
 * name to the weapon rack's LoadMeshSuit; Close hides the window by disabling the component.
 */
using UnityEngine;
using System.IO;

public class ChangeSuitUI : MonoBehaviour {
	
	public Rect windowRect;
	
	public Rect[] rects;
	
	FileInfo[] fileInfos;
	
	private Vector2 scrollPosition;
		
	void OnGUI ()
	{		
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window(8, windowRect, WindowFunction, Lang.S(Lang.V.Change_Suit));
	}
	
	void OnEnable()
	{
		// The listing is read each time the component is enabled, so files added while it was
		// hidden appear on the next opening.
		fileInfos = new DirectoryInfo("MeshSuit").GetFiles();
	}

	private void WindowFunction (int windowID)
	{
		scrollPosition = GUI.BeginScrollView(rects[0], scrollPosition, new Rect(0, 0, 1, fileInfos.Length*rects[1].yMin));
			
		for(int i=0; i<fileInfos.Length; i++)
		{
			Rect r = new Rect(rects[1].xMin, rects[1].yMin *i ,rects[1].width, rects[1].height);
		
			if(GUI.Button(r, fileInfos[i].Name))
			{
				GameObject.Find("Building/Weapon Racks").GetComponent<WeaponRack>().LoadMeshSuit(fileInfos[i].Name);
			}
		}
		
		GUI.EndScrollView();
		
		if(GUI.Button(rects[2], Lang.S(Lang.V.Close)))
		{
			enabled = false;
		}
		
		GUI.DragWindow();
	}
}
