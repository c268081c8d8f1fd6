/*
 * Owns a robot's list of TimeAnims, ticks them each physics step unless a dizzy timer is running,
 * and starts them from key presses. keyAnims groups anims by keyCode and has to be rebuilt with
 * ResetKeyAnims after the list or a key changes; DelAnim and Load do this. Each anim's index
 * equals its list position, and that index is what the play RPC sends to other peers.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AnimSet : MonoBehaviour
{
	public BodyMove bodyMove = null;
	public TimeAnim playingAnim = null;
	public RobotMember member = null;
	public AudioClip overHeatAudio = null;
	public int playingNum = 0;

	// 头晕状态下不能动
	float dizzyTimer = 0;

	Dictionary<KeyCode,List<TimeAnim>> keyAnims = new Dictionary<KeyCode, List<TimeAnim>>(); 
	int lastPlayIndex = 0;

	public List<TimeAnim> timeAnims = null;

	// Use this for initialization
	void Start ()
	{
		playingNum = 0;

		bodyMove = transform.Find("Foot").GetComponent<BodyMove>();
		member = GetComponent<RobotMember>();
	}
	
	public void AddAnim()
	{
		TimeAnim newAnim = new TimeAnim();
		newAnim.Initial(this);
		newAnim.RecordJoints();
		newAnim.AddFrame(0);
		newAnim.index = timeAnims.Count;
		timeAnims.Add(newAnim);
	}

	public void DelAnim(TimeAnim anim)
	{
		timeAnims.Remove(anim);
		// Renumbering keeps index equal to position, so RPCPlayAnim on other peers picks the same
		// anim.
		for( int i = 0; i < timeAnims.Count; i++ )
			timeAnims[i].index = i;
		ResetKeyAnims();
	}

	public void Dizzy( float time )
	{
		dizzyTimer = time;
	}
	
	void FixedUpdate ()
	{
		// While dizzy no anim advances; the timer drops by one fixed step per call.
		if( dizzyTimer > 0 )
		{
			dizzyTimer -= Time.fixedDeltaTime;
			return;
		}

		foreach( TimeAnim anim in timeAnims )
		{
			anim.FixedUpdate();
		}
	}
	
	public void NotifyAddJoint( SphereJoint joint )
	{
		foreach( TimeAnim anim in timeAnims )
		{
			anim.NotifyAddJoint(joint);
		}
	}
	
	public void NotifyDelJoint( SphereJoint joint )
	{
		foreach( TimeAnim anim in timeAnims )
		{
			anim.NotifyDelJoint(joint);
		}
	}

	public void ResetKeyAnims()
	{
		keyAnims.Clear();

		foreach( TimeAnim anim in timeAnims )
		{
			if( !keyAnims.ContainsKey(anim.keyCode))
				keyAnims.Add(anim.keyCode, new List<TimeAnim> () );

			keyAnims[anim.keyCode].Add(anim);
		}
	}
	
	void Update()
	{
		if( !bodyMove.boolControl )
			return;
		if( playingAnim != null )
			return;
		// Online, only the owning instance reads keys; other peers follow through RPCPlayAnim.
		if( CrossScene.Instance().boolOnline && !GetComponent<NetworkView>().isMine )
			return;

		foreach( KeyValuePair<KeyCode, List<TimeAnim> > kv in keyAnims )
		{
			if( Input.GetKeyDown(kv.Key) )
			{
				// 避免list变小，导致的越界
				lastPlayIndex = lastPlayIndex % kv.Value.Count;
				TimeAnim anim = kv.Value[lastPlayIndex++];

				// 不是盲选，实际成功的才给网络信息
				if( anim.Play() )
				{
					if( CrossScene.Instance().boolOnline )
						networkView.RPC("RPCPlayAnim", RPCMode.Others, anim.index);

				}


				// Only the first pressed key found is handled in a frame.
				break;
			}
		}
	}

	public void Save( BECodeLib.BECode be )
	{
		// The count is written as a byte, which Load reads back as its loop bound.
		be.AddNode("anims", (byte)timeAnims.Count );
		be.GetLastSon();

		foreach( TimeAnim anim in timeAnims )
		{
			anim.Save(be);
		}

		be.ToParent("root");
	}

	public void Load( BECodeLib.BECode be )
	{
		be.FindNode("/anims");

		byte num;
		be.Read(out num);

		for( byte i = 0; i < num; i++ )
		{
			TimeAnim anim = new TimeAnim();
			anim.Initial( this );

			anim.index = timeAnims.Count;

			timeAnims.Add(anim);
			be.GetSon(i);
			anim.Load(be);
			
			be.ToParent("anims");
		}
		
		be.ToParent("root");

		ResetKeyAnims();
	}

	[RPC]
	void RPCPlayAnim( int index )
	{
		if( timeAnims == null || index < 0 || index >= timeAnims.Count )
			return;

		timeAnims[index].DoAnim();
	}
}
