/*
 * One axis ring of the rotation gizmo: a drag turns the joint of the object passed to Show, and
 * any nonzero turn is recorded into the focused animation frame.
 */
using UnityEngine;

public class RotateRing : MonoBehaviour
{
	SphereJoint joint;
	
	public enum Axis{X,Y,Z};
	public Axis axis;	//活动的轴
	
	Vector3 wpos;	//鼠标按下时的世界坐标

	//确认关联的是哪个obj
	public void Show(GameObject obj){
		joint=obj.GetComponent<SphereJoint>();
	}

	void OnMouseDown(){
		Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hinfo;
		Physics.Raycast (ray,out hinfo);
		wpos=hinfo.point;
	}
	
	void OnMouseDrag(){
		Matrix4x4 invrot=transform.worldToLocalMatrix;
		Matrix4x4 rot=Camera.main.cameraToWorldMatrix;
		Vector3 pos=new Vector3(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"),0);
		// The mouse delta is taken from camera space into world space and then into this ring's
		// local space.
		pos=invrot.MultiplyVector(rot.MultiplyVector(pos));
		
		Vector3 localPos=transform.worldToLocalMatrix.MultiplyPoint(wpos);
		
		// The z of the cross product gives a signed turn that grows with the hit point's distance:
		// a hit at local (1,0,0) dragged by (0,2,0) gives -2 degrees.
		float angle=Vector3.Cross(pos,localPos).z;		
		
		switch(axis){
		case Axis.X:
			joint.rotation=Quaternion.AngleAxis(angle,Vector3.up)*joint.rotation;
			break;
		case Axis.Y:
			joint.rotation=Quaternion.AngleAxis(angle,Vector3.right)*joint.rotation;
			break;
		case Axis.Z:
			joint.rotation=Quaternion.AngleAxis(angle,Vector3.forward)*joint.rotation;
			break;
		}
		
		if (angle!=0) {
			AnimFrame focusFrame=GameObject.Find("/Body").GetComponent<TimeAnimUI>().focusFrame;
			if (focusFrame){
				focusFrame.RecordCurrentState();
			}
		}
	}


	void OnMouseEnter(){
		Color color=renderer.material.color;
		color.a=1.0f;
		renderer.material.color=color;
		renderer.material.shader=Shader.Find("Lightmapped/Diffuse");
	}
	
	void OnMouseExit(){
		Color color=renderer.material.color;
		color.a=0.5f;
		renderer.material.color=color;
		renderer.material.shader=Shader.Find("Transparent/Diffuse");
	}
}
