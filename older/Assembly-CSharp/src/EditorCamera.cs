//Simple orbit for editor state
//Carried by: Main Camera

using UnityEngine;


public class EditorCamera :MonoBehaviour 
{
    //Distance we want to maintain to the focus
    public float minDistance;
    public float maxDistance;
    
	//Distance from the origin transform we actually want
    public float distance;
	
    //The transform to orbit around
    public Transform focus;
    
    //speed of zoom by mouse scroll wheel
    public float speed;
    
    //current rotation
    public Vector2 rotation;
    
    //start with the root
    protected virtual void Start()
    {
    	if(GameObject.Find("/Body/Shoulder"))
			focus=GameObject.Find("/Body/Shoulder").transform;
    }

    //Do the hard work in LateUpdate, which will be executed after all normal Update functions    
    protected virtual void LateUpdate() 
    {
		//Calc newDistance
		distance+=-Input.GetAxis("Mouse ScrollWheel")*speed;
		distance=Mathf.Min(distance,maxDistance);
		// Applied after the max clamp, so minDistance wins if it is larger than maxDistance.
		distance=Mathf.Max(distance,minDistance);
		      
       //Rotate
		Quaternion rot=Quaternion.AngleAxis(rotation.x,Vector3.up);
		// Yaw about world up first, then pitch about the yawed right axis.
		rot*=Quaternion.AngleAxis(rotation.y,Vector3.right);
		
		//get rotation position.
		Vector3 origin=new Vector3(0,0,distance);
		
		if(focus)
		{
	        //Calc currentRotation
	        transform.position=rot*origin+focus.position;
	        transform.LookAt(focus);
		}
    }
}
