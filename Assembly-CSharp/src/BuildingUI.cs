/*
 * Shows a draggable window for the parent building with its description, a delete button and its
 * maximum health. Subclasses append their own controls through OtherUI before the drag handle.
 */
using UnityEngine;

public class BuildingUI : MonoBehaviour {

	public Rect windowRect;
	
	public Rect[] rects;
	
	public Lang.V descEnum;
	
	private Icons icons;
	
	private BuildingMember member;
	
	public Texture2D logo;
	
	void Start()
	{
		icons = GameObject.Find("/Icons").GetComponent<Icons>();
		member = transform.parent.GetComponent<BuildingMember>();
	}

	void OnGUI()
	{
		GUIHelper.SetMatrix();
		windowRect = GUI.Window((int)WindowID.Buliding, windowRect, WindowFunction, transform.parent.name);
	}

	protected virtual void WindowFunction(int windowID) {
	
	
	GUI.TextArea(rects[0], Lang.S(descEnum));
	

    if (GUI.Button(rects[1], new GUIContent(icons.icons[(int)Icons.Index.Delete], Lang.S(Lang.V.Delete))))
    {
        // Delete first unregisters the building from the ground plane, then destroys the parent
        // object, then parks the selection arrow 100000 units up, out of view.
        GameObject.Find("/Plane").GetComponent<GroundPlane>().DelBuilding(GetComponent<BuildingBase>());
        GameObject.Destroy(transform.parent.gameObject);
        GameObject.Find("/SelectArrow").transform.position = new Vector3(0f, 100000f, 0f);
    }

	GUI.Label(rects[2], Lang.S(Lang.V.Health)+member.maxHealth.ToString());

	OtherUI();
	
	GUI.DragWindow();
	}
	protected virtual void OtherUI() {}
}
