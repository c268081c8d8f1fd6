/*
 * Lets the user build a tree of editable body parts. Each part records its logical parent, its
 * sons, and a bind point and normal stored in the parent's local space. The mouse handlers pick a
 * part under the cursor and take it out of the transform hierarchy while it is dragged. The drag
 * slides the part over its parent's collider and rewrites the bind data, and releasing the mouse
 * re-parents the part. CreateManage finishes placing a new part through MouseDown. Deletion
 * follows sons, while the mesh, layer and kinematic helpers walk child transforms.
 */
using UnityEngine;
using BECodeLib;
using System.Collections.Generic;

public class BasicObj : MonoBehaviour {
	
	public bool boolPick = true;
	public Transform parent;
	public List<BasicObj> sons;
	public Vector3 bindPosInParent;
	public Vector3 bindNormalInParent;
	protected BodyState bodyState;
	/// <summary>
	/// Shared by every instance: the part picked by the last press, which the drag and release
	/// handlers act on and BodyState.Start sets directly.
	/// </summary>
	public static BasicObj mousepickObj;
	protected CreateManage creatingObjsManage;
	protected Transform focusObjTranfrom;
	/// <summary>
	/// Cost of the part: in the editor, Start subtracts it from MainUI.points and OnDelete adds it
	/// back.
	/// </summary>
	public int points;
	protected bool boolStart;
	public BasicObj bindtoObj;
	
	protected virtual void Start () {
		// Start can be reached both from Unity and from StartRecuisive, and boolStart makes any
		// later call return so setup and the points charge happen once.
		if (boolStart) return;
		boolStart = true;
		
		if (GameObject.Find("/Body"))
			bodyState = GameObject.Find("/Body").GetComponent<BodyState>();
		creatingObjsManage = GameObject.Find("/CreatingObjs").GetComponent<CreateManage>();
		
		if (CrossScene.Instance().state == CrossScene.State.ManEditor)
			GameObject.Find("Main Camera").GetComponent<MainUI>().points -= points;
	}
	
	public void Awake(){
		sons = new List<BasicObj>();
	}
	
	private static Vector3 mouseDownPos;
	private bool boolDragMove = false;
	private float dragDelta = 20f;
	
	/// <summary>
	/// Drops the old focus and raycasts for the part under the cursor. If nothing is being created,
	/// that part takes focus. If it also has a parent, it is unparented and its BasicObj subtree
	/// moves to Ignore Raycast, so drag raycasts reach the parent's surface.
	/// </summary>
	private void OnMouseDown(){
		
		if (!enabled)
			return;
		if (!boolPick)
			return;
		if (bodyState.focusObj != null)
			bodyState.focusObj.OnLooseFocus();
		
		mousepickObj = GetRaycastObj();
		if (creatingObjsManage.creatingObj == null){
			mousepickObj.OnFocus();
			if (mousepickObj.parent == null)
				return;
			
			mousepickObj.transform.parent = null;
			ChangeLayerState(mousepickObj.transform, true);
			
			mouseDownPos = Input.mousePosition;
			mousepickObj.boolDragMove = false;
		}
	}
	
	/// <summary>
	/// A part with a SphereJoint goes back under /Body and any other part under its logical parent,
	/// and its subtree returns to the Default layer.
	/// </summary>
	private void OnMouseUp(){
		
		if (!enabled)
			return;
		
		if (!boolPick)
			return;
		if (mousepickObj == null)
			return;
		if (creatingObjsManage.creatingObj != null)
			return;
		if (mousepickObj.parent == null)
			return;
		
		SphereJoint joint = mousepickObj.GetComponent<SphereJoint>();
		if (joint == null)
			mousepickObj.transform.parent = mousepickObj.parent;
		else
			mousepickObj.transform.parent = GameObject.Find("/Body").transform;
		ChangeLayerState(mousepickObj.transform, false);
		
	}
	
	/// <summary>
	/// Called on the parent: stores the world hit point and normalized normal on focusObj in this
	/// object's local space. MultiplyVector ignores translation.
	/// </summary>
	public void ChangeBindPosNormal(BasicObj focusObj, Vector3 pos, Vector3 normal){
		
		focusObj.bindPosInParent =  transform.worldToLocalMatrix.MultiplyPoint(pos);
		focusObj.bindNormalInParent = transform.worldToLocalMatrix.MultiplyVector(normal.normalized);
	}
	
