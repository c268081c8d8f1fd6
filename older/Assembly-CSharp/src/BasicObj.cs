/*
 * Base behaviour for editable robot parts arranged in a parent/son tree. Each part records the
 * transform it is bound to, its sons, and a bind point and normal kept in the parent's local
 * space. The mouse handlers let the user pick a part and focus it. A picked part is detached while
 * it is dragged across its parent's surface, gets a new bind point, and is reattached on release.
 * Start caches BodyState and CreateManage by scene path and, in ManEditor, charges points to
 * MainUI; OnDelete refunds them down the tree. Subclasses fill in ChangeMesh, Save, Load and
 * ShowUI.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;

public class BasicObj : MonoBehaviour
{
	/// <summary>
	/// Transform this part is bound to; null marks a root part, which can be focused but is never
	/// detached by the mouse handlers.
	/// </summary>
	public Transform parent;
	public List<BasicObj> sons;

	/// <summary>
	/// Local-space bind data, written by ChangeBindPosNormal on the parent and read back by
	/// ResetRotation(float) and ResetSonJointAnchor.
	/// </summary>
	public Vector3 bindPosInParent;
	public Vector3 bindNormalInParent;

	protected BodyState bodyState;
	public bool boolPick=true;
	/// <summary>
	/// Shared by every instance: the part hit by the last OnMouseDown, which OnDrag and OnMouseUp
	/// act on rather than on the receiver.
	/// </summary>
	public static BasicObj mousepickObj;

	protected CreateManage creatingObjsManage;
	protected Transform focusObjTranfrom;

	/// <summary>
	/// Spin in degrees around the bind normal, applied by ResetRotation.
	/// </summary>
	public float rotationZ;
	
	public int points;
	/// <summary>
	/// Lets Start run its body once, since StartRecuisive calls Start directly as well as Unity
	/// doing so.
	/// </summary>
	protected bool boolStart=false;

	public BasicObj bindtoObj;//create时开始绑定的对象

	protected virtual void Start()
	{
		if(boolStart)
			return;
		boolStart=true;
		// /Body is optional here, but OnMouseDown and OnFocus use bodyState, so picking needs it.
		if(GameObject.Find("/Body"))
		{
			bodyState=GameObject.Find("/Body").GetComponent<BodyState>();
		}
		creatingObjsManage=GameObject.Find("/CreatingObjs").GetComponent<CreateManage>();

		if(CrossScene.Instance().state==CrossScene.State.ManEditor)
			GameObject.Find("Main Camera").GetComponent<MainUI>().points-=points;
	}
	
	public void Awake()
	{
		sons=new List<BasicObj>();
    }
    
	static Vector3 mouseDownPos;
	bool boolDragMove=false;
	/// <summary>
	/// Pixel threshold per screen axis before a press becomes a drag.
	/// </summary>
	float dragDelta=20;
    private void OnMouseDown()
	{

		if(!enabled||!boolPick)
		{
			return;
		}
		//取消当前的focus
		if(bodyState.focusObj!=null)
			bodyState.focusObj.OnLooseFocus();

		// Re-raycasts under the cursor, so the picked part can differ from the receiver of this
		// event.
		mousepickObj=GetRaycastObj();

		if(creatingObjsManage.creatingObj==null)
		{
			mousepickObj.OnFocus();
			if(mousepickObj.parent==null)
				return;
			mousepickObj.transform.parent=null;
			
			// Picked subtree goes to Ignore Raycast so OnDrag's ray passes through it and reaches
			// the parent's collider.
			ChangeLayerState(mousepickObj.transform,true);
			
			mouseDownPos=Input.mousePosition;
			mousepickObj.boolDragMove=false;
		}
	}

	private void OnMouseUp()
	{
		if(!enabled||!boolPick)
		{
			return;
		}
	
		if(mousepickObj==null||creatingObjsManage.creatingObj!=null||mousepickObj.parent==null)
			return;
		
		
		// Parts carrying a SphereJoint go back under /Body; others go back under their parent
		// transform.
		SphereJoint joint=mousepickObj.GetComponent<SphereJoint>();
		if(joint==null)
			mousepickObj.transform.parent=mousepickObj.parent;
		else
			mousepickObj.transform.parent=GameObject.Find("/Body").transform;
		
		ChangeLayerState(mousepickObj.transform,false);
	}

	/// <summary>
	/// Called on the parent: world point and normal are converted into this transform's space so
	/// the bind follows the parent; MultiplyVector drops translation, as a direction needs.
	/// </summary>
	public void ChangeBindPosNormal(BasicObj focusObj,Vector3 pos,Vector3 normal)
	{
		//两个都转化到localspace
		focusObj.bindPosInParent=transform.worldToLocalMatrix.MultiplyPoint(pos);
	
		focusObj.bindNormalInParent=transform.worldToLocalMatrix.MultiplyVector(normal.normalized);
	}

	public void ResetRotation(Vector3 axis)
	{
		// LookRotation points forward along axis, then AngleAxis spins around it; rotationZ 90
		// gives a quarter turn about the surface normal.
		transform.rotation=Quaternion.AngleAxis(rotationZ,axis)*Quaternion.LookRotation(axis);
	}

	public void ResetRotation(float angle)
	{
		rotationZ=angle;
		ResetRotation(parent.localToWorldMatrix.MultiplyVector(bindNormalInParent));
	}

	//默认使用的
	public virtual void OnDrag()
	{
		// Press at (100,100): a cursor at (115,110) is ignored, but (121,100) exceeds 20 on x and
		// the flag stays set for the rest of the drag.
		if(!boolDragMove)
		{
			if(Mathf.Abs(mouseDownPos.x-Input.mousePosition.x)<dragDelta
			 &&Mathf.Abs(mouseDownPos.y-Input.mousePosition.y)<dragDelta)
			{
				return;
			}
			boolDragMove=true;
		}
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		
		//对准着父亲
		if(Physics.Raycast(ray,out hitInfo))
		{
			// Only hits on the picked part's parent collider move it; other surfaces are ignored.
			if(hitInfo.collider==mousepickObj.parent.collider)
			{
				mousepickObj.transform.position=hitInfo.point;
				
				mousepickObj.ResetRotation(hitInfo.normal);
				
				parent.GetComponent<BasicObj>().ChangeBindPosNormal(this,hitInfo.point,hitInfo.normal);
				


				SphereJoint selfJoint=mousepickObj.GetComponent<SphereJoint>();
				if(selfJoint!=null)
				{
					selfJoint.Reset();
				}
				else
				{
					ResetSonJointAnchor(GameObject.Find("/Body").transform);
				}
			}
		}
	}
	
	//修改子AttachObj的位置和normal
	void ResetSonJointAnchor(Transform trans)
	{

		// Scans only direct children of the given transform, repositioning each AttachObj below
		// this part from its stored bind data; each must carry a SphereJoint.
		for(int i=0;i<trans.childCount;i++)
		{
			Transform ts=trans.GetChild(i);
			AttachObj af=ts.GetComponent<AttachObj>();
			if(af)
			{
				if(af.IsChildOf(transform))
				{
					//适应父亲转化后的结果
					af.transform.position=af.parent.localToWorldMatrix.MultiplyPoint(af.bindPosInParent);
					af.ResetRotation(af.parent.localToWorldMatrix.MultiplyVector(af.bindNormalInParent));
					ts.GetComponent<SphereJoint>().Reset();
					

				}
			}
		}	
	}
	
	/// <summary>
	/// Walks up from the parent field, not from transform, so a part never counts as its own child.
	/// </summary>
	bool IsChildOf(Transform pa)
	{
		Transform ts=parent;
		while(ts)
		{
			if(ts==pa)
			{
				return true;
			}
			ts=ts.parent;
		}
		return false;
	}


	
	/// <summary>
	/// Placement by CreateManage: binds the new part, focuses it and clears creatingObj so Update
	/// stops handling it.
	/// </summary>
	public virtual void MouseDown(GameObject obj)
	{
		gameObject.layer=LayerMask.NameToLayer("Default");
	
		parent=obj.transform;
		//设置父亲
		transform.parent=obj.transform;
		obj.GetComponent<BasicObj>().AddSon(this);
		creatingObjsManage.creatingObj.OnFocus();
		creatingObjsManage.creatingObj=null;
		focusObjTranfrom=null;
	}
	public virtual void MouseUp()
	{
	}
	public virtual void OnFocus()
	{
		bodyState.focusObj=this;	
		
		renderer.material.shader=Shader.Find("Reflective/Specular");
		ShowUI(true);
	}
	public virtual void OnLooseFocus()
	{
		renderer.material.shader=Shader.Find("Reflective/Diffuse");
		ShowUI(false);
	}
	
	public void OnDelete ()
	{
		GameObject.Find("Main Camera").GetComponent<MainUI>().points+=points;
		
		//递归删除
		BasicObj[] b=new BasicObj[sons.Count];
		sons.CopyTo(b);
		foreach(BasicObj bo in b)
		{
			bo.OnDelete();
		}
		
		if(parent)
			parent.GetComponent<BasicObj>().sons.Remove(this);

        //通知Prefab 显示自己
        SendMessage("OnGameObjectDelete",SendMessageOptions.DontRequireReceiver);
		Destroy(this.gameObject);
	}
	/// <summary>
	/// Returns the BasicObj on the first collider under the cursor, or null if that collider has
	/// none.
	/// </summary>
	protected BasicObj GetRaycastObj()
	{
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit rayhit;
        Physics.Raycast(ray, out rayhit);
		return rayhit.collider.GetComponent<BasicObj>();
	}
	
	/// <summary>
	/// True gives Diffuse, false Specular, on the shared material; recursion stops at a child
	/// without BasicObj.
	/// </summary>
	public void ChangeShaders(bool boolDefault)
	{
		if(!boolDefault)
			renderer.sharedMaterial.shader=Shader.Find("Reflective/Specular");
		else
			renderer.sharedMaterial.shader=Shader.Find("Reflective/Diffuse");
		for(int i=0;i<transform.childCount;i++)
		{
			Transform ts=transform.GetChild(i);
			BasicObj bo=ts.GetComponent<BasicObj>();
			if(bo!=null)
				bo.ChangeShaders(boolDefault);
		}
	}
	
	public void StartRecuisive()
	{
		Start();
		
		

		for(int i=0;i<transform.childCount;i++)
		{
			Transform ts=transform.GetChild(i);
			BasicObj bo=ts.GetComponent<BasicObj>();
			if(bo!=null)
			{
				bo.StartRecuisive();				
			}
		}
	}
	
	
	public  void ChangeLayerState(Transform ts,bool ignore)
	{
		if(ignore)
			ts.gameObject.layer=LayerMask.NameToLayer("Ignore Raycast");
		else
			ts.gameObject.layer=LayerMask.NameToLayer("Default");

		for(int i=0;i<ts.transform.childCount;i++)
		{
			Transform tsc=ts.transform.GetChild(i);
			ChangeLayerState(tsc,ignore);
		}
	}
	

	public int meshIndex;

	/// <summary>
	/// ChangeMesh runs first so the collider takes the new mesh; each texture's name must equal a
	/// shader property name.
	/// </summary>
	public void ChangeMeshSuits(MeshSuit suit)
	{
		ChangeMesh(suit);
		
		if(boolPick)
		{
			//设置Collider
			if(!GetComponent<MeshCollider>())
				gameObject.AddComponent<MeshCollider>();
			GetComponent<MeshCollider>().sharedMesh=GetComponent<MeshFilter>().mesh;
		}
		
		foreach(Texture2D tex in suit.textures)
		{
			renderer.material.SetTexture(tex.name,tex);
		}
		
		
		for(int i=0;i<transform.childCount;i++)
		{
			Transform ts=transform.GetChild(i);
			BasicObj bo=ts.GetComponent<BasicObj>();
			if(bo)
			{
				bo.ChangeMeshSuits(suit);				
			}
		}
	}
	
	protected virtual void ChangeMesh(MeshSuit suit)
	{
	}

	/// <summary>
	/// Only transforms tagged "mesh" change, but every descendant is visited; hidden meshes also
	/// stop catching raycasts.
	/// </summary>
	public void ShowMesh(Transform ts,bool b)
	{
		if(ts.tag=="mesh")
			if(b)
			{
				ts.gameObject.layer=LayerMask.NameToLayer("Default");
				ts.renderer.enabled=true;
			}
			else
			{
				ts.gameObject.layer=LayerMask.NameToLayer("Ignore Raycast");
				ts.renderer.enabled=false;
			}
		
		for(int i=0;i<ts.transform.childCount;i++)
		{
			Transform tsc=ts.transform.GetChild(i);
			ShowMesh(tsc,b);
		}
	}
	/// <summary>
	/// The given transform itself is skipped; WakeUp makes toggled bodies respond at once.
	/// </summary>
	public static void ChangeKinimetState(Transform ts,bool b)
	{
		for(int i=0;i<ts.childCount;i++)
		{
			Transform tsc=ts.GetChild(i);
			
			CharacterController cct=tsc.GetComponent<CharacterController>();
			if(!cct&&tsc.rigidbody)
			{
				tsc.rigidbody.isKinematic=b;
				tsc.rigidbody.WakeUp();
			}
			ChangeKinimetState(tsc,b);
		}
	}

	public virtual void Save(BECodeLib.BECode be)
	{
	}
		
	public virtual void ShowUI(bool b)
	{
	}

	public virtual void Load(BECodeLib.BECode be,Transform uplevel,MeshSuit suit)
	{
	}

	/// <summary>
	/// IndexOf makes repeated adds of the same son do nothing.
	/// </summary>
	public void AddSon(BasicObj son)
	{
		if(sons.IndexOf(son)<0)
			sons.Add(son);
	}



	/// <summary>
	/// Returns the nearest ancestor tagged Body, or null; the part itself is never tested.
	/// </summary>
	public Transform FindBody()
	{
		
		Transform trans=transform.parent;
		if(trans)
		{
			while(trans.tag!="Body")
			{
				trans=trans.parent;
				if(!trans)
					break;
			}
		}
		return trans;
	}
}
