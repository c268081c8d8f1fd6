/*
 * Holds one keyframed pose animation: a time-sorted list of AnimFrame snapshots over the joints
 * gathered from the Shoulder subtree. Play checks energy for a super animation, or heat otherwise,
 * before DoAnim starts playback at the first frame. FixedUpdate, which the body calls, then slerps
 * every joint between the current and next keyframes until the last frame is reached, and then
 * releases AnimSet's playing count. NotifyAddJoint and NotifyDelJoint keep each frame's joint list
 * aligned by index with allJoints.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TimeAnim : ScriptableObject {
	public int index = 0;
	public int jointNum=5;
	public List<AnimFrame> frames;
	public List<SphereJoint> allJoints;
	public AnimSet animSet;
	bool boolPlaying = false;
	int currentIndex = 0;
	float currentTime;
	public KeyCode keyCode;	
	
	public Transform foot=null;
	
	public bool boolSuper=false;
	
	//for the time axis
	public float maxTimeLen = 5f;
	
	private float energeCostSpeed=50f;
	/// <summary>
	/// Gives every new instance empty lists and a stopped state.
	/// </summary>
	private void OnEnable()
	{
		name="TimeAnim";
		frames=new List<AnimFrame>();
		allJoints=new List<SphereJoint>();	
		boolPlaying=false;
	}
	
	//初始化，记录body下的关节
	public void Initial(AnimSet animset)
	{
		animSet=animset;
		//记录全部的skeleton joint
		RecordJoints();
	}
	
	//time是新帧的时间
	public AnimFrame AddFrame(float time)
	{
		//限制
		if(time>maxTimeLen)
		{
			// The time is only logged, and the frame is still added.
			Debug.LogError("time>maxTimeLen");
		}
		
		//计算得现在的状态
		AnimFrame animFrame=new AnimFrame(time,this);
		animFrame.RecordCurrentState();
		
		//插入到time有序列表
		int i=0;
		// The new frame goes after any frames with an equal time. With times [0,1,2], a new frame
		// at 1 is inserted at index 2.
		for(;i<frames.Count;i++)
		{
			if(time<frames[i].time) break;
		}
		
		frames.Insert(i,animFrame);
		return animFrame;
	}
	
	public void Delframe(AnimFrame frame)
	{
		frames.Remove(frame);
	}
	
	public bool Play()
	{
		//判断能不能放动画，设定不能重复放动画
		if(boolPlaying) return false;
		if(boolSuper)
		{		
			if(animSet.member.energy<energeCostSpeed)
				return false;
			animSet.member.DamageEnergy(energeCostSpeed);
		}else
		{
			// Heat is raised before the check, so a refused play still adds 10.
			animSet.member.heat+=10;//画一个就升10度
			if(animSet.member.heat>100)
			{
				animSet.bodyMove.audio.PlayOneShot(animSet.overHeatAudio);
				return false;
			}
		}
		DoAnim();
		return true;
	}
	//不管能不能，就是会放动画
	public void DoAnim()
	{
		if(boolSuper)
		{
			animSet.member.boolSuper=true;
		}
		//第一帧
		currentIndex=0;
		// Starting playback requires at least one frame, because index 0 is read directly.
		frames[currentIndex].ResetAllJointToRecord();
		currentTime=0;
		//标识运行
		boolPlaying=true;
		animSet.playingNum++;

		animSet.playingAnim=this;
	}
	
	//由body直接调用
	public void FixedUpdate()
	{
		//自己是否在运行
		if(!boolPlaying) return;
		
		//结束没有
		if(currentIndex+1>=frames.Count)
		{
			frames[currentIndex].ResetAllJointToRecord();
			boolPlaying=false;		
			animSet.playingAnim=null;
			animSet.playingNum--;
			if(boolSuper)
			{
				animSet.member.boolSuper=false;
			}
			return;
		}
		
		//计算两个index关键帧之间的插值
		float k = (currentTime - frames[currentIndex].time)/(frames[currentIndex+1].time-frames[currentIndex].time);   
		
		for(int i=0;i<allJoints.Count;i++)
		{	
			//每个骨骼(joints)的旋转情况
			Quaternion q1=Quaternion.Euler(frames[currentIndex].allJoints[i].angle);
			Quaternion q2=Quaternion.Euler(frames[currentIndex+1].allJoints[i].angle);
			// Relies on each frame's allJoints holding the same joints in the same order as this
			// list.
			allJoints[i].rotation=Quaternion.Slerp(q1,q2,k);
		}
		
		//时间加
		currentTime+=Time.fixedDeltaTime;
		//curid到底没有
		if(currentTime>frames[currentIndex+1].time)
		{
			currentIndex++;
		}
	}
	
	public void RecordJoints()
	{
		allJoints.Clear();
		// Joints are collected depth-first from Shoulder through sons, and that order defines each
		// frame's indices.
		AddJoints(animSet.transform.FindChild("Shoulder").GetComponent<BasicObj>());
		jointNum=allJoints.Count;
	}
	
	void AddJoints(BasicObj obj)
	{
		//加自己的关节
		SphereJoint joint=obj.GetComponent<SphereJoint>();
		if(joint!=null)
		{
			allJoints.Add(joint);
		}
		
		//遍历儿子的关节
		foreach(BasicObj son in obj.sons)
		{
			AddJoints(son);	
		}
	}

	//加一个joint,动画存储的当然也需要加
	public void NotifyAddJoint(SphereJoint joint)
	{
		allJoints.Add(joint);	
		foreach(AnimFrame frame in frames)
			frame.NotifyAddJoint(joint);
	}
	public void NotifyDelJoint(SphereJoint joint)
	{
		// The removed index is passed on so every frame drops the same slot.
		int num=allJoints.IndexOf(joint);
		if(num<0){Debug.Log("cant find joint to del");return;}
		allJoints.RemoveAt(num);
		foreach(AnimFrame frame in frames)
			frame.NotifyDelJoint(num);
	}
	
	//save
	public void Save(BECodeLib.BECode be)
	{
		be.AddNode<string>("time",name);
		be.GetLastSon();
		be.AddNode<ushort>("key",(ushort)keyCode);
		be.AddNode<bool>("boolSuper",boolSuper);
		// The frame count is written as 0. Load counts the child nodes with GetSonNum instead.
		be.AddNode<byte>("frames",0);
		be.GetLastSon();
		foreach(AnimFrame frame in frames)
		{
			frame.Save(be);
		}
		be.ToParent("time");
		be.ToParent("anims");
	}
	
	/// <summary>
	/// Expects the cursor on the "time" node, whose own value is the name. The boolSuper node is
	/// optional.
	/// </summary>
	public void Load(BECodeLib.BECode be)
	{
		string s;
		be.Read(out s);
		name=s;
		be.GetSon("key");
		ushort tmp;
		be.Read (out tmp);
		keyCode=(KeyCode)tmp;
		be.ToParent("time");
		//是否存储了boolSuper
		if(be.GetSon ("boolSuper")!=null)
		{
			be.Read(out boolSuper);
			be.ToParent("time");
		}
		be.GetSon("frames");
		int numFrames = be.GetSonNum();
		for(int i=0;i<numFrames;i++)
		{
			be.GetSon(i);
			float tmpTime;
			be.Read(out tmpTime);
			AnimFrame frame= new AnimFrame(tmpTime,this);
			frames.Add(frame);
			frame.Load(be);
			be.ToParent("frames");
		}
		be.ToParent("time");
	}
}
