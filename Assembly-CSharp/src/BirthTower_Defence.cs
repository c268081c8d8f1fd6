/*
 * A birth tower that gives each new robot a sphere at its shoulder.
 */
using UnityEngine;

public class BirthTower_Defence : BirthTower {

	public GameObject spherePrefab;

	protected override  GameObject Birth ()
	{
		GameObject birth =  base.Birth ();
		if (birth){
			Transform shoulder = birth.transform.Find("Shoulder");
			
			GameObject sphere = (GameObject)GameObject.Instantiate(spherePrefab, shoulder.position , Quaternion.identity);
			
			sphere.transform.parent=birth.transform;
			// A FixedJoint binds the sphere to the shoulder's rigidbody, so the robot must have a
			// Shoulder child.
			FixedJoint joint = sphere.AddComponent<FixedJoint>();
			joint.connectedBody = shoulder.rigidbody;
			
		}
		
		return birth;
	}
}
