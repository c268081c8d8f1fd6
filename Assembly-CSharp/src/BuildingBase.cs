/*
 * Base for placeable buildings that sit under a parent holding BuildingMember and an optional
 * Sphere child. Outside the Game state, hovering shows the sphere. Clicking calls OnLooseFocus on
 * the plane's current focus building, then OnFocus, which applies a reflective shader, turns on
 * BuildingUI and moves the shared SelectArrow above the collider. Plant enables physics, moves the
 * object to the Player layer, then focuses it. Save and Load store the team and blockX/blockZ
 * under a node named after the parent, with SaveOther/LoadOther for subclasses.
 */
using UnityEngine;
using BECodeLib;

public class BuildingBase : MonoBehaviour {

	private GroundPlane plane;
	private bool boolPlant;

	protected bool boolStart;

	public bool boolLife=true;
	public int points;

	protected BuildingMember member;

	public int blockX; //造型,塔基地面一个块有16种，1111 ,最左边块为1，右边为0 ，
	public int blockZ;


	protected virtual void Start(){
		if (boolStart)return;
		boolStart = true;
				
		plane = GameObject.Find ("/Plane").GetComponent<GroundPlane>();
		member = this.transform.parent.GetComponent<BuildingMember>();

	}


	
	private void  OnMouseDown(){
		if (plane.focusBuilding!= null)plane.focusBuilding.OnLooseFocus();
		OnFocus();
	}

	protected virtual void OnMouseEnter(){
		if (CrossScene.Instance().state== CrossScene.State.Game)return;
		if (transform.parent.Find("Sphere")){
			transform.parent.Find("Sphere").renderer.enabled  = true;
		}
	}
	
	protected virtual void OnMouseExit(){
		if (CrossScene.Instance().state== CrossScene.State.Game)return;
		// Until planted, the sphere stays visible after the pointer leaves.
		if (!boolPlant)return;
		if (transform.parent.Find("Sphere")){
			transform.parent.Find("Sphere").renderer.enabled  = false;
		}
	}



	public virtual void Plant(){
		boolPlant = true;
		if (GetComponent<Rigidbody>())GetComponent<Rigidbody>().isKinematic = false;
		if (GetComponent<SphereJoint>())GetComponent<SphereJoint>().Start();
		if (GetComponent<SphereJoint>())GetComponent<SphereJoint>().ResetRigidBody(null);
		gameObject.layer = LayerMask.NameToLayer("Player");
		if (transform.parent.Find("Sphere"))transform.parent.Find("Sphere").gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

		if (transform.parent.Find("Sphere")){
			transform.parent.Find("Sphere").renderer.enabled  = false;
		}
		// Planting ends by focusing the new building, as a click would.
		OnMouseDown();
	}


	public virtual void OnDie(){

		if (!GetComponent<Rigidbody>())gameObject.AddComponent<Rigidbody>();

		if (CrossScene.Instance().state!= CrossScene.State.Game){
			// Outside a game, a dying building parks the shared selection arrow far away.
			GameObject.Find("/SelectArrow").transform.position = new Vector3(0,100000,0);
		}

	}




	public virtual void  OnFocus(){


		if (CrossScene.Instance().state== CrossScene.State.Game)return;

		//选择队伍建造
		if (CrossScene.Instance().state==CrossScene.State.SelectLevel && member.team == Team.Red
		    ){

		}else{
			ShowUI(true);
		}
		plane.focusBuilding = this;
		renderer.material.shader=Shader.Find("Reflective/Specular");
		Vector3 pos = this.transform.position;
		// The arrow floats 2 units above the collider's height; for example, a building 4 tall at
		// y=0 puts it at y=6.
		pos.y += collider.bounds.size.y+2;
		GameObject.Find("/SelectArrow").transform.position = pos ;

	}

	public virtual void OnLooseFocus(){
		renderer.material.shader=Shader.Find("Specular");
		ShowUI(false);

	}

	public virtual void ShowUI(bool b){

		GetComponent<BuildingUI>().enabled = b;
	}

	public virtual void OnChangeBuilding(){

	}


	public virtual void  Save(BECodeLib.BECode be){
		be.AddNode<string>(transform.parent.name,"");
		be.GetLastSon();
		be.AddNode<byte>("team", (byte)transform.parent.GetComponent<BuildingMember>().team);
		be.AddNode<int>("blockX",blockX);
		be.AddNode<int>("blockZ",blockZ);
		SaveOther(be);
		be.ToParent(transform.parent.name);
	}
	public virtual void SaveOther(BECodeLib.BECode be){}
	public virtual void  Load(BECodeLib.BECode be){
		be.GetSon("team");
		byte t;
		be.Read<byte>(out t);
		transform.parent.GetComponent<BuildingMember>().team = (Team)t;
		be.ToParent();
		// Load can run before Unity calls Start, and the guard makes a repeat call do nothing.
		Start();


		be.GetSon("blockX");
		be.Read<int>(out blockX);
		be.ToParent();
		be.GetSon("blockZ");
		be.Read<int>(out blockZ);
		be.ToParent();

		LoadOther(be);
	}
	public virtual void LoadOther(BECodeLib.BECode be){}
}
