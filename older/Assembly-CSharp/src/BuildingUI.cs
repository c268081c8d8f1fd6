/*
 * Shows a draggable window for the parent building, with a description, the member's maxHealth and
 * a delete button; subclasses add controls by overriding OtherUI.
 */
using UnityEngine;

public class BuildingUI : MonoBehaviour
{
	public Rect windowRect;
	
	public Rect[] rects;
	
	public Lang.V descEnum;
	
	private Icons icons;

	private BuildingMember member;
	
	public Texture2D logo;
	
	void Start ()
	{
		icons = GameObject.Find("/Icons").GetComponent<Icons>();
		member = transform.parent.GetComponent<BuildingMember>();
	}
	
	void OnGUI ()
	{
		
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window(9, windowRect, WindowFunction, transform.parent.name);

	}
	
	protected virtual void WindowFunction (int windowID)
	{
		
		GUI.TextArea(rects[0], Lang.S(descEnum));
		
		if(GUI.Button(rects[1], new GUIContent(icons.icons[6], Lang.S(Lang.V.Delete))))
		{
			// Deleting first unregisters the building from the ground plane, then destroys the
			// parent object, and finally moves the selection arrow far above the scene.
			GameObject.Find("/Plane").GetComponent<GroundPlane>().DelBuilding(this.GetComponent<BuildingBase>());
			
			Destroy(transform.parent.gameObject);
			
			GameObject.Find("/SelectArrow").transform.position = new Vector3(0, 100000, 0);
		}
		
		GUI.Label(rects[2], Lang.S(Lang.V.Health)+member.maxHealth);
		
		OtherUI();
		
		GUI.DragWindow();
	}
	
	protected virtual void OtherUI()
	{
		
	}
}
