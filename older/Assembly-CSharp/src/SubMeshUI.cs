/*
 * Small draggable window for one submesh, with a delete button and a slider for its Z rotation in
 * -180..180.
 */
using UnityEngine;

public class SubMeshUI : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares one window position.
	/// </summary>
	static Rect windowRect;
	SubMesh submesh;
	Icons icons;

	public Rect[] rects = new Rect[3];
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		windowRect = GUI.Window(6,windowRect,WindowFunction,"");
	}
	
	void WindowFunction(int windowID)
	{
		if(GUI.Button(rects[0],new GUIContent(icons.icons[6],"Delete")))
			Destroy(gameObject);
		
		GUI.Label(rects[1],Lang.S(Lang.V.Rot));
		float oldRotationZ = submesh.rotationZ;
		submesh.rotationZ = GUI.HorizontalSlider(rects[2],oldRotationZ,-180,180);
		// ResetRotation runs only when the slider moved.
		if(oldRotationZ != submesh.rotationZ) 
			submesh.ResetRotation(submesh.rotationZ);
		
		GUI.DragWindow();
	}
}
