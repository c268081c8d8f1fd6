/*
 * Orbits a camera around a focus transform plus a pan offset. The view direction is fixed once in
 * Start from yaw rotation.x and pitch rotation.y. The scroll wheel zooms within
 * minDistance..maxDistance, and Move pans the offset on X and Z.
 */
using UnityEngine;

public class LevelEditCamera : MonoBehaviour {
    public float minDistance;
    public float maxDistance;
    public float distance;
    public Transform focus;
    public float wheelSpeed;
    public float moveSpeed;
    public Vector2 rotation;
    public Vector3 offset = new Vector3(0,0,0);
    /// <summary>
    /// Pan limit: offset.x and offset.z each stay within ±50.
    /// </summary>
    Vector2 limit = new Vector2(50,50);
    Vector3 lookDir;
	// Use this for initialization
	void Start () {

        // Yaw about world up is applied first and then pitch about the yawed right axis, giving
        // the direction from focus to camera. Later changes to rotation are not picked up.
        Quaternion q = Quaternion.AngleAxis(rotation.x, Vector3.up);
        q *= Quaternion.AngleAxis(rotation.y, Vector3.right);
        lookDir = q * new Vector3(0, 0, 1);
	}
	
	// Update is called once per frame
	void LateUpdate () {

        // Scrolling forward gives a positive axis value, which lowers the distance and brings the
        // camera closer.
        distance += -Input.GetAxis("Mouse ScrollWheel") * wheelSpeed;

        distance = Mathf.Min(distance, maxDistance);
        distance = Mathf.Max(distance, minDistance);
        if (focus)
        {
            Vector3 orignPos = offset + focus.position;
            transform.position = lookDir* distance + orignPos;
            this.transform.LookAt(orignPos);
        }
	}

    /// <summary>
    /// Moves the offset by moveSpeed per unit of input and clamps it. Example: with moveSpeed 10
    /// and an offset of 45, an input of 1 reaches 55 and is clamped to 50.
    /// </summary>
    public void Move(float x, float y)
    {
        offset.x += x*moveSpeed;
        offset.x = Mathf.Max(-limit.x, offset.x);
        offset.x = Mathf.Min(limit.x, offset.x);

        offset.z += y * moveSpeed;
        offset.z = Mathf.Max(-limit.y, offset.z);
        offset.z = Mathf.Min(limit.y, offset.z);
    }
}
