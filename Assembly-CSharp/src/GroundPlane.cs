/*
 * Runs the level editor's ground plane, which is a grid of cells whose size comes from the plane
 * mesh's world size. OnMouseOver keeps a held preview building snapped to the hovered free cell
 * and records that cell in blockX/blockZ. OnMouseDown then plants it through Plant, which stores
 * the Block in the buildings grid and makes the plane its parent. Save, Reset and Clear all work
 * on the plane's child Blocks. Keys, the middle mouse button and the on-screen button turn the
 * EditorCamera. The RPC handlers rebuild a level from a file on each peer and forward block events
 * by grid position, but only after a load has begun.
 */
using UnityEngine;
using System;
using System.IO;
using BECodeLib;

public class GroundPlane : MonoBehaviour {

    public int blockNumX;
	/// <summary>
	/// Number of vertical layers in the grid; GetWorldPos stacks layers one X-cell length apart.
	/// </summary>
	public int blockNumY=30;
	public int blockNumZ;
	protected LevelMainUI levelMainUI;
	public GameObject focusObj;
    public GameObject creatingBuilding;
	/// <summary>
	/// Plane size in world units: x is the mesh width along world X and y is its depth along world
	/// Z, both scaled.
	/// </summary>
	public Vector2 length;
	/// <summary>
	/// Grid of planted blocks indexed [x, layer, z], sized from blockNum* in Awake; a non-null cell
	/// is occupied.
	/// </summary>
	public Block[,,] buildings;
	public BuildingBase focusBuilding;
    public bool boolLoadEditLevel = false;
    private EditorCamera editorCamera;
    /// <summary>
    /// Set by Load; until then every RPC handler except RPCLoad returns without acting.
    /// </summary>
    bool boolLoad = false;
    public int speed;
    public float minRot;
    public float maxRot;
    /// <summary>
    /// True from a mouse-down inside rect until the next mouse-up, so Update keeps applying mouse
    /// rotation while the on-screen button is held.
    /// </summary>
    bool boolPress = false;
    public Rect rect;
    public uint redTeamBuildingNum = 0;
    public uint blueTeamBuildingNum = 0;
    /// <summary>
    /// Cell under the mouse at the last hover pick, written by GetMousePickPlanePos and read by
    /// OnMouseDown.
    /// </summary>
    int blockX;
    int blockZ;
    /// <summary>
    /// Remembers the requested level path so OnGetFile can load it once the download finishes.
    /// </summary>
    string file;
	// Use this for initialization
	public void Awake () {
        name = "Plane";
		// blockNum* must be set before Awake because the grid is allocated here and never resized.
		buildings = new Block[blockNumX,blockNumY,blockNumZ];
		levelMainUI = GetComponent<LevelMainUI>();
		this.length.x = GetComponent<MeshFilter>().mesh.bounds.size.x*transform.lossyScale.x;
		this.length.y = GetComponent<MeshFilter>().mesh.bounds.size.z*transform.lossyScale.z;
        editorCamera = GameObject.Find("/Main Camera").GetComponent<EditorCamera>();
        // Puts this object's first NetworkView in group 2.
        GetComponents<NetworkView>()[0].group = 2;
	}
	
	// Update is called once per frame

    void Update()
    {
        if (!editorCamera)
        {
            return;
        }
        // Keyboard axes are negated and mouse axes are not, so the two inputs turn the camera in
        // opposite senses.
        Rotate(-Input.GetAxis("Horizontal"), -Input.GetAxis("Vertical"));
        if (Input.GetMouseButton(2) || boolPress)
        {
            Rotate(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }
    }
    /// <summary>
    /// Adds frame-scaled input to the camera's yaw and pitch. Yaw wraps back into 0..360, so 359
    /// plus 3 becomes 2. Pitch is clamped to minRot..maxRot.
    /// </summary>
    void Rotate(float x, float y)
    {
        editorCamera.rotation.x += Time.deltaTime * x*speed;
        if (editorCamera.rotation.x < 0)
        {
            editorCamera.rotation.x += 360;
        }
        else if (editorCamera.rotation.x > 360)
        {
            editorCamera.rotation.x -= 360;
        }
        editorCamera.rotation.y += Time.deltaTime * y*speed;
        editorCamera.rotation.y = Mathf.Min(maxRot, editorCamera.rotation.y);
        editorCamera.rotation.y = Mathf.Max(minRot, editorCamera.rotation.y);
       
    }
    /// <summary>
    /// In editor states only, draws the rotate button and tracks press state for Update. Clicking
    /// the button snaps the view to yaw 45 and pitch -45.
    /// </summary>
    void OnGUI()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
        {
            return;
        }
        GUIHelper.SetMatrix();
        if (Event.current.type == EventType.MouseUp)
        {
            boolPress = false;
        }
        // The press only counts when it starts inside the button; the release counts anywhere, so
        // a drag that leaves the button still ends it.
        if (Event.current.type == EventType.MouseDown && rect.Contains(Event.current.mousePosition))
        {
            boolPress = true;
        }
        if (GUI.Button(rect, new GUIContent(Lang.S(Lang.V.Rotate), Lang.S(Lang.V.RotateDesc))))
        {
            editorCamera.rotation.x = 45;
            editorCamera.rotation.y = -45;
        }
        GUIHelper.ShowToolTip();
    }

