/*
 * Holds the body's edit-time state and switches between build, animation and test modes. Each mode
 * first calls DisableAll and then enables its own components. AttachObj.ChangeColliders runs only
 * when boolAllMeshCollider must flip. Save and Load handle the part tree rooted at the Shoulder
 * child plus the AnimSet data. Over the network, an RPC finds the birth point, has a client fetch
 * a missing robot file from the host, and then builds the robot with its team colour, halo and
 * ownership.
 */
using UnityEngine;
using BECodeLib;
using System.Collections.Generic;
using System.IO;

public class BodyState : MonoBehaviour {
	
	public BasicObj focusObj;
	public string meshSuitName;
	public string robotType;
	
	/// <summary>
	/// Created in Start and emptied at the start of Save. AddJointToList gives each joint its
	/// position in the list as index, counting from 0.
	/// </summary>
	private List<SphereJoint> joints;
	/// <summary>
	/// Records the last ChangeColliders argument, starting true, so repeated mode switches skip the
	/// call.
	/// </summary>
	bool boolAllMeshCollider = true;
	private RobotParts parts;
	NetBirthPoint birthPoint;
	
void Start () {
		if (CrossScene.Instance().state == CrossScene.State.ManEditor){
			AttachObj attachObj = GameObject.Find("/Body/Shoulder").GetComponent<AttachObj>();
			focusObj = BasicObj.mousepickObj = attachObj;
			
			
			attachObj = transform.Find("Shoulder").GetComponent<AttachObj>();
			focusObj = BasicObj.mousepickObj = attachObj;
		}
		joints = new List<SphereJoint>();
	}
	
	public void OnStructState(){
		if (focusObj)
			focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform, false);
		
		DisableAll();
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = true;
		
		if (!boolAllMeshCollider){
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform, true);
			boolAllMeshCollider = true;
		}
 	}
	
	public void OnAnimState(){
		if (focusObj)
			focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform, false);
		DisableAll();
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = true;
		
		GetComponent<TimeAnimUI>().enabled = true;
		GetComponent<AnimSetUI>().enabled = true;
		if (boolAllMeshCollider){
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform, false);
			boolAllMeshCollider = false;
		}
	}
	
	public void OnTestState(){
		if (focusObj)
			focusObj.ShowMesh(GameObject.Find("/Body/Shoulder").transform, true);
		DisableAll();
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().enabled = true;
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().SetControl(true);
		
		GameObject.Find("/Body/Shoulder").GetComponent<BasicObj>().ChangeShaders(true);
		
		if (boolAllMeshCollider){
			AttachObj.ChangeColliders(GameObject.Find("/Body").transform, false);
			boolAllMeshCollider = false;
		}
	}
	
	private void DisableAll(){
		GetComponent<TimeAnimUI>().enabled = false;
		GetComponent<AnimSetUI>().enabled = false;
		if (focusObj)
			focusObj.ShowUI(false);
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().enabled = false;
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = false;
		GameObject.Find("/Body/Shoulder").GetComponent<BasicObj>().ChangeShaders(true);
		GameObject.Find("/Body/Foot").GetComponent<BodyMove>().SetControl(false);
	}
	
	
	// =========== Save/Load=======================
	public void Save(BECode be){
		ClearJointList();
		
		be.AddNode<string>("type",CrossScene.Instance().robotType);
		transform.FindChild("Shoulder").GetComponent<AttachObj>().Save(be);
		
		GetComponent<AnimSet>().Save(be);		
	}
	
	public void Load(BECode be){
		Transform shoulder = transform.Find("Shoulder");
		be.GetSon("obj");
		shoulder.GetComponent<BasicObj>().Load(be, null, parts);
		GetComponent<AnimSet>().Load(be);
	}

	private void ClearJointList(){
		joints.Clear();
	}
	
	public void AddJointToList(SphereJoint joint){
		joint.index = joints.Count;
		joints.Add(joint);
	}
	
	/// <summary>
	/// Keeps parts for Load, tags this object Body, loads the tree, and outside the editor runs
	/// AttachObj.DisableAll on it. It then broadcasts OnFindJointAffactMelees to the hierarchy and
	/// enables the Foot's BodyMove.
	/// </summary>
	public void Initial(BECode be, Team team, RobotParts parts){
		this.parts = parts;
		tag = "Body";
		RobotMember member = GetComponent<RobotMember>();
		Load(be);	
		
		if (CrossScene.Instance().state != CrossScene.State.ManEditor)
			AttachObj.DisableAll(transform);
		BroadcastMessage("OnFindJointAffactMelees");
		Transform foot = transform.Find("Foot");
		
		foot.GetComponent<BodyMove>().enabled = true;
		
		member.team = team;
		GameObject haloPrefab;
		// Blue gets a blue Foot tint and the blue halo, and any other team gets red.
		if (team == Team.Blue)
		{
			foot.renderer.material.color = new Color(0.3f,0.3f,1);
			haloPrefab = CommonPrefabs.Instance().blueHalo;
		}
		else{
			foot.renderer.material.color = new Color(1, 0.3f, 0.3f);
			haloPrefab = CommonPrefabs.Instance().redHalo;
		}
		
		GameObject halo = (GameObject)Instantiate(haloPrefab, Vector3.zero, Quaternion.identity);
		
		halo.transform.parent = foot;
		halo.transform.localPosition = new Vector3(0, -27, 0);
	}
	
	[RPC]
	private void RPCInitial(NetworkViewID viewID, NetworkMessageInfo msg){
		
		NetworkView view = NetworkView.Find(viewID);
		
		birthPoint = view.observed as NetBirthPoint;
		if (!File.Exists(birthPoint.file)){
			if (Network.isClient){
				GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(Lang.S(Lang.V.Downloadrobot) + ":" + MD5Helper.Instance().GetShortName(birthPoint.file), Color.white);
				GameObject.Find("Main Camera").GetComponent<TransferManager>().WantFileFromHost(
					birthPoint.file, OnGetFile);
			}
			else 
				Debug.LogError("Host cant find file:" + birthPoint.file);
			
		}
		else
			Initial();
	}
	
	/// <summary>
	/// Builds from the birth point's file and copies its player index, creator and level. It then
	/// enables every NetworkView in the hierarchy, inactive ones included. Only the owning peer
	/// gets BodyMove control, and other peers interpolate the Foot instead.
	/// </summary>
	private void Initial(){
		
		BECode be = new BECode();
			be.Load(birthPoint.file, false);
		
		Initial(be, birthPoint.team, birthPoint.parts);
		Transform foot = transform.Find("Foot");
		RobotMember member = GetComponent<RobotMember>();
		member.playerIndex = birthPoint.playerIndex;
		member.creator = birthPoint.gameObject;
		member.level = birthPoint.level;
		
		NetworkView[] views = GetComponentsInChildren<NetworkView>(true);
		foreach (NetworkView view in views)
			view.enabled = true;
		
		foot.GetComponent<BodyMove>().SetControl(networkView.isMine);
		
		if (!networkView.isMine){
			foot.GetComponent<NetworkInterpolatedTransform>().enabled = true;
		}
	}
	
	void OnGetFile(NetworkPlayer player){
		print("OnGetFile");
		GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(Lang.S(Lang.V.DownloadRobotOK), Color.white);
		Initial();
	}
}
