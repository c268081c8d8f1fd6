/*
 * Orbits the camera around the Shoulder part. The scroll wheel changes the distance, clamped to
 * [minDistance, maxDistance]. rotation.x turns about world up and rotation.y tilts about the
 * resulting right axis. Each LateUpdate places the camera at that offset and looks at the focus.
 */
using UnityEngine;

public class EditorCamera : MonoBehaviour {
	
	public float minDistance;
	public float maxDistance;
	public float distance;
	public Transform focus;
	public float speed;
	public Vector2 rotation;
	
	// Use this for initialization
	protected virtual void Start () {
		if (GameObject.Find("/Body/Shoulder"))
			focus = GameObject.Find("/Body/Shoulder").transform;
	}
	
	// Update is called once per frame
	protected virtual void LateUpdate () {
		distance += -Input.GetAxis("Mouse ScrollWheel") * speed;
		distance = Mathf.Min(distance, maxDistance);
		distance = Mathf.Max(distance, minDistance);
		
		Quaternion quat = Quaternion.AngleAxis(rotation.x, Vector3.up);  
		quat *= Quaternion.AngleAxis(rotation.y, Vector3.right);
		
		Vector3 vec = new Vector3(0,0,distance);
		if (focus){
			transform.position = quat * vec + focus.position;
			transform.LookAt(focus);
		}
	        
	}
}