	void OnMouseDown(){

        if (CrossScene.Instance().state == CrossScene.State.Game)
        {
            return;
        }
		// With nothing held, or when the hovered cell is occupied, a click focuses the camera on
		// the plane instead of planting.
		if(!creatingBuilding || buildings[blockX,0,blockZ])
        {
			GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = transform;
			return;
		}
        // Planting always goes into layer 0 at the cell found by the last hover pick.
        Plant((byte)blockX,(byte)0,(byte)blockZ);
	}
    public void OnChangeBuilding()
    {
    }

    public void DelBuilding(BuildingBase building)
    {
    }

	/// <summary>
	/// Casts from the mouse onto the plane and converts the hit to a cell. The preview sits on the
	/// Ignore Raycast layer, so the ray passes through it. Example: with length.x 30 and 10 cells,
	/// each cell is 3 wide, and a hit at local x -14 gives (-14+15)/3 = 0.33, which is cell 0.
	/// </summary>
	Vector3 GetMousePickPlanePos(){

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        Physics.Raycast(ray, out hitInfo);
        Vector3 pos = hitInfo.point-this.transform.position;
		
        float blockLengthX = length.x / blockNumX;
        float blockLengthZ = length.y / blockNumZ;
		blockX = (int)((pos.x+length.x/2)/blockLengthX);
		blockZ = (int)((pos.z+length.y/2)/blockLengthZ);

        // A far-away point is returned for cells past the grid or already occupied, which moves
        // the preview out of sight.
        if(blockX >= blockNumX || blockZ >= blockNumZ)
        {
            return new Vector3(10000,10000,10000);
        }
		if(buildings[blockX,0,blockZ])
        {
			return new Vector3(10000,10000,10000);
		}

		return GetWorldPos(blockX,0,blockZ);
	}

	void OnMouseOver(){

        if (CrossScene.Instance().state == CrossScene.State.Game)
        {
            return;
        }
		if(!creatingBuilding)
			return;
        creatingBuilding.transform.localPosition = GetMousePickPlanePos();
	}

