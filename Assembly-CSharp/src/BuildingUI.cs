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
		windowRect = GUI.Window(9, windowRect, WindowFunction, transform.parent.name);
	}

	protected virtual void WindowFunction(int windowID) {
	
	
	GUI.TextArea(rects[0], Lang.S(descEnum));
	

    if (GUI.Button(rects[1], new GUIContent(icons.icons[6], Lang.S(Lang.V.Delete))))
    {
        GameObject.Find("/Plane").GetComponent<GroundPlane>().DelBuilding(GetComponent<BuildingBase>());
        GameObject.Destroy(transform.parent.gameObject);
        Transform tr = GameObject.Find("/SelectArrow").transform;
        Vector3 v = new Vector3(0f, 100000f, 0f);
        tr.position = v;
    }

	GUI.Label(rects[2], Lang.S(Lang.V.Health)+member.maxHealth.ToString());

	OtherUI();
	
	GUI.DragWindow();
	}
	protected virtual void OtherUI() {}
}
