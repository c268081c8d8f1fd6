/*
 * Each physics step, aims this joint horizontally along the camera-to-object line and sets a
 * second joint's target Z from that distance.
 */
using UnityEngine;

public class ControllerUp : MonoBehaviour 
{
	public Transform cameraTrans;
	
	
	ConfigurableJoint joint;
	public GameObject downJointObj;
	ConfigurableJoint downJoint;
	
	float upLimit=-0.727285f;
	float downLimit=0.727285f;	
	
	void Start()
	{
		joint=GetComponent<ConfigurableJoint>();
		downJoint=downJointObj.GetComponent<ConfigurableJoint>();
	}
	
	void FixedUpdate()
	{
		Quaternion q=Quaternion.identity;
		Vector3 line=transform.position-cameraTrans.position;
		line.y=0;
		q.SetLookRotation(line);
		q.y=-q.y;
		
		joint.targetRotation=q;
		
		float dist=Mathf.Min(line.magnitude,10);
		// Distance 1 gives 0.727, 10 gives -0.727 and 5.5 gives 0; values below 1 exceed
		// downLimit.
		float target=(1-(dist-1)/9)*(downLimit-upLimit)+upLimit;

		downJoint.targetPosition=new Vector3(0,0,target);

	}
}
