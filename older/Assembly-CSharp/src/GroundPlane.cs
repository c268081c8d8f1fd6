/*
 * Ground grid of the level editor. It splits its mesh into blockNumX by blockNumZ cells with
 * blockNumY layers, tracked in the buildings array. While hovering, the preview in
 * creatingBuilding follows the cell under the mouse. A click plants it there and starts a fresh
 * preview of the same selected prefab. Save and Load walk the child Blocks through BECode. The
 * RPCs let networked peers load the same level file, and a client fetches the file from the host
 * when it lacks a copy.
 */
using UnityEngine;
using BECodeLib;

public class GroundPlane : MonoBehaviour
{
    protected LevelMainUI levelMainUI;

    public GameObject focusObj;
    public GameObject creatingBuilding;
    public Vector2 length;
    /// <summary>
    /// Indexed [x, y, z] by cell; Plant fills entries and LevelMainUI clears them on deletion.
    /// </summary>
    public Block[,,] buildings;
    public BuildingBase focusBuilding;
    public bool boolLoadEditLevel;

    private EditorCamera editorCamera;
    public int blockNumX = 100;
    public int blockNumY = 30;
    public int blockNumZ = 100;
    public int speed;
    public float minRot = -89f;
    public float maxRot = 89f;
    public uint redTeamBuildingNum;
    public uint blueTeamBuildingNum;

    private int blockX, blockZ;
    /// <summary>
    /// Set by Load; until then the BreakStoneBlock and NetReset RPCs do nothing.
    /// </summary>
    private bool boolLoad;
    private string file;

    public void Awake()
    {
        // BuildingBase finds this object by the root path "/Plane".
        name = "Plane";
        // The array size is fixed here from the public counts; changing them later does not resize
        // it.
        buildings = new Block[blockNumX, blockNumY, blockNumZ];
        levelMainUI = GetComponent<LevelMainUI>();
        // World size of the plane: a mesh 10 units wide at scale 10 gives 100.
        length.x = GetComponent<MeshFilter>().mesh.bounds.size.x * transform.lossyScale.x;
        length.y = GetComponent<MeshFilter>().mesh.bounds.size.z * transform.lossyScale.z;

        editorCamera = GameObject.Find("/Main Camera").GetComponent<EditorCamera>();
    }

