/*
 * Shows a rotation gizmo around a selected mesh: Show sizes it, places it on the object's bounds
 * centre and passes the object to its X, Y and Z rings, and Update keeps it following the object's
 * position and rotation. Instance() returns null until Start has run.
 */
using UnityEngine;

public class RotateBall : MonoBehaviour {
	static RotateBall instance;
	
	Transform focusObj;
	
	Vector3 off;
	
	public static RotateBall Instance(){
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		instance=this;
	}
	
	public void Show(GameObject obj){
		if (!obj){
			transform.position=new Vector3(0,100000f,0);
			gameObject.active=false;
			focusObj=null;
		}else{
			focusObj=obj.transform;
			
			gameObject.active=true;
			
			
			Bounds bounds=obj.GetComponent<MeshFilter>().mesh.bounds;
			Vector3 size=bounds.size;
			float maxSize;
			// The largest axis is chosen from the unscaled bounds, then scaled by that axis's
			// lossy scale: bounds (2,1,1) with lossyScale.x 3 gives 6, so localScale becomes 9.
			if (size.x>=size.y && size.x>=size.z){
				maxSize=size.x*focusObj.lossyScale.x;
			}else if (size.y>=size.x && size.y>=size.z)
			{
				maxSize=size.y*focusObj.lossyScale.y;
			}else
			{
				maxSize=size.z*focusObj.lossyScale.z;
			}
			float ratio=transform.Find("X").GetComponent<MeshFilter>().mesh.bounds.size.x;
			// The ratio is divided into size, but only maxSize sets the scale.
			size/=ratio;
			transform.localScale=Vector3.one*maxSize*1.5f;
			off=obj.GetComponent<MeshFilter>().mesh.bounds.center;
			transform.position=focusObj.position+focusObj.localToWorldMatrix.MultiplyVector(off);
			
			transform.Find("X").GetComponent<RotateRing>().Show(obj);
			transform.Find("Y").GetComponent<RotateRing>().Show(obj);
			transform.Find("Z").GetComponent<RotateRing>().Show(obj);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (focusObj){
			transform.position=focusObj.position+focusObj.localToWorldMatrix.MultiplyVector(off);
			transform.rotation=focusObj.rotation;
		}
	}
}
