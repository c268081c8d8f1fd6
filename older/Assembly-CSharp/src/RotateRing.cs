/*
 * Turns the SphereJoint passed to Show when the player drags this object. OnMouseDown stores the
 * world point under the cursor. Each drag frame maps the mouse delta from camera space into this
 * object's local space. The z of its cross product with the stored point, in local space, is the
 * signed angle applied about an axis picked by the axis field.
 */
using UnityEngine;

public class RotateRing : MonoBehaviour 
{
	SphereJoint joint;
	public Axis axis;
	
	Vector3 wpos;
	public enum Axis
	{
		X,
		Y,
		Z
	};
	void OnMouseDown () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit mouseHit;
		Physics.Raycast(ray, out mouseHit);
		wpos = mouseHit.point;
	}
	
	void OnMouseDrag() 
	{
		Matrix4x4 invrot = transform.worldToLocalMatrix;
		Matrix4x4 rot = Camera.main.cameraToWorldMatrix;
		Vector3 mouseDelta = new Vector3(Input.GetAxis("Mouse X") , Input.GetAxis("Mouse Y"), 0);
		
		Vector3 localDelta = invrot.MultiplyVector( rot.MultiplyVector(mouseDelta));
		Vector3 localPos = transform.worldToLocalMatrix.MultiplyPoint(wpos);
		float angle = Vector3.Cross(localDelta, localPos).z;
		switch(axis)
		{
		case Axis.X:
			joint.rotation = Quaternion.AngleAxis(angle, Vector3.up) * joint.rotation;
			break;
		case Axis.Y:
			joint.rotation = Quaternion.AngleAxis(angle, Vector3.right) * joint.rotation;
			break;
		case Axis.Z:
			joint.rotation = Quaternion.AngleAxis(angle, Vector3.forward) * joint.rotation;
			break;
		}
		if(angle != 0)
		{
			// Any nonzero turn is recorded into the animation frame in focus, if one is set.
			AnimFrame frame = GameObject.Find("/Body").GetComponent<TimeAnimUI>().focusFrame;
			if(frame)
			    frame.RecordCurrentState();
		}
	}
	
	void OnMouseEnter()
	{
		renderer.material.shader = Shader.Find("Specular");
	}
	
	void OnMouseExit()
	{
		renderer.material.shader = Shader.Find("Transparent/Diffuse");
	}
	public void Show(GameObject obj)
	{
		joint = obj.GetComponent<SphereJoint>();
	}
}
