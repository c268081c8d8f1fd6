/*
 * A grid-placed block for the level editor and the game. It keeps its byte cell coordinates and a
 * quarter-turn rotation, and handles mouse hover and click to preview the plane's pending building
 * in the cell above and plant it there. Save and Load write and read the cell and rotation in a
 * node named after the object, with SaveOther and LoadOther as hooks for subclasses. Load also
 * re-plants the block on the plane.
 */
using UnityEngine;

public class Block : GameObj {
	public byte posX, posY, posZ;
	protected GroundPlane plane;
	protected float blockSizeX;
	public bool boolGround=true;
	public Lang.V descEnum;
	public Texture2D logo;
	private int m_rotation;
	public int rotation{
		get{return m_rotation;}
		set{
			// Rotation is kept as quarter turns about Y, so 5 becomes 1 (90°). The value is also
			// stored in lastRotation, so the next block starts facing the same way.
			m_rotation=value%4;
			Vector3 eular=transform.rotation.eulerAngles;
			transform.rotation=Quaternion.Euler(new Vector3(eular.x, m_rotation*90, eular.z));
			lastRotation=m_rotation;
		}
	}
	public static Block mouseInBlock;
	//==============================================
	// Utility Function
	//==============================================
	protected override void Start(){
		if(boolStart)
			return;
		boolStart=true;
		plane=GameObject.Find("/Plane").GetComponent<GroundPlane>();
		blockSizeX=plane.length.x/plane.blockNumX;
		rotation=lastRotation;
	}

	public override Transform FindBody(){
		return null;
	}

	public virtual void OnDamage(float d){
	}

	//==================================
	//For Euditor Selection
	//==================================
	public void OnMouseEnter(){
		mouseInBlock=this;
	}
	public void OnMouseExit(){
		mouseInBlock=null;
	}
	public void OnMouseOver(){
		if(CrossScene.Instance().state==CrossScene.State.Game)
			return;
		if(!plane.creatingBuilding)
			return;
		// When the cell above lies past the top layer or is occupied, the preview is moved far out
		// of view instead.
		if(plane.blockNumY<=posY+1 || plane.buildings[posX, posY+1, posZ]){
			plane.creatingBuilding.transform.localPosition=new Vector3(0,100000,0);
		}else{
			plane.creatingBuilding.transform.localPosition=plane.GetWorldPos(posX, posY+1, posZ);
		}
	}
	public void OnMouseDown(){
		if(CrossScene.Instance().state==CrossScene.State.Game)
			return;
		Focus();
		if(!plane.creatingBuilding || plane.blockNumY<=posY+1 || plane.buildings[posX, posY+1, posZ] || posY>=99)
			return;
		plane.Plant(posX, (byte)(posY+1), posZ);
	}
	static Block focusBlock;
	void Focus(){
		// Only one block has focus at a time; the previous one disables its BlockUI.
		if(focusBlock)
			focusBlock.LoseFocus();
		focusBlock=this;
		
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus=transform;
		if(GetComponent<BlockUI>())
			GetComponent<BlockUI>().enabled=true;
	}
	
	public void LoseFocus(){
		if(GetComponent<BlockUI>())
			GetComponent<BlockUI>().enabled=false;
	}

	public virtual void Plant(){
		if(CrossScene.Instance().state==CrossScene.State.LevelEditor){
			Focus();
		}
	}
	
	public virtual void Reset(){
	}
	
	static int lastRotation=0;
	
	public override void Save (BECodeLib.BECode be)
	{
		be.AddNode<string>(name,"");
		be.GetLastSon();
		be.AddNode<byte>("posX", posX);
		be.AddNode<byte>("posY", posY);
		be.AddNode<byte>("posZ", posZ);
		if(m_rotation!=0)
			be.AddNode<int>("rot", m_rotation);
		SaveOther(be);
		be.ToParent(name);
	}
	public override void Load (BECodeLib.BECode be)
	{
		// Start is run here because Load can happen before Unity calls it, and plane must be set
		// for the planting below.
		Start();
		be.GetSon("posX");
		be.Read<byte>(ref posX);
		be.ToParent();
		be.GetSon("posY");
		be.Read<byte>(ref posY);
		be.ToParent();
		be.GetSon("posZ");
		be.Read<byte>(ref posZ);
		be.ToParent();
		int r=0;
		if(be.GetSon("rot")!=null){
			be.Read(ref r);
			be.ToParent();
		}
		rotation=r;
		LoadOther(be);
		plane.creatingBuilding=gameObject;
		plane.Plant(posX, posY, posZ);
	}

	public virtual void NotifyFloorBreak(){
	}

	public virtual void SaveOther(BECodeLib.BECode be){
	}
	public virtual void LoadOther(BECodeLib.BECode be){
	}
}
