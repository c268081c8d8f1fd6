/*
 * Sets up the robot editing scene around the weapon rack: Start creates the robot body, points the
 * camera and selection at its shoulder, and loads the default mesh suit. ChangeMesh puts a suit's
 * meshes and textures onto the rack's Weapons and SubMesh children and, when the suit changes,
 * onto the body's parts. Lowering the rack ends in an event that calls WeaponRacksUp, which raises
 * it and shows the item group for MainUI's state.
 */
using UnityEngine;

public class WeaponRack : MonoBehaviour
{
	public MainUI mainUI;
	MeshSuit meshSuit;
	public GameObject bodyObj;
	
	void Start ()
	{
		mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
		AnimationEvent evt = new AnimationEvent();
    	// Fires WeaponRacksUp at the end of the WeaponDown clip, so each lowering is followed by a
    	// raise.
    	evt.time = gameObject.animation.GetClip("WeaponDown").length;
   		evt.functionName = "WeaponRacksUp";
    	gameObject.animation.GetClip("WeaponDown").AddEvent(evt);
		
		GameObject body = (GameObject)Instantiate(bodyObj,new Vector3(-10.92577f,-15.83789f,62.34995f),Quaternion.identity);
		body.tag = "Body";
		// ChangeMesh later finds the body by the path /Body, so this name is needed.
		body.name = "Body";
		BodyState bodyState = body.GetComponent<BodyState>();
		Transform shoulder = body.transform.Find("Shoulder");
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = shoulder;
		AttachObj attachObj = shoulder.GetComponent<AttachObj>();
		BasicObj.mousepickObj = attachObj;
		bodyState.focusObj = attachObj;
		bodyState.OnStructState();
		ChangeItem();
		LoadMeshSuit("defaultsuit.besharp");
	}
	
	public void LoadMeshSuit(string filename)
	{
		meshSuit = MeshSuitLoader.Instance().Load(filename);	
		ChangeMesh();
	}
	
	void ChangeMesh()
	{
		for(int i = 0;i < meshSuit.meshes.Count;i ++)
		{
			string meshName = meshSuit.meshes[i].name;
			// Weapon meshes are matched to rack children by name, and meshes without a matching
			// child are skipped; weapons get meshIndex i + 1, while submeshes get i.
			Transform t = transform.Find("Weapons/"+meshName);
			if(!t)
			{
				continue;
			}

			t.GetComponent<MeshFilter>().mesh = meshSuit.meshes[i];
			if(!t.GetComponent<MeshCollider>())
				t.gameObject.AddComponent<MeshCollider>();
			t.GetComponent<MeshCollider>().sharedMesh = meshSuit.meshes[i];
			t.GetComponent<SelectItem>().meshIndex = i + 1;
			
			foreach(Texture2D tex in meshSuit.textures)
			{
				// Each texture is bound to the material property of the same name.
				t.renderer.material.SetTexture(tex.name,tex);
			}
			
		}
		
		for(int i = 0;i < meshSuit.subMeshes.Count;i ++)
		{
			string meshName = meshSuit.subMeshes[i].name;
			// Submeshes are matched by child position, not by name.
			Transform t = transform.Find("SubMesh").GetChild(i);
			if(!t)
			{
				Debug.LogError("can't find SubMesh:"+meshName);
			}
			
			t.GetComponent<MeshFilter>().mesh = meshSuit.subMeshes[i];
			if(!t.GetComponent<MeshCollider>())
				t.gameObject.AddComponent<MeshCollider>();
			t.GetComponent<MeshCollider>().sharedMesh = meshSuit.subMeshes[i];
			t.GetComponent<SelectSubMesh>().meshIndex = i;
			
			foreach(Texture2D tex in meshSuit.textures)
			{
				t.renderer.material.SetTexture(tex.name,tex);
			}
		}
		
		// Body parts are updated only when the suit name differs, and only the body's direct
		// children that carry a BasicObj.
		if(GameObject.Find("/Body").GetComponent<BodyState>().meshSuitName != meshSuit.name)
		{
			GameObject.Find("/Body").GetComponent<BodyState>().meshSuitName = meshSuit.name;
			Transform body = GameObject.Find("/Body").transform;
			for(int i = 0;i < body.childCount;i ++)
			{
				Transform t = body.GetChild(i);
				BasicObj basic = t.GetComponent<BasicObj>();
				if(basic != null)
				{
					basic.ChangeMeshSuits(meshSuit);	
				}
			}
		}
	}
	
	public void WeaponRacksDown()
	{
		// Ignored while any clip is playing, so a lowering cannot restart mid-animation.
		if(animation.isPlaying)
			return;
		
		gameObject.animation.Stop();
		gameObject.animation.Play("WeaponDown");
		
		mainUI.boolWeapnRackEnable = false;
	}
	
	public void WeaponRacksUp()
	{
		// In the Test and Anim states the rack stays down.
		if(mainUI.state == MainUI.State.Test || mainUI.state == MainUI.State.Anim)
			return;
		
		gameObject.animation.Play("WeaponUp");
		mainUI.boolWeapnRackEnable = true;
		ChangeItem();
	}
	
	void ChangeItem()
	{
		if(mainUI.state == MainUI.State.Structure)
		{
			GameObject weapons = GameObject.Find("/Building/Weapon Racks/Weapons");
			GameObject submeshes = GameObject.Find("/Building/Weapon Racks/SubMesh");
			weapons.transform.localPosition = new Vector3(0,0,0);
			// The unused group is hidden by moving it 10000 units up; states other than Structure
			// and Mesh leave both groups where they are.
			submeshes.transform.localPosition = new Vector3(0,10000,0);
		}
		else if(mainUI.state == MainUI.State.Mesh)
		{
			GameObject weapons = GameObject.Find("/Building/Weapon Racks/Weapons");
			GameObject submeshes = GameObject.Find("/Building/Weapon Racks/SubMesh");
			weapons.transform.localPosition = new Vector3(0,10000,0);
			submeshes.transform.localPosition = new Vector3(0,0,0);
		}
	}
	
	void Update()
	{
		if (Input.GetButtonDown("Menu"))
		{
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu),Lang.S(Lang.V.Back_to_Main_Menu));
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
		}
	}
	
	void OnMainMenu()
	{
		Application.LoadLevel("mainmenu");
	}
}
