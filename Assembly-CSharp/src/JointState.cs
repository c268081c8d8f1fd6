using UnityEngine;

/// <summary>
/// Beginning for only this struct, but now for anim frame
/// </summary>
public class JointState : ScriptableObject
{
	public Vector3 angle;
	
	public JointState()
	{
	}
	
	/// <summary>
	/// This copies the joint's angle at this moment as a snapshot.
	/// </summary>
	public JointState( SphereJoint j )
	{
		angle = j.angle;
	}
}
