/*
 * Orbit camera for editing: it sits distance units from focus plus offset, in a direction fixed at
 * Start, and looks at that point. The scroll wheel zooms within the distance limits, and Move pans
 * the offset inside ±limit.
 */
using UnityEngine;

public class LevelEditCamera : MonoBehaviour
{
    public float minDistance, maxDistance;
    public float distance;
    public Transform focus;
    public float wheelSpeed;
    public float moveSpeed;
    public Vector2 rotation;
    public Vector3 offset;
    private Vector2 limit;

    Vector3 lookDir;

    private void Start()
    {
        Quaternion q = Quaternion.AngleAxis(rotation.x, Vector3.up);
        q *= Quaternion.AngleAxis(rotation.y, Vector3.right);
        // lookDir is computed once, so later changes to rotation do not move the camera. Rotation
        // (0, 0) gives (0, 0, 1), placing the camera on the +z side of the focus.
        lookDir = q * new Vector3(0.0f, 0.0f, 1f);
    }

    /// <summary>
    /// LateUpdate follows the focus after this frame's movement has been applied.
    /// </summary>
    void LateUpdate()
    {
        // Scrolling up gives a positive axis value, which shortens the distance and zooms in.
        distance += -Input.GetAxis("Mouse ScrollWheel") * wheelSpeed;
        distance = Mathf.Min(distance, maxDistance);
        distance = Mathf.Max(distance, minDistance);
        if (focus)
        {
            Vector3 focusTransformPosition = offset + focus.position;
            transform.position = lookDir * distance + focusTransformPosition;
            transform.LookAt(focusTransformPosition);
        }
        
    }

    public void Move(float x, float y)
    {
        offset.x += x * moveSpeed;
        // Pan offsets are clamped to ±limit on x and z separately.
        offset.x = Mathf.Max(-limit.x, offset.x);
        offset.x = Mathf.Min(limit.x, offset.x);
        offset.z += y * moveSpeed;
        offset.z = Mathf.Max(-limit.y, offset.z);
        offset.z = Mathf.Min(limit.y, offset.z);
    }
}
