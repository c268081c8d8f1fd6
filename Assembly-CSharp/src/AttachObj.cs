/*
 * Manages a robot part that is attached to another object. In the ManEditor state, Start records a
 * pickable part's primitive colliders, removes them and adds a mesh collider, so that the static
 * ChangeColliders can later switch a whole part tree between the two collider sets. While an
 * object is being created, hovering over a part moves that object to the ray hit point, turns it
 * to the surface normal and passes the point and normal to GetRaycastObj().ChangeBindPosNormal.
 * Save and Load work through the part tree recursively under "obj" nodes, storing the bind point,
 * normal, mesh index, an optional joint angle and the sons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//person的部件实体，车、枪什么的都继承自他
public class AttachObj : BasicObj {
	MainUI mainUI;

	enum ColliderType
	{
		Sphere,
		Box,
		Capsule
	};
	
	/// <summary>
	/// One record per removed collider. Which fields matter depends on type: a sphere uses radius
	/// and center, a box uses size and center, and a capsule uses radius, height, center and dir.
	/// </summary>
	struct ColliderInfor
	{
		public ColliderType type;
		public float radius;
		public float height;
		public int dir;
		public Vector3 size;
		public Vector3 center;
	}
	
	/// <summary>
	/// Filled by Start and read by ChangeCollider to rebuild the original colliders.
	/// </summary>
	List<ColliderInfor> colliders=new List<ColliderInfor>();
	
	protected override void Start()
	{
		// Load calls Start explicitly at its end, so this flag keeps the setup from running a
		// second time.
		if(boolStart) return;
		mainUI=GameObject.Find("/Main Camera").GetComponent<MainUI>();
		if(CrossScene.Instance().state==CrossScene.State.ManEditor)
		{
		//记录原有的collider
		if(boolPick)
		{
			Collider[] cs=GetComponents<Collider>();
			foreach(Collider c in cs)
			{
				ColliderInfor infor=new ColliderInfor();
				if(c is SphereCollider)
				{
					infor.type=ColliderType.Sphere;
					SphereCollider sc=c as SphereCollider;
					infor.radius=sc.radius;
					infor.center=sc.center;
				}
				else if(c is BoxCollider)
				{
					infor.type=ColliderType.Box;
					BoxCollider bc=c as BoxCollider;
					infor.size=bc.size;
					infor.center=bc.center;
				}
				else
				{
					infor.type=ColliderType.Capsule;
					CapsuleCollider cc=c as CapsuleCollider;
					infor.radius=cc.radius;
					infor.height=cc.height;
					infor.center=cc.center;
					infor.dir=cc.direction;
				}
				colliders.Add(infor);
				
				// The collider is destroyed immediately rather than at the end of the frame, so
				// the only collider left on the part is the mesh collider added below.
				DestroyImmediate(c);
			}
		


			//加一个meshCollider
			if(GetComponent<MeshCollider>()==false)
			{
				gameObject.AddComponent<MeshCollider>();
			}
		}
		}
		base.Start();
	}
	
	//根据鼠标的移动来确定物体的位置
	void OnMouseEnter()
	{
		if(!enabled || !boolPick)return;
		
		if(creatingObjsManage.creatingObj!=null)
		{
			// OnMouseOver moves this transform, so it must be set here before hovering begins.
			focusObjTranfrom=creatingObjsManage.creatingObj.transform;
		}
	}
	
	//要根据鼠标的移动来确定物体的位置
	void OnMouseOver()
	{
		if(!enabled || !boolPick)
			return;

		if(creatingObjsManage.creatingObj==null)
			return;
		
		// This runs every frame while the cursor is over the part, so the created object's target,
		// position and rotation follow the mouse continuously.
		creatingObjsManage.creatingObj.bindtoObj=GetRaycastObj();
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray,out hitInfo))
		{
			focusObjTranfrom.position=hitInfo.point;
			creatingObjsManage.creatingObj.ResetRotation(hitInfo.normal);
			
			//记录
			GetRaycastObj().ChangeBindPosNormal(creatingObjsManage.creatingObj,hitInfo.point,hitInfo.normal);
		}
	}
	public override void ShowUI(bool b)
	{
		if(GetComponent<ObjUI>()!=null)
		{
			GetComponent<ObjUI>().enabled=b;
		}
	}

	public override void MouseDown (GameObject obj)
	{
		if(enabled==false)
			return;
		
		// The object is inactive only while base.MouseDown runs and is reactivated straight after.
		gameObject.active=false;
		base.MouseDown (obj);
		gameObject.active=true;
	}
	

	void OnMouseDrag()
	{
		if(!enabled || !boolPick)return;

		if(mousepickObj!=null)
		{
			mousepickObj.OnDrag();
		}
	}
	public override void OnDrag ()
	{
		if(mainUI.state!= MainUI.State.Structure)
		{
			//是select状态才让你拖
			return;
		}
		if(creatingObjsManage.creatingObj!=null || mousepickObj.parent==null)
		{
			//机器人的拖动不给你拖
			return;
		}
		
		//拖
		base.OnDrag();
	}
	
	//在meshCollider和原有collider之间切换
	public static void ChangeColliders(Transform trans,bool boolMeshCollider)
	{
		//自己的collider
		if(trans.GetComponent<AttachObj>())
		{
			// Mesh mode applies only to pickable parts that have no mesh collider yet. Every
			// collider currently on the part is destroyed before the mesh collider is added.
			if(boolMeshCollider==true && trans.GetComponent<MeshCollider>()==null  && trans.GetComponent<AttachObj>().boolPick)
			{
				//重新增加
				
				//还有基本本身的sphere和box，需要destory掉
				Collider[] cs=trans.GetComponents<Collider>();
				foreach(Collider c in cs)
				{
					Destroy(c);
				}
				trans.gameObject.AddComponent<MeshCollider>();
			}
			else if(!boolMeshCollider && trans.GetComponent<MeshCollider>()!=null)
			{
				//reset回来
				Destroy(trans.GetComponent<Collider>());
				// GetComponent returns the first collider, which here is the mesh collider.
				// ChangeCollider then rebuilds the recorded primitives.
				trans.GetComponent<AttachObj>().ChangeCollider();
			}
		}
		//遍历儿子
		for(int i=0;i<trans.childCount;i++)
		{
			Transform child=trans.GetChild(i);
			// The recursion descends only through children that carry AttachObj, so a child
			// without it and that child's whole subtree are skipped.
			if(child.GetComponent<AttachObj>())
			{
				ChangeColliders(child,boolMeshCollider);
			}
		}
	}
	/// <summary>
	/// Adds one collider per recorded entry using its saved values. If the list is empty, for
	/// example for a part that was not pickable in the editor, no collider is added.
	/// </summary>
	void ChangeCollider()
	{
		foreach(ColliderInfor infor in colliders)
		{
			switch(infor.type)
			{
			case ColliderType.Sphere:
				SphereCollider sc=gameObject.AddComponent<SphereCollider>();
				sc.center=infor.center;
				sc.radius=infor.radius;
				break;
			case ColliderType.Box:
				BoxCollider bc=gameObject.AddComponent<BoxCollider>();
				bc.center=infor.center;
				bc.size=infor.size;
				break;
			default:
				CapsuleCollider cc=gameObject.AddComponent<CapsuleCollider>();
				cc.center=infor.center;
				cc.direction=infor.dir;
				cc.radius=infor.radius;
				cc.height=infor.height;
				break;
			}
		}
	}
	/// <summary>
	/// Disables AttachObj on descendant parts but not on trans itself. The walk stops at any child
	/// that has no AttachObj.
	/// </summary>
	public static void DisableAll(Transform trans)
	{
		for(int i=0;i<trans.childCount;i++)
		{
			Transform child=trans.GetChild(i);
			AttachObj part=child.GetComponent<AttachObj>();
			if(part!=null)
			{
				part.enabled=false;
				DisableAll(child);	
			}
		}
	}
	
	public static void ResetPosition(AttachObj obj)
	{
		//有parent肯定就要更正位置发射角度
		if(obj.parent)
		{
			// The bind point is stored in the parent's local space. For example, with an
			// unrotated, unscaled parent at (0,1,0), a bind point of (0,0.5,0) gives a world
			// position of (0,1.5,0).
			Vector3 pos=obj.parent.localToWorldMatrix.MultiplyPoint(obj.bindPosInParent);
			Vector3 normal=obj.parent.localToWorldMatrix.MultiplyVector(obj.bindNormalInParent);
			obj.transform.position=pos;
			obj.ResetRotation(normal);
		}
		
		// The walk recurses only through sons that are AttachObj, re-placing the whole subtree
		// after its parent has moved.
		foreach(BasicObj son in obj.sons)
		{
			AttachObj tobj=son as AttachObj;
			if(tobj)
			{
				ResetPosition(tobj);
			}
		}
	}
	
	void OnGameObjectDelete()
	{

	}


	

	protected override void ChangeMesh(MeshSuit suit)
	{
		foreach(Mesh mesh in suit.meshes)
		{
			// If no mesh matches the name, the current mesh stays. If several match, the last one
			// wins.
			if(mesh.name==name)
			{
				GetComponent<MeshFilter>().mesh=mesh;
			}
		}
	}	
	

	public override void Save(BECodeLib.BECode be)
	{
		// GetLastSon moves the cursor into the new "obj" node, so the following nodes become its
		// children.
		be.AddNode<string>("obj",name);
		be.GetLastSon();
		be.AddNode<Vector3>("pos",bindPosInParent);
		be.AddNode<Vector3>("n",bindNormalInParent);
		be.AddNode<int>("meshIndex",meshIndex);
		//joint
		bool havejoint=GetComponent<SphereJoint>() != null;
		be.AddNode<bool>("joint",havejoint);
		if(havejoint)
		{
			// Saving a joint also registers it in bodyState's joint list.
			bodyState.AddJointToList(GetComponent<SphereJoint>());
			be.AddNode<Vector3>("jointAngle",GetComponent<SphereJoint>().angle);
		}
		//basic
		GetComponent<GameObj>().Save(be);
		//sons
		be.AddNode<byte>("sons",(byte)sons.Count);
		be.GetLastSon();
		foreach(BasicObj obj in sons)
		{
			obj.Save(be);
		}
		// ToParent("obj") followed by ToParent() returns the cursor to where it was before this
		// part was written.
		be.ToParent("obj");
		be.ToParent();
	}

	/// <summary>
	/// Expects the cursor to be on this part's "obj" node, whose name value the caller has already
	/// read. Each GetSon is paired with ToParent("obj") to return to that node.
	/// </summary>
	public override void Load(BECodeLib.BECode be,Transform uplevel,RobotParts parts)
	{
		//自己的坐标
		be.GetSon("pos");
		be.Read(out bindPosInParent);
		be.ToParent("obj");
		be.GetSon("n");
		be.Read(out bindNormalInParent);
		be.ToParent("obj");
		//meshindex
		be.GetSon("meshIndex");
		be.Read (out meshIndex);
		be.ToParent("obj");
		// A null uplevel is used for a root part. In that case the part is neither placed nor
		// linked to a parent.
		if(uplevel!=null)
		{
			//set pos and rot
			Vector3 pos=uplevel.localToWorldMatrix.MultiplyPoint(bindPosInParent);
			Vector3 normal=uplevel.localToWorldMatrix.MultiplyVector(bindNormalInParent);
			transform.position=pos;
			ResetRotation(normal);
			
			gameObject.active=false;
			gameObject.layer=LayerMask.NameToLayer("Default");
			//father
			parent=uplevel;
			// Registering as a son is what lets ResetPosition, Save and TimeAnim's joint gathering
			// reach this part later.
			uplevel.GetComponent<BasicObj>().AddSon(this);
			transform.parent = uplevel;
			gameObject.active=true;
		}
		
		//joint
		be.GetSon("joint");
		bool joint;
		be.Read(out joint);
		be.ToParent("obj");
		// A joint is added only when the part has no Rigidbody.
		if(joint && GetComponent<Rigidbody>()==null)
		{
			//加入anim
			SphereJoint cj=gameObject.AddComponent<SphereJoint>();
			//需要时间Start()来完成父类的jointmotion创建，然后才可以记录angle
			cj.Start();
			FindBody().GetComponent<AnimSet>().NotifyAddJoint(cj);
			//记载angle
			if(be.GetSon("jointAngle")!=null)
			{
				Vector3 angle;
				be.Read(out angle);
				be.ToParent("obj");
				cj.angle=angle;
			}
		}

		
		
		// base
		GetComponent<GameObj>().Load(be);

		//sons
		be.GetSon("sons");
		byte numsons;
		be.Read(out numsons);
		// For each son, the prefab key is read, the prefab is created through parts, and its Load
		// is called with this transform as uplevel, which attaches it here.
		for(byte i=0;i<numsons;i++)
		{
			be.GetSon(i);
			string childobjkey;
			be.Read(out childobjkey);
			GameObject childObj=parts.CreatePrefab(childobjkey);
			childObj.name=childobjkey;
			//load
			childObj.GetComponent<BasicObj>().Load(be,transform,parts);
			be.ToParent("sons");
		}
		be.ToParent("obj");
		
		// The recorded bind data is in place by now, so the guarded editor collider setup runs
		// last.
		Start();
	}


}
