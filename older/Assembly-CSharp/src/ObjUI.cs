/*
 * Editing window for one body part, with controls to delete it and to add or remove its joint.
 * state tracks whether the part has a SphereJoint. Adding a joint also adds a Rigidbody and
 * reconnects the child parts to it. Removing one puts the part back under its AttachObj parent and
 * reconnects the children to that parent's Rigidbody. In Anim mode the RotateBall follows a
 * jointed part and is cleared when this component is disabled; subclasses add controls through
 * OtherUI.
 */
using UnityEngine;

public class ObjUI : MonoBehaviour {
    public enum State { Son, Joint };
    public State state;

    private Icons icons;

    private MainUI mainUI;

    protected void OnEnable()
    {
        joint = GetComponent<SphereJoint>();
        // state is recomputed from the components on each enable, so it matches whatever joint is
        // present.
        state = joint == null ? State.Son : State.Joint;
        // Icons are only looked up outside the main menu scene.
        if( CrossScene.Instance().state != CrossScene.State.MainMenu )
            icons = GameObject.Find("/Icons").GetComponent<Icons>();
        mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
        if (state == State.Joint && mainUI.state == MainUI.State.Anim)
        {
            GameObject.Find("/RoateBall").GetComponent<RotateBall>().Show(gameObject);
        }
    }

    private void OnDisable()
    {
        GameObject.Find("/RoateBall").GetComponent<RotateBall>().Show(null);
    }

    public Rect[] rects;
    public SphereJoint joint; // This is only valid when state = State.Joint

    public Rect windowRect;
    private void OnGUI()
    {
        // No window is drawn for the shoulder itself.
        if (gameObject == GameObject.Find("/Body/Shoulder"))
            return;

        GUIHelper.SetMatrix();
        windowRect = GUI.Window(0, windowRect, WindowFunction, "");

        // Handle display of tooltip. 
        GUIHelper.ShowToolTip();
    }

    private void WindowFunction(int windowID)
    {

        if (GUI.Button(rects[0], new GUIContent(icons.icons[6], Lang.S(Lang.V.Delete))))
        {
            GetComponent<BasicObj>().OnDelete();
        }

        if (state == State.Son)
        {
            if (GUI.Button(rects[1], new GUIContent(icons.icons[4], Lang.S(Lang.V.Add_Joint))))
            {
                // The new Rigidbody is also what the part's children are reconnected to below.
                Rigidbody rb = this.gameObject.AddComponent<Rigidbody>();
                joint = this.gameObject.AddComponent<SphereJoint>();
                GameObject.Find("/Body").GetComponent<AnimSet>().NotifyAddJoint(joint);
                // Reset all rigidbody. 
                ResetSonConnectRigidbody(GameObject.Find("/Body").transform, this.transform, rb);

                if (mainUI.state == MainUI.State.Anim)
                {
                    GameObject.Find("/RoateBall").GetComponent<RotateBall>().Show(gameObject);
                }
                state = State.Joint;
            }
        }
        else
        {
            if (GUI.Button(rects[1], new GUIContent( icons.icons[5], Lang.S(Lang.V.RemoveJoint))))
            {
                AttachObj obj = GetComponent<AttachObj>();
                
                // Destroy takes effect at frame end, so the children are reconnected in this same
                // click to the parent's Rigidbody while the part is reattached with its rotation
                // reset.
                Destroy(GetComponent<SphereJoint>());
                Destroy(GetComponent<ConfigurableJoint>());
                Destroy(GetComponent<Rigidbody>());

                transform.parent = obj.parent;
                obj.ResetRotation();

                GameObject.Find("/Body").GetComponent<AnimSet>().NotifyDelJoint(joint);
                
                ResetSonConnectRigidbody(GameObject.Find("/Body").transform, this.transform, obj.parent.GetComponent<Rigidbody>());
                GameObject.Find("/RoateBall").GetComponent<RotateBall>().Show(null);
                state = State.Son;
            }
        }
        OtherUI();
        GUI.DragWindow();

        // GUIHelper
        Rect clientRect = new Rect(0, 0, windowRect.width, windowRect.height);


        // GUI.tooltip is only copied out while the mouse is inside the window's own local area.
        if (clientRect.Contains(Event.current.mousePosition))
        {
            GUIHelper.tooltip = GUI.tooltip;
        }
    }

    protected virtual void OtherUI()
    {
    }
    /// <summary>
    /// Scans only the direct children of trans and rewires those whose AttachObj parent is the
    /// given part; each match must carry a SphereJoint.
    /// </summary>
    private void ResetSonConnectRigidbody(Transform trans, Transform parent, Rigidbody rigid)
    {
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform child = trans.GetChild(i);
            AttachObj obj = child.GetComponent<AttachObj>();
            if (!obj)
                continue;
            if (obj.parent == parent)
            {
                child.GetComponent<SphereJoint>().ResetRigidBody(rigid);
            }
        }
    }
}
