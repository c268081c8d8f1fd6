/*
 * Shared behaviour for placeable towers: mouse focus and hover highlighting outside the Game
 * state, switching into physics when planted, and saving to and loading from a BECode tree. Start
 * is guarded by boolStart, so Load can call it early and a later Start from Unity returns at once.
 * The focused building is kept on the GroundPlane found at "/Plane". A click tells the previous
 * focus to drop it, then OnFocus records this one. Subclasses extend Plant, OnDie,
 * OnChangeBuilding, SaveOther and LoadOther.
 */
using UnityEngine;
using BECodeLib;

public class BuildingBase : MonoBehaviour
{
    public int points;
    /// <summary>
    /// Grid cell of the building, written by Save and read back by Load.
    /// </summary>
    public int blockX, blockZ;
    public bool boolLife = true;
    private GroundPlane plane;
    /// <summary>
    /// Set only by Plant; until then OnMouseExit leaves the range sphere visible.
    /// </summary>
    private bool boolPlant;

    /// <summary>
    /// Set by the first Start so repeated calls, from Load and from Unity, set up references only
    /// once.
    /// </summary>
    protected bool boolStart;
    protected BuildingMember member;

    // Use this for initialization
    protected virtual void Start()
    {
        // Load calls Start directly, so Unity's own later call must not redo the lookups.
        if (boolStart)
            return;

        boolStart = true;
        // GroundPlane.Awake renames its object to "Plane", which this root path lookup depends on.
        plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
        // The script sits on a child of the building root; the root holds BuildingMember and the
        // "Sphere" child.
        member = transform.parent.GetComponent<BuildingMember>();
    }

    private void OnMouseDown()
    {
        // The previous focus may be this same building; it loses focus and OnFocus then restores
        // it.
        if (plane.focusBuilding != null)
            plane.focusBuilding.OnLooseFocus();

        OnFocus();                        
    }

    protected virtual void OnMouseEnter()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            return;

        if (transform.parent.Find("Sphere"))
            transform.parent.Find("Sphere").renderer.enabled = true;
    }

    protected virtual void OnMouseExit()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            return;

        // Before planting, the sphere stays visible when the mouse leaves, so the range shows
        // while the building is being placed.
        if (!boolPlant)
            return;

        if (transform.parent.Find("Sphere"))
            transform.parent.Find("Sphere").renderer.enabled = false;
    }

    public virtual void Plant()
    {
        boolPlant = true;
        // Turning off kinematic lets physics act on the building once it is placed.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().isKinematic = false;
        if (GetComponent<SphereJoint>())
        {
            // Start is run again and the rigid body reset so the joint picks up the non-kinematic
            // body.
            GetComponent<SphereJoint>().Start();
            GetComponent<SphereJoint>().ResetRigidBody(null);
        }        
        // The Player layer is the one CureTower's overlap query and DeadBlock's trigger check look
        // for.
        gameObject.layer = LayerMask.NameToLayer("Player");
        // On Ignore Raycast the range sphere does not block mouse picks on objects behind it.
        if (transform.parent.Find("Sphere")) transform.parent.Find("Sphere").gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        if (transform.parent.Find("Sphere")) transform.parent.Find("Sphere").renderer.enabled = false;

        // Simulating a click gives the newly planted building focus straight away.
        OnMouseDown();
    }

    public virtual void OnDie()
    {
        // With a rigid body added, a building that had none falls under physics when it dies.
        if (!GetComponent<Rigidbody>())
            gameObject.AddComponent<Rigidbody>();

        if (CrossScene.Instance().state != CrossScene.State.Game)
        {
            // Parking the arrow at y 100000 hides it; CreateBuilding parks its preview at the same
            // height.
            GameObject.Find("/SelectArrow").transform.position = new Vector3(0, 100000, 0);
        }
    }

    public virtual void OnFocus()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            return;

        // UI is shown everywhere except for Red team buildings during level selection.
        if (CrossScene.Instance().state != CrossScene.State.SelectLevel || member.team != Team.Red)
            ShowUI(true);

        plane.focusBuilding = this;
        // The shader swap is the focus highlight; OnLooseFocus swaps it back.
        renderer.material.shader = Shader.Find("Reflective/Specular");
        Vector3 pos = transform.position;
        // The arrow floats 2 units above the collider height: with the building at y 0 and a
        // collider 4 tall, it sits at y 6.
        pos.y += collider.bounds.size.y + 2;
        GameObject.Find("/SelectArrow").transform.position = pos;
    }

    public virtual void OnLooseFocus()
    {
        renderer.material.shader = Shader.Find("Reflective/Diffuse");
        ShowUI(false);
    }

    public virtual void ShowUI(bool b)
    {
        GetComponent<BuildingUI>().enabled = b;
    }

    public virtual void OnChangeBuilding()
    {
    }

    public virtual void Save(BECode be)
    {
        // Each building becomes a node named after its root object, with its fields as children.
        be.AddNode(transform.parent.name, "");
        // Moving into the new node makes the following AddNode calls write its children.
        be.GetLastSon();
        be.AddNode("team", (byte)transform.parent.GetComponent<BuildingMember>().team);
        be.AddNode("blockX", blockX);
        be.AddNode("blockZ", blockZ);
        // Subclass data is written inside the same node, before returning to the parent.
        SaveOther(be);
        be.ToParent(transform.parent.name);
    }
    public virtual void SaveOther(BECode be)
    {
    }

    public virtual void Load(BECode be)
    {
        // Every GetSon is paired with ToParent so the cursor is back on the building node for the
        // next field.
        be.GetSon("team");
        byte tempByte = 0;
        be.Read(out tempByte);
        transform.parent.GetComponent<BuildingMember>().team = (Team)tempByte;
        be.ToParent();
        // Start runs here so member and plane are set before LoadOther and any later focus code
        // need them.
        Start();
        be.GetSon("blockX");
        be.Read(out blockX);
        be.ToParent();
        be.GetSon("blockZ");
        be.Read(out blockZ);
        be.ToParent();
        LoadOther(be);
    }
    public virtual void LoadOther(BECode be)
    {
    }
}
