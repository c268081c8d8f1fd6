/*
 * Holds one keyframe of a TimeAnim: a time and one saved angle per joint, kept at the same
 * positions as the anim's allJoints list. Recording, restoring, the joint notifications and saving
 * all rely on that positional match.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimFrame : ScriptableObject
{
	float m_time = 0;
	public List<JointState> allJoints = null;
	TimeAnim anim = null;
	
	public AnimFrame( float time, TimeAnim anim )
	{
		this.anim = anim;
		m_time = time;
		allJoints = new List<JointState>();
	}
	
	/// <summary>
	/// Only the setter clamps: assigning 7 stores 5 and assigning -1 stores 0, while the
	/// constructor keeps whatever time it is given.
	/// </summary>
	public float time {
		set {
			m_time = value;
			m_time = Mathf.Min(m_time, 5f );
			m_time = Mathf.Max(m_time, 0);
		}
		get {
			return m_time;
		}
	}
	
	public void RecordCurrentState()
	{
		allJoints.Clear();

		foreach( SphereJoint j in anim.allJoints )
		{
			JointState js = new JointState(j);
			allJoints.Add(js);
		}
	}
	
	public void ResetAllJointToRecord()
	{
		for( int i = 0; i < allJoints.Count; i++ )
		{
			anim.allJoints[i].angle = allJoints[i].angle;
		}
	}
	
	public void NotifyAddJoint(SphereJoint joint)
	{
		JointState js = new JointState(joint);
		allJoints.Add(js);
	}
	
	public void NotifyDelJoint(int index)
	{
		allJoints.RemoveAt(index);
	}

	public void Save( BECodeLib.BECode be )
	{
		be.AddNode("frame", m_time);
		be.GetLastSon();

		// Angles are written in order of each joint's index field rather than list position, so
		// with joints at positions [B(index 1), A(index 0)] A's angle is stored first, under "0".
		for( int i = 0; i < anim.allJoints.Count; i++ )
		{
			bool found = false;
			for( int j = 0; j < anim.allJoints.Count; j++ )
			{
				if( anim.allJoints[j].index == i )
				{
					be.AddNode(i.ToString(), allJoints[j].angle );
					found = true;
					break;
				}
			}

			if( !found )
			{
				Debug.LogError("cant find joint index"+i);
			}
		}

		be.ToParent("time");
	}

	public void Load( BECodeLib.BECode be )
	{
		for( int i = 0; i < be.GetSonNum(); i++ )
		{
			be.GetSon(i);
			JointState js = new JointState();
			be.Read(out js.angle);
			allJoints.Add(js);
			be.ToParent("frame");
		}
	}
}
