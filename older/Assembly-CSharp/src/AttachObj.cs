/*
 * A pickable part that sticks onto another object's surface and stores where it is bound as a
 * point and normal in the parent's local space. Start records the shape of its primitive collider
 * in colliderType. It then puts a MeshCollider in the ManEditor state, or rebuilds the primitive
 * otherwise, and ChangeColliders later swaps between the two. While a new object is being created,
 * hovering over this part raycasts and moves that object onto the hit surface. Save and Load walk
 * a BECode node tree in matching order (pos, n, meshIndex, joint, GameObj data, sons) and recurse
 * into each child part.
 */
using UnityEngine;
using BECodeLib;
public class AttachObj : BasicObj {

    MainUI mainUI;
    enum ColliderType
    {
        Sphere,
        Box,
        Capsule
    }
    /// <summary>
    /// Shape found in Start. ChangeCollider rebuilds this same kind, so it must be set before any
    /// switch back from a MeshCollider.
    /// </summary>
    ColliderType colliderType;
    protected override void Start()
    {
		// Load calls Start itself at its end, so this guard keeps a second run from redoing the
		// collider swap.
		if (boolStart)
			return;
        mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
        if (boolPick)
        {
            // Sphere and box are checked in turn. Any other collider, or none at all, is recorded
            // as Capsule.
            if (GetComponent<SphereCollider>() != null)
            {
                colliderType = ColliderType.Sphere;
            }
            else if (GetComponent<BoxCollider>() != null)
            {
                colliderType = ColliderType.Box;
            }
            else
            {
                colliderType = ColliderType.Capsule;
            }
			// Immediate removal means the MeshCollider check and AddComponent below see the object
			// without its old collider in the same frame.
			DestroyImmediate(GetComponent<Collider>());
			if (CrossScene.Instance().state == CrossScene.State.ManEditor)
			{
				if (!GetComponent<MeshCollider>())
				{
					gameObject.AddComponent<MeshCollider>();
				}
			}
			else
			{
				ChangeCollider();
			}

		}
		base.Start();
    }

    /// <summary>
    /// catch raycast
    /// </summary>
    void OnMouseEnter()
    {
		if (!enabled)
			return;
        if (!boolPick)
            return;
        if(creatingObjsManage.creatingObj!=null)
        {
            // OnMouseOver moves this transform each frame, so it is set here when the pointer
            // enters.
            focusObjTranfrom = creatingObjsManage.creatingObj.transform;
        }

    }
    void OnMouseOver()
    {
		if (!enabled)
			return;
        if (!boolPick)
            return;
        if (creatingObjsManage.creatingObj == null)
            return;
        creatingObjsManage.creatingObj.bindtoObj = GetRaycastObj();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        //与绑定的物体的碰撞框碰撞检测
        if (Physics.Raycast(ray, out hit))
        {
			// The creating object snaps to the surface point and turns to its normal. Both values
			// are also passed to the raycast object's ChangeBindPosNormal.
			focusObjTranfrom.position = hit.point;
			creatingObjsManage.creatingObj.ResetRotation(hit.normal);

            GetRaycastObj().ChangeBindPosNormal(creatingObjsManage.creatingObj, hit.point, hit.normal);
        }
    }

