/*
 * Controller on the Body object that switches the editor between struct, anim, mesh and test
 * modes, saves and loads the robot through BECode, and builds robots in network games. Each mode
 * method first calls DisableAll, then enables what the mode needs. boolAllMeshCollider remembers
 * the last collider setting, so AttachObj.ChangeColliders runs only when it must change. In a
 * network game the NetInitial RPC finds the birth point. If the file is missing on a client, it
 * requests the file from the host and resumes in OnGetFile, which calls Initial.
 */
using UnityEngine;
using System.Collections.Generic;

public class BodyState : MonoBehaviour
{
	public BasicObj focusObj;
	public string meshSuitName;
	
	/// <summary>
	/// Created in Start; AddJointToList assigns index equal to position, and Save clears it so
	/// three joints added afterwards get 0, 1, 2.
	/// </summary>
	List<SphereJoint> joints=null;

	NetBirthPoint birthPoint;

	// Add the initialState stuff.
	void Start ()
	{
		if(CrossScene.Instance().state==CrossScene.State.ManEditor)
		{
			AttachObj shoulder=GameObject.Find("/Body/Shoulder").GetComponent<AttachObj>();
			// In ManEditor the Shoulder part starts as both the focus and the picked part.
			BasicObj.mousepickObj=focusObj=shoulder;
			shoulder=transform.Find("Shoulder").GetComponent<AttachObj>();
			BasicObj.mousepickObj=focusObj=shoulder;
		}
			joints=new List<SphereJoint>();	
	}
	
	
	public void OnStructState()
	{
		// Structure view: meshes under Shoulder are hidden.
		if(focusObj)focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform,false);
		DisableAll();

		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled=true;
		
		
		// Colliders are switched only when the remembered state differs.
		if(!boolAllMeshCollider)
		{
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform,true);
			boolAllMeshCollider=true;
		}
	}

	public void OnAnimState()
	{
		//只显示structure
		if(focusObj)focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform,false);
		
		DisableAll();

		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled=true;
		// These two UIs were just turned off by DisableAll; only anim mode turns them back on.
		GetComponent<TimeAnimUI>().enabled=true;
		GetComponent<AnimSetUI>().enabled=true;
		if(boolAllMeshCollider)
		{
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform,false);
			boolAllMeshCollider=false;
		}
	}
	
	public void OnMeshState()
	{
		if(focusObj)focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform,true);
		DisableAll();

		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled=true;
		
		
		if(!boolAllMeshCollider)
		{
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform,true);
			boolAllMeshCollider=true;
		}
	}
	public void OnTestState()
	{
		if(focusObj)focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform,true);
		DisableAll();
		// Test mode drives the robot with BodyMove instead of the orbit camera.
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().enabled=true;
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().SetControl(true);
		GameObject.Find("/Body/Shoulder").GetComponent<BasicObj>().ChangeShaders(true);
		
		if(boolAllMeshCollider)
		{
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform,false);
			boolAllMeshCollider=false;
		}
		
	}
	
	void DisableAll()
	{
		GetComponent<TimeAnimUI>().enabled=false;
		GetComponent<AnimSetUI>().enabled=false;
		if(focusObj)
		{
			focusObj.ShowUI(false);
			focusObj.renderer.material.shader=Shader.Find("Reflective/Specular");
		}
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().enabled=false;
		
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled=false;

			// Restores Diffuse across the whole Shoulder tree and takes movement control away.
			GameObject.Find("/Body/Shoulder").GetComponent<BasicObj>().ChangeShaders(true);
			GameObject.Find("/Body/Foot").GetComponent<BodyMove>().SetControl(false);
	}
	
	/// <summary>
	/// Write order is meshSuitName, the Shoulder tree, then AnimSet; Load reads in the same order.
	/// </summary>
	public void Save(BECodeLib.BECode be)
	{
		ClearJointList();
		be.AddNode<string>("meshSuitName",meshSuitName);
		transform.FindChild("Shoulder").GetComponent<AttachObj>().Save(be);
		GetComponent<AnimSet>().Save(be);
	}
	
	public void Load(BECodeLib.BECode be)
	{			
		AttachObj root=transform.Find("Shoulder").GetComponent<AttachObj>();
		// GetSon enters the named node, Read takes its value, and ToParent returns before the next
		// node.
		be.GetSon("meshSuitName");
		be.Read<string>(ref meshSuitName);

		//取得meshSuit
		be.ToParent("root");
	
		// The suit is loaded by name before the parts so Load can apply meshes; Foot is outside
		// the saved tree and only receives the suit.
		MeshSuit suit=MeshSuitLoader.Instance().Load(meshSuitName);
	
			be.GetSon("obj");

			root.Load(be,null,suit);

			BasicObj foot=transform.Find("Foot").GetComponent<BasicObj>();
			if(foot)
				foot.ChangeMeshSuits(suit);
			
		GetComponent<AnimSet>().Load(be);
	}
	
	void ClearJointList()
	{
		joints.Clear();
	}
	
	public void AddJointToList(SphereJoint joint)
	{
		joint.index=joints.Count;
		joints.Add(joint);		
	}
	
	/// <summary>
	/// Starts true, matching colliders being on.
	/// </summary>
	bool boolAllMeshCollider=true;
	public void Initial(string file,Team team)
	{


		// FindBody climbs to this tag.
		tag="Body";

		RobotMember member=GetComponent<RobotMember>();
		BECodeLib.BECode be=new BECodeLib.BECode();
		be.Load(file,false);
		
		
		Load(be);

		// Every direct AttachObj child is started recursively and its meshes combined before
		// sub-meshes are removed.
		for(int i=0;i<transform.childCount;i++)
		{
			AttachObj attachObj=transform.GetChild(i).GetComponent<AttachObj>();
			if(attachObj)
			{				
				attachObj.StartRecuisive();
				MeshCombiner.Combine(attachObj.gameObject);
			}
		}
		AttachObj.DisableAll(transform);

		AttachObj.DelSubMeshes(transform);

		
		BroadcastMessage("OnFindJointAffactMelees");
		
		

		Transform foot=transform.Find("Foot");
		foot.GetComponent<BodyMove>().enabled=true;
		
		member.team=team;
		// Green team gets a bluish foot (0.3,0.3,1), any other team a reddish one.
		if(team==Team.Green)
			foot.renderer.material.color=new Color(0.3f,0.3f,1f);
		else
			foot.renderer.material.color=new Color(1f,0.3f,0.3f);
	}

	[RPC]
	void NetInitial(NetworkViewID viewID,NetworkMessageInfo msg)
	{
		// The view's observed component is the birth point; it is kept for OnGetFile, which runs
		// later on clients.
		NetworkView view=NetworkView.Find(viewID);
		birthPoint=view.observed as NetBirthPoint;
		Debug.Log("load robot file="+birthPoint.file);
		if(!System.IO.File.Exists(birthPoint.file))
		{
			if(Network.isClient)
				GameObject.Find("Main Camera").GetComponent<TransferManager>().WantFileFromHost(birthPoint.file,new TransferManager.CBOnGetFile(OnGetFile));
			else
				Debug.LogError("Host cant find file:"+birthPoint.file);
		}
		else
		{
			OnGetFile(msg.sender);
		}
	}

	void OnGetFile(NetworkPlayer player)
	{
		Initial(birthPoint.file,birthPoint.team);
		Transform foot=transform.Find("Foot");
		RobotMember member=GetComponent<RobotMember>();
		member.playerIndex=birthPoint.playerIndex;
		member.creator=birthPoint.gameObject;
		member.level=birthPoint.level;
		// Passing true enables views on inactive children too; only the owner controls the foot,
		// and remote copies interpolate it.
		foreach(NetworkView nv in GetComponentsInChildren<NetworkView>(true))
		{
			nv.enabled=true;
		}
		foot.GetComponent<BodyMove>().SetControl(networkView.isMine);
		if(!networkView.isMine)
			foot.GetComponent<NetworkInterpolatedTransform>().enabled=true;
	}
}
