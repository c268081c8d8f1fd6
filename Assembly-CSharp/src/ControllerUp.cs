/*
 * Each physics step aims one joint along the horizontal camera-to-object direction and drives a
 * second joint's target z from that distance, capped at 10.
 */
using UnityEngine;

public class ControllerUp : MonoBehaviour {
	
	public Transform cameraTrans;
	private ConfigurableJoint joint;
	public GameObject downJointObj;
	private ConfigurableJoint downJoint;
	private float upLimit = -0.727285f;
	private float downLimit = 0.727285f;
	
	void Start () {
		joint = GetComponent<ConfigurableJoint>();
		downJoint = downJointObj.GetComponent<ConfigurableJoint>();
	}
	
	void FixedUpdate () {
		Quaternion rot = Quaternion.identity;
		Vector3 dir = transform.position - cameraTrans.position;
		dir.y = 0;
		rot.SetLookRotation(dir);
		rot.y = -rot.y;
		joint.targetRotation = rot;
		
		float dist = Mathf.Min(dir.magnitude, 10f);
		// Distance 1 gives downLimit, 10 gives upLimit and 5.5 gives the midpoint, 0. Distances
		// under 1 go past downLimit.
		float target = (1 - (dist - 1) / 9f) * (downLimit - upLimit) + upLimit;
		downJoint.targetPosition = new Vector3(0, 0, target);
	}
}
