/*
 * Edit window for a selected body part, with subclasses adding buttons through OtherUI. On enable
 * it sets the state to Joint when the object has a SphereJoint and Son otherwise, and decides
 * whether a joint may be added. Adding a joint gives the object a Rigidbody and a SphereJoint;
 * removing one destroys those and reparents the object to its attach parent. Each change is
 * reported to the body's AnimSet, and the joints of the object's attached children are repointed
 * to the new Rigidbody.
 */
using UnityEngine;

public class ObjUI : MonoBehaviour {

	public enum State
	{
		Son,
		Joint
	}
	
	public State state;
	Icons icons;
	MainUI mainUI;
	public Rect[] rects;
	public Rect windowRect;
	bool canMakeJoint = false;
	public SphereJoint joint=null;
	
	protected void OnEnable()
	{
		joint = GetComponent<SphereJoint>();
		state = joint==null?State.Son:State.Joint;
		// Icons are looked up in every scene except the main menu.
		if(CrossScene.Instance().state!=CrossScene.State.MainMenu)
			icons = GameObject.Find("/Icons").GetComponent<Icons>();
		mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
		// In animation mode a jointed part shows the rotate gizmo as soon as it is selected.
		if(state == State.Joint&&mainUI.state==MainUI.State.Anim)
		{
			RotateBall.Instance().Show(this.gameObject);
		}
		// The shoulder at /Body/Shoulder can never get a joint, and OnGUI draws no window for it.
		if(this.gameObject==GameObject.Find("/Body/Shoulder"))
		{
			canMakeJoint = false;
			return;
		}
		// A joint is allowed unless the part is attached to an object that carries MeleeObj.
		canMakeJoint = !GetComponent<AttachObj>().parent.GetComponent<MeleeObj>();
		
	}
	void OnDisable()
	{
		// Both gizmos are hidden whenever this window goes away.
		RotateBall.Instance().Show(null);
		SelectCube.Instance().Show(null);
	}
	
	void OnGUI()
	{
		if(this.gameObject==GameObject.Find("/Body/Shoulder"))
			return;
		
		GUIHelper.SetMatrix();
		//UI for object
		windowRect = GUI.Window ((int)WindowID.ObjUI, windowRect,WindowFunction,"");
		
		GUIHelper.ShowToolTip();
	}

	void WindowFunction(int windowID)
	{
		if(GUI.Button(rects[0],new GUIContent(icons.icons[(int)Icons.Index.Delete],Lang.S(Lang.V.Delete))))
		{
			GetComponent<BasicObj>().OnDelete();
		}

		Rigidbody newRigid=null;
		AttachObj attachObj;
		if(state==State.Son)
		{
			if(canMakeJoint)
			{
				if(GUI.Button(rects[1],new GUIContent(icons.icons[(int)Icons.Index.Add_Joint],Lang.S(Lang.V.Add_Joint))))
				{
					newRigid = gameObject.AddComponent<Rigidbody>();
					joint= gameObject.AddComponent<SphereJoint>();
					GameObject.Find("/Body").GetComponent<AnimSet>().NotifyAddJoint(joint);
					//only when I create children then reset children's parent
					ResetSonConnectRigidbody(GameObject.Find("/Body").transform,transform,newRigid);
					if(mainUI.state == MainUI.State.Anim)
					{
						RotateBall.Instance().Show(this.gameObject);
					}
					state=State.Joint;
				}
			}
		}else{
			if(GUI.Button(rects[1],new GUIContent(icons.icons[(int)Icons.Index.RemoveJoint],Lang.S(Lang.V.RemoveJoint))))
			{
				attachObj = GetComponent<AttachObj>();
				Destroy(GetComponent<SphereJoint>());
				Destroy(GetComponent<ConfigurableJoint>());
				Destroy(GetComponent<Rigidbody>());
				// Returns the part to its attach parent before ResetRotation, so the rotation is
				// reset relative to that parent.
				transform.parent = attachObj.parent;
				attachObj.ResetRotation();
				GameObject.Find("/Body").GetComponent<AnimSet>().NotifyDelJoint(joint);
				// Children attached to this part now link their joints to the parent's Rigidbody,
				// because this part no longer has one.
				ResetSonConnectRigidbody(GameObject.Find("/Body").transform,transform,attachObj.parent.GetComponent<Rigidbody>());
				RotateBall.Instance().Show(null);
				state = State.Son;
			}
		}
		OtherUI();
		GUI.DragWindow ();
		// Inside a window GUI coordinates are window-local, so the tooltip is published only while
		// the cursor is over this window.
		Rect rect = new Rect(0,0,windowRect.width,windowRect.height); 
		if(rect.Contains(Event.current.mousePosition))
		{
			GUIHelper.tooltip=GUI.tooltip;
		}
	}
	protected virtual void OtherUI(){}

	//onlyCare the trans
	private void ResetSonConnectRigidbody(Transform trans,Transform parent,Rigidbody rigid)
	{
		// Scans only the direct children of trans; those without AttachObj are skipped, and each
		// whose attach parent is the given transform has its SphereJoint relinked to rigid.
		for(int i=0;i<trans.childCount;i++)
		{
			Transform son = trans.GetChild(i);
			AttachObj o = son.GetComponent<AttachObj>();
			if(!o)
				continue;
			if(o.parent == parent)
			{
				son.GetComponent<SphereJoint>().ResetRigidBody(rigid);
			}
		}
	}
}