    public override void ShowUI(bool b)
    {
        if (GetComponent<ObjUI>())
            GetComponent<ObjUI>().enabled = b;
    }
    public override void MouseDown(GameObject obj)
    {
        if (!enabled)
            return;
        //显示创建的物体的响应
        gameObject.active = false;
        base.MouseDown(obj);
        gameObject.active = true;
    }
    void OnMouseDrag()
    {
		if (!enabled)
			return;
        if (!boolPick)
            return;
        if (mousepickObj != null)
            mousepickObj.OnDrag();
    }
    public override void OnDrag()
    {
        if (mainUI.state != MainUI.State.Edit)
            return;
		// Drags are ignored while another object is being created, or when the picked object has
		// no parent.
		if (creatingObjsManage.creatingObj != null || mousepickObj.parent==null)
			return;
        //根据鼠标位置确定物体的位置
        base.OnDrag();
    }
    /// <summary>
    /// Walks a hierarchy. With true, each pickable part without a MeshCollider gets one. With
    /// false, each part holding a MeshCollider gets its recorded primitive back. Recursion stops at
    /// children without AttachObj, so their subtrees are left as they are.
    /// </summary>
    public static void ChangeColliders(Transform trans,bool boolMeshCollider)
    {
        if (trans.GetComponent<AttachObj>())
        {
            if (boolMeshCollider && trans.GetComponent<MeshCollider>() == null && trans.GetComponent<AttachObj>().boolPick)
            {
                Destroy(trans.GetComponent<Collider>());
                trans.gameObject.AddComponent<MeshCollider>();
            }
            else if (!boolMeshCollider && trans.GetComponent<MeshCollider>() != null)
            {
                Destroy(trans.GetComponent<Collider>());
                trans.GetComponent<AttachObj>().ChangeCollider();
            }
        }
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            if (t.GetComponent<AttachObj>())
                ChangeColliders(t,boolMeshCollider);
        }
    }
    /// <summary>
    /// You must add the former collider before it
    /// </summary>
    void ChangeCollider()
    {
        switch (colliderType)
        {
            case ColliderType.Sphere:
                gameObject.AddComponent<SphereCollider>();
                break;
            case ColliderType.Box:
                gameObject.AddComponent<BoxCollider>();
                break;
            // The capsule lies along local z (direction 2). Its radius is half the mesh bounds on
            // x and its height is the bounds on z, so bounds of 0.4 by 1.2 give radius 0.2 and
            // height 1.2.
            default:
                var c = gameObject.AddComponent<CapsuleCollider>();
                c.direction = 2;
                MeshFilter meshFilter = GetComponent<MeshFilter>();
				Vector3 boundsSize = meshFilter.mesh.bounds.size;
                c.radius = boundsSize.x / 2;
                c.height = boundsSize.z;
                break;
        }
    }
    /// <summary>
    /// Only descendants are disabled, not trans itself. A child without AttachObj ends the descent
    /// along that branch.
    /// </summary>
    public static void DisableAll(Transform trans)
    {
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            AttachObj a = t.GetComponent<AttachObj>();
            if (a != null)
            {
                a.enabled = false;
                DisableAll(t);
            }

        }
    }
    /// <summary>
    /// 用合并替代
    /// </summary>
    /// <param name="trans"></param>
    public static void DelSubMeshes(Transform trans)
    {
        // A child carrying SubMesh is destroyed without searching inside it, and other children
        // are searched recursively. Destroy is deferred to the end of the frame, so childCount and
        // the indices stay valid during the loop.
        for (int i = 0; i < trans.childCount; ++i)
        {
            Transform t = trans.GetChild(i);
            SubMesh sub = t.GetComponent<SubMesh>();
            if (sub != null)
            {
                Destroy(sub.gameObject);
            }
            else
                DelSubMeshes(t);

        }
    }
    public static void ResetPosition(AttachObj obj)
    {
        if (obj.parent)
        {
            // MultiplyPoint applies the parent's translation, but MultiplyVector does not, so the
            // normal is only rotated and scaled.
            Vector3 pos = obj.parent.localToWorldMatrix.MultiplyPoint(obj.bindPosInParent);
            Vector3 n = obj.parent.localToWorldMatrix.MultiplyVector(obj.bindNormalInParent);
            obj.transform.position = pos;
            obj.ResetRotation(n);
        }
        // The parent is placed before its sons, so each son is positioned against its parent's
        // updated transform.
        foreach (BasicObj son in obj.sons)
        {
            AttachObj so = son as AttachObj;
            if (so)
                ResetPosition(so);
        }

    }
    void OnGameObjectDelete()
    {
    }
    protected override void ChangeMesh(MeshSuit suit)
    {
        // The mesh whose name equals this object's name is used. If several match, the last one
        // wins, and if none match the mesh is left unchanged.
        foreach (Mesh m in suit.meshes)
        {
            if (m.name == name)
                GetComponent<MeshFilter>().mesh = m;
        }
    }
	public override void Save(BECode be)
	{
		// GetLastSon steps into the new obj node, so every later field and the sons list become
		// its children.
		be.AddNode<string>("obj", name);
        be.GetLastSon();
        be.AddNode<Vector3>("pos", bindPosInParent);
        be.AddNode<Vector3>("n", bindNormalInParent);
        be.AddNode<int>("meshIndex", meshIndex);
        bool boolJoint = GetComponent<SphereJoint>() != null;
        be.AddNode<bool>("joint", boolJoint);
        if (boolJoint)
        {
            bodyState.AddJointToList(GetComponent<SphereJoint>());
            be.AddNode<Vector3>("jointAngle", GetComponent<SphereJoint>().angle);
        }
        GetComponent<GameObj>().Save(be);
        // The count is stored as a byte, and Load reads it back as the loop bound for its
        // children.
        be.AddNode<byte>("sons", (byte)sons.Count);
        be.GetLastSon();
        foreach (var son in sons)
        {
            son.Save(be);
        }
        be.ToParent("obj");
        be.ToParent();
	}
    public override void Load(BECode be, Transform uplevel, MeshSuit suit)
    {
        // The cursor is expected on this object's obj node, whose name the caller has already
        // read. Each field is entered with GetSon and left with ToParent("obj").
        be.GetSon("pos");
        be.Read<Vector3>(ref bindPosInParent);
        be.ToParent("obj");
        be.GetSon("n");
        be.Read<Vector3>(ref bindNormalInParent);
        be.ToParent("obj");
        be.GetSon("meshIndex");
        be.Read<int>(ref meshIndex);
        be.ToParent("obj");
        ChangeMesh(suit);
        foreach (Texture2D p in suit.textures)
        {
            this.renderer.material.SetTexture(p.name, p);
        }
        // A null uplevel marks a root part, so its transform and parent links are left untouched.
        if (uplevel != null)
        {
            Vector3 pos = uplevel.localToWorldMatrix.MultiplyPoint(bindPosInParent);
            Vector3 n = uplevel.localToWorldMatrix.MultiplyVector(bindNormalInParent);

            transform.position = pos;
            ResetRotation(n);
            gameObject.active = false;//防止attachobj的enable为true,保证自动启用
            gameObject.layer = LayerMask.NameToLayer("Default");
            parent = uplevel;
            uplevel.GetComponent<BasicObj>().AddSon(this);//该obj的父节点
            transform.parent = uplevel;
            gameObject.active = true;//防止attachobj的enable为true,保证自动启用

        }
        bool boolJoint = false;
        be.GetSon("joint");
        be.Read<bool>(ref boolJoint);
        be.ToParent("obj");
        // A joint is only added when there is no Rigidbody. Start is called at once so the joint
        // is set up before AnimSet is notified.
        if (boolJoint && GetComponent<Rigidbody>() == null)
        {
            var j = gameObject.AddComponent<SphereJoint>();
            j.Start();
            FindBody().GetComponent<AnimSet>().NotifyAddJoint(j);
            // Data without a jointAngle node keeps the new joint's own angle.
            if (be.GetSon("jointAngle") != null)
            {
                Vector3 angle = Vector3.zero;
                be.Read<Vector3>(ref angle);
                be.ToParent("obj");
                j.angle = angle;
            }
        }
        GetComponent<GameObj>().Load(be);
        be.GetSon("sons");
        byte sonnum = 0;
        be.Read<byte>(ref sonnum);
        for (byte i = 0; i < sonnum; ++i)
        {
            be.GetSon(i);
            string name = null;
            be.Read<string>(ref name);
            // Each child prefab is created by its saved name and loaded with this transform as
            // uplevel, which rebuilds the whole tree depth first.
            var obj = GameObject.Find("CreatingObjs").GetComponent<CreateManage>().CreatePrefab(name);
            obj.name = name;
            BasicObj b = obj.GetComponent<BasicObj>();
            b.Load(be, this.transform, suit);
            be.ToParent("sons");

        }
        be.ToParent("obj");
        // Collider setup runs last, after the mesh and children have been loaded.
        Start();

    }

}