	// Use this for initialization
	void Start () 
	{
	}

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButton(2))
        {
            editorCamera.rotation.x += Time.deltaTime * Input.GetAxis("Mouse X") * speed;
            // Yaw is wrapped back into 0 to 360.
            if (editorCamera.rotation.x < 0)
                editorCamera.rotation.x += 360;
            else if (editorCamera.rotation.x > 360)
                editorCamera.rotation.x -= 360;

            editorCamera.rotation.y += Time.deltaTime * Input.GetAxis("Mouse Y") * speed;
            // Pitch is clamped between minRot and maxRot.
            editorCamera.rotation.y = Mathf.Min(maxRot, editorCamera.rotation.y);
            editorCamera.rotation.y = Mathf.Max(minRot, editorCamera.rotation.y);
        }      
	}

    void OnMouseDown()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            return;

        // blockX and blockZ come from the last OnMouseOver pick; planting only happens on an empty
        // ground-layer cell.
        if (creatingBuilding && !buildings[blockX, 0, blockZ])
        {
            Plant((byte)blockX, 0, (byte)blockZ);
        }
        else
        {
            GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = transform;
        }
    }

    public void OnChangeBuilding()
    {

    }

    public void DelBuilding(BuildingBase building)
    {

    }

    Vector3 GetMousePickPlanePos()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit info;
        Physics.Raycast(ray, out info);

        Vector3 localPos = info.point - transform.position;
        float delX = length.x / blockNumX;
        float delZ = length.y / blockNumZ;
        // Cell index: the local x is shifted by half the plane and divided by the cell width. With
        // length 100 and 100 cells, x -49.5 becomes (−49.5 + 50) / 1 = 0.5, so cell 0.
        blockX = (int)((localPos.x + (length.x / 2)) / delX);
        blockZ = (int)((localPos.z + (length.y / 2)) / delZ);
        if (buildings[blockX, 0, blockZ] != null)
        {
            // An occupied cell sends the preview far away, which hides it.
            return new Vector3(10000f, 10000f, 10000f);
        }

        return GetWorldPos(blockX, 0, blockZ);
    }

    void OnMouseOver()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            return;

        if (!creatingBuilding)
            return;

        creatingBuilding.transform.localPosition = GetMousePickPlanePos();

    }

    public void CreateBuilding()
    {
        focusObj = levelMainUI.GetSelectedBuilding();

        if (!focusObj)
            return;

        if (creatingBuilding)
            Destroy(creatingBuilding);

        // The preview starts far out of view until OnMouseOver moves it to a cell.
        creatingBuilding = (GameObject)Instantiate(focusObj, new Vector3(0, 100000, 0), focusObj.transform.rotation);
        creatingBuilding.name = focusObj.name;
        levelMainUI.focusBuilding = creatingBuilding;

        // The preview and all its children ignore raycasts so the mouse ray still reaches the
        // plane.
        ChangeLayerState(creatingBuilding.transform, true);
    }

    public void ChangeLayerState(Transform ts, bool ignore)
    {
        if (ignore)
            ts.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
        else
            ts.gameObject.layer = LayerMask.NameToLayer("Default");
        // Recursion sets the layer on the whole hierarchy, not only the root.
        for (int i = 0; i < ts.transform.childCount; ++i)
        {
            ChangeLayerState(ts.transform.GetChild(i), ignore);
        }
    }

    public Vector3 GetWorldPos(int blockX, int blockY, int blockZ)
    {
        float delX = length.x / blockNumX;
        float delZ = length.y / blockNumZ;
        // Cell centre: blockNumX / 2 is integer division, so with 100 cells and delX 1 cell 0
        // gives x = (0 + 0.5 − 50) * 1 = −49.5. Height is half the plane thickness plus delX per
        // layer.
        Vector3 pos = new Vector3((blockX + 0.5f - blockNumX / 2) * delX, GetComponent<MeshFilter>().mesh.bounds.size.y * transform.lossyScale.y / 2.0f + delX * blockY, (blockZ + 0.5f - blockNumZ / 2) * delZ);
        return pos + transform.position;
    }

    void Clear()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            // Destroy takes effect at the end of the frame, so the child count stays stable during
            // this loop.
            if (transform.GetChild(i).GetComponent<Block>())
                Destroy(transform.GetChild(i).gameObject);
        }
    }

    public void Reset()
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Block block = transform.GetChild(i).GetComponent<Block>();
            if (block)
                block.Reset();
        }
    }

    public void Save(BECode be)
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform ts = transform.GetChild(i);
            if (!ts)
                continue;

            Block block = ts.GetComponent<Block>();
            if (!block)
                continue;

            block.Save(be);
        }
    }

    public void Load(string filename)
    {
        // Marks a level as loaded, which enables the RPC handlers.
        boolLoad = true;
        Clear();
        BECode be = new BECode();
        be.Load(filename, false);
        // Each child of the root is one saved building; its node name selects the prefab.
        for (int i = 0; i < be.GetSonNum(); ++i)
        {
            be.GetSon(i);
            string name = be.GetName();
            GameObject prefab = levelMainUI.CreatePrefab(name);
            prefab.name = name;
            Block block = prefab.GetComponent<Block>();
            block.Load(be);
            // Returning to "root" puts the cursor back so GetSon(i) finds the next building.
            be.ToParent("root");
        }

    }

    public void Plant(byte blockX, byte blockY, byte blockZ)
    {
        // Set while the preview is still unparented, so this local position is the world position.
        creatingBuilding.transform.localPosition = GetWorldPos(blockX, blockY, blockZ);
        creatingBuilding.transform.parent = transform;
        Block block = creatingBuilding.transform.GetComponent<Block>();
        ChangeLayerState(creatingBuilding.transform, false);
        block.Plant();

        // Both the grid cell and the block's own coordinates are stored; right-click deletion uses
        // the latter to clear the cell.
        buildings[blockX, blockY, blockZ] = block;
        block.posX = blockX;
        block.posZ = blockZ;
        block.posY = blockY;

        creatingBuilding = null;
        focusObj = null;
        OnChangeBuilding();

        // A new preview of the same selection is made at once, so several of one type can be
        // placed in a row.
        CreateBuilding();
    }

    [RPC]
    void BreakStoneBlock(int posX, int posY, int posZ)
    {
        if (!boolLoad)
            return;
        StoneBlock block = buildings[posX, posY, posZ] as StoneBlock;

        block.Break();
    }


    [RPC]
    void NetLoad(string file)
    {
        print("netload:" + file);

        // Kept so OnGetFile knows which file to load once the transfer finishes.
        this.file = file;
        if (!System.IO.File.Exists(file))
        {


            if (Network.isClient)
            {
                // 請求文件丟此節點
                GameObject.Find("Main Camera").GetComponent<TransferManager>().WantFileFromHost(file, OnGetFile);
            }
            else
            {
                // Only a client can ask for the file, so a host without it just logs an error.
                Debug.LogError("Host cant find file:" + file);
            }
        }
        else
        {
            Load(file);
        }

    }


    [RPC]
    void NetReset()
    {
        if (!boolLoad)
            return;

        Reset();
    }

    void OnGetFile(NetworkPlayer p)
    {
        print("recv level file:" + file);
        Load(file);
    }


}
