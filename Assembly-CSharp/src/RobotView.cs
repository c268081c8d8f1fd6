/*
 * Shows one robot on a display stand: Load reads the robot file, builds the body from the type's
 * parts and fixes it to this object's rigidbody, and FixedUpdate keeps the stand's joint turning.
 * Clear destroys the shown body; Disable drops its control flag.
 */
using UnityEngine;
using BECodeLib;

public class RobotView : MonoBehaviour
{
	ConfigurableJoint joint;
	
	GameObject body;
	
	void Start ()
	{
		joint=GetComponent<ConfigurableJoint>();
	}
	
	public void Load(string filename){
		
		CrossScene.Instance().selectRobot=filename;
		
		filename="robots/"+filename;
		
		Clear();
		
		Vector3 pos=transform.position;
		pos.y+=2.0f;
		
		BECode bec=new BECode();
		bec.Load(filename,false);
		bec.GetSon("type");
		string typename;
		bec.Read(out typename);
		bec.ToParent("root");

		RobotParts robotParts=GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(typename);

		
		
		// Spawned 2 units above the stand; other scripts look it up by the name Body.
		body=(GameObject)Instantiate(robotParts.bodyPrefab,
				pos,Quaternion.identity);
				
		body.tag="Body";
		body.name="Body";

		body.GetComponent<BodyState>().Initial(bec,Team.Blue,robotParts);

		Transform shoulder=body.transform.FindChild("Shoulder");
		Transform foot=body.transform.Find("Foot");
		// A foot with a CharacterController has the shoulder joint tied to the stand and loses its
		// own physics components; otherwise the foot becomes dynamic and is held by a FixedJoint.
		if (foot.GetComponent<CharacterController>()){
			ConfigurableJoint jointShoulder=shoulder.GetComponent<ConfigurableJoint>();
			jointShoulder.connectedBody=rigidbody;
			
			Destroy(foot.GetComponent<Rigidbody>());
			Destroy(foot.GetComponent<CharacterController>());
			Destroy(foot.GetComponent<BoxCollider>());
		}else{
			foot.rigidbody.isKinematic=false;
			
			FixedJoint fixedJoint=foot.gameObject.AddComponent<FixedJoint>();
			fixedJoint.connectedBody=rigidbody;
		}
		
		body.transform.Find("Foot").GetComponent<BodyMove>().enabled=false;
		body.transform.Find("Foot").GetComponent<BodyMove>().boolControl=true;
		
		AttachObj.DisableAll(body.transform);
		GameObject.Find("/Main Camera").GetComponent<RobotAnimsUI>().SetRobot(body,filename);
	}
	
	public void Disable(){
		if (body){
			body.transform.Find("Foot").GetComponent<BodyMove>().boolControl=false;
		}
	}
	
	public void Clear(){
		if (body){
			Destroy(body);
		}
	}

	void FixedUpdate ()
	{
		// Turns 30 degrees per second about z, a full turn every 12 seconds.
		joint.targetRotation=Quaternion.AngleAxis(Time.time*30,Vector3.forward);
	}
}
