/*
 * Shows one robot on a birth point. Load reads a saved robot file, builds a body from bodyObj and
 * joins it to this object's rigidbody. The joint then spins this object, so the robot turns on
 * display. Disable stops the body taking control input, and Clear destroys it.
 */
using UnityEngine;

public class RobotView : MonoBehaviour {
    public GameObject bodyObj;
    ConfigurableJoint joint;
    GameObject body;
	// Use this for initialization
	void Start () {
        joint = GetComponent<ConfigurableJoint>();
	}


	public void Load(string filename)
	{
		// The plain name is stored as the selected robot before the robots folder prefix is added.
		CrossScene.Instance().selectRobot = filename;
		filename ="robots/"+ filename;
        Clear();
		BECodeLib.BECode be = new BECodeLib.BECode();
		be.Load(filename,false);

        
		body = (GameObject)Object.Instantiate(bodyObj,transform.position + new Vector3(0,2,0),Quaternion.identity);
        body.tag = "Body";
        body.name = "Body";
		body.GetComponent<BodyState>().Load(be);
		Transform shoulder = body.transform.FindChild("Shoulder");



        Transform foot = body.transform.Find("Foot");
        // A foot with a CharacterController is hung from the shoulder joint and loses its
        // rigidbody and controller. Any other foot has its rigidbody made non-kinematic and is
        // fixed to this object.
        if (foot.GetComponent<CharacterController>())
        {

            ConfigurableJoint shoulderJoint = shoulder.GetComponent<ConfigurableJoint>();
            shoulderJoint.connectedBody = this.rigidbody;

            Destroy(body.transform.Find("Foot").GetComponent<Rigidbody>());
            Destroy(body.transform.Find("Foot").GetComponent<CharacterController>());
        }
        else
        {
            foot.rigidbody.isKinematic = false;

            FixedJoint fixedJoint = foot.gameObject.AddComponent<FixedJoint>();
            fixedJoint.connectedBody = this.rigidbody;

        }

        body.transform.Find("Foot").GetComponent<BodyMove>().boolControl =true;

        AttachObj.DisableAll(body.transform);



        GameObject.Find("/Main Camera").GetComponent<RobotAnimsUI>().SetRobot(body, filename);
    }

    public void Disable()
    {
        if (body)
        { 
            body.transform.Find("Foot").GetComponent<BodyMove>().boolControl = false;
        }
    }

    public void Clear() { 
       
        if (body)
        {
            Object.Destroy(body);
        }
    
    }
	void FixedUpdate () {
        // Target rotation grows by 30 degrees per second of game time about the forward axis.
        joint.targetRotation  = Quaternion.AngleAxis(Time.time * 30, Vector3.forward);
	}
}
