/*
 * Extends the tower spawn by welding a sphere, parented under the body, to each new robot's
 * shoulder with a FixedJoint. Nothing is added when the base spawn returns null.
 */
using UnityEngine;

public class BirthTower_Defence : BirthTower {
	public GameObject spherePrefab;
	protected override GameObject Birth ()
	{
		GameObject body=base.Birth ();
		if(body){
			Transform shoulder=body.transform.Find("Shoulder");
			GameObject sphere=Instantiate(spherePrefab, shoulder.position, Quaternion.identity) as GameObject;
			sphere.transform.parent=body.transform;
			FixedJoint joint=sphere.AddComponent<FixedJoint>();
			joint.connectedBody=shoulder.rigidbody;
		}
		return body;
	}
}
