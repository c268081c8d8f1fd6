/*
 * Fits a selection box to a mesh and parents it there, or hides it when given null.
 */
using UnityEngine;

public class SelectCube : MonoBehaviour {
	static SelectCube instance;
	
	public static SelectCube Instance(){
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		instance=this;
	}
	
	public void Show(Transform obj){
		// Unparenting first makes the size and position below world values, and the later
		// parenting keeps them.
		transform.parent=null;
		if (!obj){
			transform.position=new Vector3(0,100000f,0);
			gameObject.active=false;
		}else{
			gameObject.active=true;
			transform.rotation=obj.rotation;
			
			Vector3 size=obj.GetComponent<MeshFilter>().mesh.bounds.size;
			
			size.x*=obj.lossyScale.x;
			size.y*=obj.lossyScale.y;
			size.z*=obj.lossyScale.z;
			
			Vector3 cubeSize=GetComponent<MeshFilter>().mesh.bounds.size;
			// Divides by the cube's own mesh size: target bounds (2,1,1) on a unit cube gives
			// localScale (2,1,1).
			size.x/=cubeSize.x;
			size.y/=cubeSize.y;
			size.z/=cubeSize.z;
			transform.localScale=size;
			print("localScale="+transform.localScale);
	
			Vector3 off=obj.GetComponent<MeshFilter>().mesh.bounds.center-GetComponent<MeshFilter>().mesh.bounds.center;
			
			transform.position=obj.position+obj.localToWorldMatrix.MultiplyVector(off);
			transform.parent=obj;
		}
	}
}