	/// <summary>
	/// Aims the forward axis along axis. World right serves as the up hint unless axis lies within
	/// 0.0001 degrees of right or left, where that hint would leave the roll undefined, so world up
	/// is used.
	/// </summary>
	public void ResetRotation(Vector3 axis){
		if (Vector3.Angle(axis, Vector3.right) > 0.0001f && Vector3.Angle(axis, -Vector3.right) > 0.0001f)
			transform.rotation = Quaternion.LookRotation(axis, Vector3.right );
		else
			transform.rotation = Quaternion.LookRotation(axis, Vector3.up  );
	}
	
	public void ResetRotation(){
		ResetRotation(parent.localToWorldMatrix.MultiplyVector(bindNormalInParent));
	}
	/// <summary>
	/// Motion is ignored until the cursor leaves a 20-pixel box around the press point. For
	/// example, a move of (15, 10) does nothing and (25, 0) starts the drag, after which
	/// boolDragMove keeps the drag live. Changes happen only when the first hit is the picked
	/// part's parent collider.
	/// </summary>
	public virtual void OnDrag(){
		if (!boolDragMove){
			if (Mathf.Abs(mouseDownPos.x - Input.mousePosition.x) < dragDelta)
					if (Mathf.Abs(mouseDownPos.y - Input.mousePosition.y) < dragDelta)
						return;
			boolDragMove = true;
		}
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit) && hit.collider == mousepickObj.parent.collider){
			mousepickObj.transform.position = hit.point;
			mousepickObj.ResetRotation(hit.normal);
			parent.GetComponent<BasicObj>().ChangeBindPosNormal(this, hit.point, hit.normal);
			
			SphereJoint joint = mousepickObj.GetComponent<SphereJoint>();
			if (joint != null){
				joint.Reset();
			}
			else{
				ResetSonJointAnchor(GameObject.Find("/Body").transform);
			}
		}
	}
	
	/// <summary>
	/// Looks only at the direct children of trans (given /Body) and picks AttachObj parts whose
	/// parent chain reaches this part. It puts each one back at its stored bind point and normal
	/// and resets its SphereJoint.
	/// </summary>
	private void ResetSonJointAnchor(Transform trans){
		
		for (int i=0;i<trans.childCount;i++){
			Transform anchorObj = trans.GetChild(i);
			AttachObj attachObj = anchorObj.GetComponent<AttachObj>();
			if (!attachObj)
				continue;
			if (attachObj.IsChildOf(transform)){
				attachObj.transform.position =  attachObj.parent.localToWorldMatrix.MultiplyPoint(attachObj.bindPosInParent);
				attachObj.ResetRotation(attachObj.parent.localToWorldMatrix.MultiplyVector(attachObj.bindNormalInParent));
				anchorObj.GetComponent<SphereJoint>().Reset();
			}
		}
	}
	
	/// <summary>
	/// Starts from the logical parent and then climbs transform parents. A part without a parent
	/// returns false.
	/// </summary>
	private bool IsChildOf(Transform pa){
		Transform trans = parent;
		while (trans){
			if (trans == pa)
				return true;
			trans = trans.parent;
		}
		return false;
	}
	
	public virtual void MouseDown(GameObject obj){
		
		gameObject.layer = LayerMask.NameToLayer("Default");
		
		parent = obj.transform;
		transform.parent = obj.transform;
		obj.GetComponent<BasicObj>().AddSon(this);
		if (bodyState.focusObj != null)
			bodyState.focusObj.OnLooseFocus();
		creatingObjsManage.creatingObj.OnFocus();
		
		
		creatingObjsManage.creatingObj = null;
		focusObjTranfrom = null;
	}
	
	public virtual void MouseUp(){
		
	}
	
	public virtual void OnFocus(){
		bodyState.focusObj = this;
		SelectCube.Instance().Show(transform);
		ShowUI(true);
	}
	
	public virtual void OnLooseFocus(){
		ShowUI(false);	
	}
	
	/// <summary>
	/// Sons are deleted depth first from a copy of the list, because each son's OnDelete removes
	/// itself from sons during the loop.
	/// </summary>
	public void OnDelete(){
		
		GameObject.Find("Main Camera").GetComponent<MainUI>().points += points;
		BasicObj[] sonClone = new BasicObj[sons.Count];
		sons.CopyTo(sonClone);
		foreach(BasicObj son in sonClone){
			son.OnDelete();
		}
		
		if (parent)
			parent.GetComponent<BasicObj>().sons.Remove(this);
		
		SendMessage("OnGameObjectDelete", SendMessageOptions.DontRequireReceiver); 
		Destroy(gameObject);
	}
	
	protected BasicObj GetRaycastObj(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		Physics.Raycast(ray, out hit);
		return hit.collider.GetComponent<BasicObj>();
	}
	
	public void ChangeShaders(bool boolDefault){
	}
	
	public void StartRecuisive(){
		Start();
		for (int i=0;i<transform.childCount;i++){
			Transform son = transform.GetChild(i);
			BasicObj obj = son.GetComponent<BasicObj>();
			if (obj != null)
				obj.StartRecuisive();
		}
	}
	public void ChangeLayerState(Transform ts, bool ignore){
		if (ignore)
			ts.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		else 
			ts.gameObject.layer = LayerMask.NameToLayer("Default");
		
		for (int i=0;i<ts.transform.childCount;i++){
			Transform son = ts.transform.GetChild(i);
			if (son.GetComponent<BasicObj>())
				ChangeLayerState(son, ignore);
		}
	}
	
	/// <summary>
	/// A pickable part's MeshCollider is made to follow the new mesh. Each suit texture is set
	/// under its own name as the material property, and the suit then passes to child BasicObj
	/// parts.
	/// </summary>
	public void ChangeMeshSuits(MeshSuit suit){
		ChangeMesh(suit);
		
		if (boolPick){
			if (!GetComponent<MeshCollider>()){
				gameObject.AddComponent<MeshCollider>();
			}
			GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
		}
		foreach(Texture2D texture in suit.textures){
			renderer.material.SetTexture(texture.name, texture);
		}
		
		for (int i=0;i<transform.childCount;i++){
			Transform son = transform.GetChild(i);
			BasicObj obj = son.GetComponent<BasicObj>();
			if (obj){
				obj.ChangeMeshSuits(suit);
			}
		}
	}
	
	protected virtual void ChangeMesh(MeshSuit suit){}
	
	public int meshIndex;
	
	public void ShowMesh(Transform ts, bool b){
		if (ts.tag == "mesh"){
			if (b)
			{
		
				ts.gameObject.layer = LayerMask.NameToLayer("Default");
				ts.renderer.enabled = true;
			}
			else{
		
				ts.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
				ts.renderer.enabled = false;
			}
		}
		
		for (int i=0;i<ts.transform.childCount;i++){
			Transform son = ts.transform.GetChild(i);
			ShowMesh(son, b);
		}
	}
	
	/// <summary>
	/// Reaches every descendant except ts itself and skips objects that have a CharacterController.
	/// </summary>
	public static void ChangeKinimetState(Transform ts, bool b){
		for (int i=0;i<ts.transform.childCount;i++){
			Transform son = ts.transform.GetChild(i);
			
			if (son.GetComponent<CharacterController>() == null)
				if (son.rigidbody)
				{
					son.rigidbody.isKinematic = b;
					son.rigidbody.WakeUp();
				}
			
			ChangeKinimetState(son, b);
		}
	}
// ========Save/Load==========================
		
		public virtual void Save(BECode be){
			
		}
		
		public virtual void ShowUI(bool b){
			
		}
		public virtual void Load(BECode be, Transform uplevel, RobotParts parts){
			
		}
		
		public void AddSon(BasicObj son){
			if (sons.IndexOf(son) <0)
				sons.Add(son);
		}
	
		public Transform FindBody(){
			Transform body = transform.parent;
			if (body)
				while (body.tag != "Body"){
					body = body.parent;
					if (body == null)
						break;
				}
			return body;
		}
}
