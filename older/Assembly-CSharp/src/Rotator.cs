/*
 * Orbits the editor camera while this object is dragged, with both axes scaled by frame time and
 * speed. Horizontal mouse motion changes the camera's rotation.x, wrapped back into 0 to 360.
 * Vertical motion changes rotation.y, clamped between minRot and maxRot.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
	public int speed;
	public EditorCamera editorCamera;
	public Vector2 rotation;
	public float minRot = -89;
	public float maxRot = 89;
	// Use this for initialization
	void Start () 
	{
		float value = 0;
		rotation.y = value;
		rotation.x = value;
		editorCamera = GameObject.Find("/Main Camera").GetComponent<EditorCamera>();
	}
	
	void OnMouseDrag() 
	{
		editorCamera.rotation.x += Time.deltaTime * Input.GetAxis ("Mouse X") * speed;
		if(editorCamera.rotation.x <0)
			editorCamera.rotation.x += 360;
		else if(editorCamera.rotation.x > 360)
			editorCamera.rotation.x -= 360 ;
		editorCamera.rotation.y += Time.deltaTime * Input.GetAxis ("Mouse Y") * speed;
		editorCamera.rotation.y = Mathf.Min(maxRot, editorCamera.rotation.y);
		editorCamera.rotation.y = Mathf.Max(minRot, editorCamera.rotation.y);
	}
}