	/// <summary>
	/// Replaces any current preview with a new copy of the palette's selected prefab. The copy is
	/// spawned high above the scene until OnMouseOver places it, and it is marked ignore-raycast so
	/// picking sees through it.
	/// </summary>
	public void CreateBuilding(){

		focusObj = this.levelMainUI.GetSelectedBuilding();
		if(!focusObj)
			return;
		if(creatingBuilding)
			Destroy(creatingBuilding);
        creatingBuilding = (GameObject)Instantiate(focusObj, new Vector3(0, 100000, 0), focusObj.transform.rotation);
		creatingBuilding.name = focusObj.name;
		levelMainUI.focusBuilding = creatingBuilding;

        ChangeLayerState(creatingBuilding.transform,true);
	}
    /// <summary>
    /// Sets the layer on the whole hierarchy recursively, because a parent's layer does not carry
    /// over to its children.
    /// </summary>
    public  void ChangeLayerState( Transform ts, bool ignore)
    {
        if(ignore)
        {
            ts.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        }
        else
        {
            ts.gameObject.layer =LayerMask.NameToLayer("Default");
        }

        for (int i = 0; i < ts.transform.childCount; i++)
        {
            ChangeLayerState(ts.transform.GetChild(i), ignore);
        }
    }
    /// <summary>
    /// Returns the world centre of a cell, resting on the plane's top surface, with each layer
    /// raised one X-cell length. Example: with 10 cells of length 3 on X, blockX 0 gives
    /// (0+0.5-5)*3 = -13.5 from the plane centre.
    /// </summary>
    public Vector3 GetWorldPos(int blockX, int blockY, int blockZ)
    {
        float blockLengthX = length.x / blockNumX;
        float blockLengthZ = length.y / blockNumZ;

        Vector3 relativePos = new Vector3((blockX + 0.5f - blockNumX / 2) * blockLengthX, GetComponent<MeshFilter>().mesh.bounds.size.y*transform.lossyScale.y / 2 + blockLengthX * blockY, (blockZ + 0.5f - blockNumZ / 2) * blockLengthZ);
        return relativePos + transform.position;
    }
    /// <summary>
    /// Destroys every child that carries a Block. Unity's Destroy takes effect at the end of the
    /// frame, so the children are still counted during this loop.
    /// </summary>
    void Clear()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Block>())
            {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
    public void Reset()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Block block = transform.GetChild(i).GetComponent<Block>();
            if (block)
            {
                block.Reset();
            }
        }
    }
    /// <summary>
    /// Writes each Block child into be in child order; the other children are skipped.
    /// </summary>
    public void Save(BECode be)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform ts = transform.GetChild(i);
            if (ts)
            {
                Block block = ts.GetComponent<Block>();
                if (block)
                {
                    block.Save(be);
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds the level from a file. For each top-level node, GetSon moves the cursor into that
    /// node, its name picks the prefab, and the new Block reads its own data. ToParent("root") then
    /// returns the cursor before the next index is read.
    /// </summary>
    public void Load(string filename)
    {
        boolLoad = true;
        Clear();
        BECode becode = new BECode();
        becode.Load(filename, false);
        for (int i = 0; i < becode.GetSonNum(); i++)
        {
             becode.GetSon(i);

                string name = becode.GetName();
                GameObject go = levelMainUI.CreatePrefab(name);
                go.name = name;
                go.GetComponent<Block>().Load(becode);

                becode.ToParent("root");
        }
    }
    /// <summary>
    /// Commits the preview to a cell. It becomes the plane's child so Save, Reset and Clear find
    /// it, it becomes raycastable again, and it is recorded in the grid and on the block itself.
    /// The last step makes a fresh copy of the still-selected prefab, so the user can keep placing
    /// more of the same kind.
    /// </summary>
    public void Plant(byte blockX,byte blockY,byte blockZ)
    {
        creatingBuilding.transform.position = GetWorldPos(blockX,blockY,blockZ);
        creatingBuilding.transform.parent = transform;
        Block b = creatingBuilding.transform.GetComponent<Block>();
        ChangeLayerState(creatingBuilding.transform,false);
        b.Plant();
        buildings[blockX,blockY,blockZ] = b;
        b.posX = blockX;
        b.posZ = blockZ;
        b.posY = blockY;
        creatingBuilding = null;
        focusObj = null;
        OnChangeBuilding();
        CreateBuilding();
    }
    [RPC]
    void RPCStoneBlockBreak(int posX, int posY, int posZ)
    {
        if (!boolLoad)
            return;
        // The cell is cast to StoneBlock with `as`, so a cell holding another kind of block yields
        // null.
        StoneBlock sb = buildings[posX, posY, posZ] as StoneBlock;
        sb.Break();
    }
    [RPC]
    void RPCDeadBlock(int posX, int posY, int posZ)
    {
        if (!boolLoad)
            return;
        DeadBlock deadBlock = buildings[posX, posY, posZ] as DeadBlock;
        deadBlock.Damage();
    }
    [RPC]
    void RPCHealthPickup(int posX, int posY, int posZ)
    {
        if (!boolLoad)
            return;
        GeneratorBlock generatorBlock = buildings[posX, posY, posZ] as GeneratorBlock;
        if (!generatorBlock)
            return;
        // The pickup is found as a child named "pickup" under the generator's obj, and nothing
        // happens if it lacks the matching component.
        HealthPickup hp = generatorBlock.obj.transform.Find("pickup").GetComponent<HealthPickup>();
        if (!hp)
            return;
        hp.Pick();
    }
    [RPC]
    void RPCEnergyPickup(int posX, int posY, int posZ)
    {
        if (!boolLoad)
            return;
        GeneratorBlock generatorBlock = buildings[posX, posY, posZ] as GeneratorBlock;
        if (!generatorBlock)
            return;
        EnergyPickup ep = generatorBlock.obj.transform.Find("pickup").GetComponent<EnergyPickup>();
        if (!ep)
            return;
        ep.Pick();
    }
    [RPC]
    void RPCLoad(string file)
    {
        
        print("netload:" + file);
        this.file = file;
        if (!File.Exists(file))
        {
            if (Network.isClient)
            {
                GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(Lang.S(Lang.V.DownloadMap) + ":" + MD5Helper.Instance().GetShortName(file), Color.white);
                GameObject.Find("Main Camera").GetComponent<TransferManager>().WantFileFromHost(file, OnGetFile);
            }
            else
            {
                Debug.LogError("Host cant find file:" + file);
            }
        }
        else
        {
            this.Load(file);
        }
        

    }
    [RPC]
    void RPCReset()
    {
        if (!boolLoad)
            return;
        this.Reset();
    }
    /// <summary>
    /// Callback after the map transfer completes; it loads the path that RPCLoad saved in the file
    /// field.
    /// </summary>
    void OnGetFile(NetworkPlayer p)
    {
        GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(Lang.S(Lang.V.DownloadMapOK), Color.white);
        this.Load(file); 
    }
}
