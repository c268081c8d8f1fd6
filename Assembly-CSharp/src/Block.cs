/*
 * A grid cell placed on the GroundPlane at byte coordinates posX/posY/posZ, handling editor
 * placement, focus and save/load. Hovering moves the plane's pending building to the cell above,
 * and clicking plants it there; clicking with nothing pending focuses the block instead. Save
 * writes a node named after the object with its coordinates and optional rotation, and
 * SaveOther/LoadOther are hooks for subclasses. Load reads them back and replants the block
 * through the plane.
 */
using UnityEngine;
using BECodeLib;

public class Block : GameObj {
	public byte posX;
	public byte posY;
	public byte posZ;

	public Lang.V descEnum;

	public Texture2D logo;

	public GroundPlane plane;

	protected float blockSizeX;

	public bool boolGround =true; //塔基
	
	private int m_rotation=0; //4个方向上
	public int rotation{
		get{return m_rotation;}
		// Stored as a count of quarter turns modulo 4; for example, 5 becomes 1, a 90-degree yaw,
		// with the x and z angles kept. It is also stored statically, so the next block to start
		// takes the same rotation.
		set{
			m_rotation = value%4;
			Vector3 oldEuler = transform.rotation.eulerAngles;
			Vector3 newEuler = new Vector3(oldEuler.x, m_rotation*90, oldEuler.z);
			transform.rotation = Quaternion.Euler(newEuler);
			lastRotation = m_rotation;
		}
	}

	public static Block mouseInBlock;
	private static int lastRotation;
	private static Block focusBlock;

	protected override  void Start ()
	{
		// Load calls Start directly, so this guard keeps setup from running twice.
		if (boolStart)return ;
		boolStart = true;

		if ( GameObject.Find("/Plane")){
			plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
			// Width of one cell; for example, a plane 40 long with 20 cells gives 2.
			blockSizeX = plane.length.x / plane.blockNumX;
		}

		rotation = lastRotation;
	}
	public override Transform FindBody ()
	{
		return null;
	}

	public void OnMouseEnter(){
		Block.mouseInBlock = this;
	}

	public void OnMouseExit(){
		Block.mouseInBlock  =null;
	}

	public void OnMouseOver(){
		if (CrossScene.Instance().state== CrossScene.State.Game)return;
		if( !plane.creatingBuilding){ 
			return;
		}
		// If this is the top layer or the cell above is taken, the preview is parked far above the
		// scene rather than shown overlapping.
		if(plane.blockNumY <= posY+1 || plane.buildings[posX,posY+1 ,posZ]){
			plane.creatingBuilding.transform.localPosition = new Vector3(0,100000,0);
		}
		else{
			plane.creatingBuilding.transform.localPosition = plane.GetWorldPos(posX,posY+1,posZ);
		}

	}

	public void OnMouseDown(){
		if (CrossScene.Instance().state== CrossScene.State.Game){
			return;
		}
		if( !plane.creatingBuilding){
			Focus();
		}

		// The same checks as hover, plus a cap of posY < 99, then the building is planted one
		// layer up.
		if(plane.creatingBuilding && plane.blockNumY > posY + 1  && !plane.buildings[posX,posY+1 ,posZ]  && posY < 99){
			
			plane.Plant(posX,(byte)(1+posY),posZ);
		}
		
	}

	private void Focus(){
		Debug.Log("focus");
		if (focusBlock)focusBlock.LoseFocus();
		focusBlock = this;
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = this.transform;
		if (this.GetComponent<BlockUI>()) this.GetComponent<BlockUI>().enabled = true;
	}

	public void LoseFocus(){
		if (GetComponent<BlockUI>())GetComponent<BlockUI>().enabled = false;
	}

	public virtual void Plant(){
		if (CrossScene.Instance().state== CrossScene.State.LevelEditor)Focus();
	}
	public virtual void Reset(){

	}

	public override void Save (BECode be)
	{
		be.AddNode<string>(name,"");
		be.GetLastSon();
		be.AddNode<byte>("posX",posX);
		be.AddNode<byte>("posY",posY);
		be.AddNode<byte>("posZ",posZ);
		// A rotation of 0 is left out; Load reads a missing rot node as 0.
		if (m_rotation!=0)be.AddNode<int>("rot",m_rotation);
		SaveOther(be);
		be.ToParent(name);
	}

	public virtual void SaveOther(BECode be){

	}

	public override void Load (BECode be)
	{		
		Start ();
		// Each GetSon/Read/ToParent group goes down into a child node and back, so the cursor sits
		// on the block node before the next field.
		be.GetSon("posX");
		be.Read<byte>(out posX);
		be.ToParent();
		be.GetSon("posY");
		be.Read<byte>(out posY);
		be.ToParent();
		be.GetSon("posZ");
		be.Read<byte>(out posZ);
		be.ToParent();

		int rot;
		if (be.GetSon("rot")!=null){
			be.Read<int>(out rot);
			be.ToParent();
		}
		else rot = 0;
		this.rotation = rot;


		LoadOther(be);
		// Marks this object as the pending building before plane.Plant, the same state that click
		// placement uses.
		plane.creatingBuilding = gameObject;

		plane.Plant(posX,posY,posZ);

	}
	public virtual void LoadOther(BECode be){

	}

	public virtual void NotifyFloorBreak(){

	}
}
