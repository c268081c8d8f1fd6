/*
 * Wraps a ConfigurableJoint's target rotation for a robot limb. Setting rotation heats the owning
 * RobotMember in proportion to the turned angle and refuses the change once heat reaches 100.
 * Otherwise each melee weapon found below this piece gets damage equal to the angle times its
 * rate. Relax and OnRobotDie lower the slerp drive's spring.
 */
using UnityEngine;
using System.Collections.Generic;
public class SphereJoint : MonoBehaviour 
{
	bool boolStart;
	protected ConfigurableJoint joint;
	public int index;
	protected RobotMember robotMember;
	float spring = 10000;
	public float heatSpeed = 0.04f;
	Vector3 m_MaxAngle;
	List<MeleeObj> affectMelees = new List<MeleeObj>();
	List<float> affectRates = new List<float>();
	
	public void Reset()
	{
		
		joint.anchor = Vector3.zero;
		joint.axis = Vector3.forward;
	}
	public Vector3 angle
	{
		set
		{
			if(joint == null)
				return;
			rotation = Quaternion.Euler(value);
		}
		get
		{
			if(joint == null)
				return Vector3.zero;
			return joint.targetRotation.eulerAngles;
		}
	}
	
	public Quaternion rotation
	{
		set
		{
			if(value == joint.targetRotation)
				return;
			if(robotMember)
			{
				// With heatSpeed 0.04, a 90 degree turn adds 3.6 heat, and heat is capped at 120.
				float phi = Mathf.Abs(Quaternion.Angle(joint.targetRotation, value));
				robotMember.heat = Mathf.Min(120, robotMember.heat + heatSpeed *phi);
				if(robotMember.heat >= 100)
					return;
				for(int i=0;i<affectRates.Count; i++)
				{
					affectMelees[i].SetDamage(phi * affectRates[i]);
				}
			}
			joint.targetRotation = value;
		}
		get
		{
			return joint.targetRotation;
		}
	}

	public Vector3 maxAngle
	{
		get{return m_MaxAngle;}
	}
	
	void OnGameObjectDelete()
	{
		Component body = GetComponent<BasicObj>().FindBody();
		body.GetComponent<AnimSet>().NotifyDelJoint(this);
	}
	
	
	void OnRobotDie()
	{
		
		if(joint)
		{
			JointDrive drive = joint.slerpDrive;
			drive.positionSpring = 0;
			joint.slerpDrive = drive;
		}
	}
	
	
	void OnFindJointAffactMelees()
	{
		FindMelees(GetComponent<BasicObj>());
	}
	
	void FindMelees(BasicObj o)
	{
		MeleeObj melee = o.GetComponent<MeleeObj>();
		if(melee)
		{
			affectMelees.Add(melee);
			// The rate is the weapon's distance from this joint, so farther weapons take more
			// damage per degree turned.
			affectRates.Add((o.transform.position - this.transform.position).magnitude);
		}
		foreach(BasicObj bo in o.sons)
		{
			FindMelees(bo);
		}
	
	}
		
	public void Relax(bool boolrelax)
	{
		JointDrive drive = joint.slerpDrive;
		if(boolrelax)
		{
			drive.positionSpring = 100;
		}
		else
		{
			drive.positionSpring = spring;
		}
		joint.slerpDrive = drive;
	}
	
	public void ResetRigidBody(Rigidbody body)
	{
		joint.connectedBody = body;
	}


}
