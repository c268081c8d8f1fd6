/*
 * A keyframed pose animation over a body's SphereJoints. Frames are kept sorted by time and each
 * holds one angle per joint, and FixedUpdate slerps every joint between consecutive frames. Play
 * charges the owning member either energy (super moves) or heat, then registers itself in
 * AnimSet's playingNum and playingAnim, and finishing undoes both. The order of allJoints must
 * match each frame's per-joint list, which is why joint additions and removals are passed on to
 * every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BECodeLib;
public class TimeAnim : ScriptableObject
{

	public float maxTimeLen = 5.0f;//最大 秒
    public int index;
    public int jointNum;
    public List<AnimFrame> frames;
	public List<SphereJoint> allJoints;
	public AnimSet animSet;
    bool boolPlaying = false;
	int currentIndex;
    float currentTime;
    public KeyCode keyCode;
    public Transform foot;
    public bool boolSuper;//是否为绝招动作
    /// <summary>
    /// Energy a super move needs in order to start, and also the amount deducted when it does.
    /// </summary>
    float energeCostSpeed = 50f;
    void OnEnable()
    {
        name = "TimeAnim";
        frames = new List<AnimFrame>();
        allJoints = new List<SphereJoint>();
        boolPlaying = false;
    }
	public void Initial(AnimSet animset)
	{
		animSet = animset;
		RecordJoints();
	}
	public AnimFrame AddFrame(float time)
	{
		if (time > maxTimeLen)
		{
			Debug.LogError("time>maxTimeLen");
		}
		AnimFrame f = new AnimFrame(time, this);
		f.RecordCurrentState();
		int i;
		// The new frame goes before the first frame with a later time, so the list stays sorted.
		// With times 0, 1, 2 and a new time of 1 it lands at index 2, after the equal one. A time
		// past maxTimeLen is logged but still added.
		for (i = 0; i < frames.Count; i++)
		{
			if (time < frames[i].time)
			{
				break;
			}
		}
		frames.Insert(i, f);
		return f;
	}
	public void Delframe(AnimFrame frame)
	{
		frames.Remove(frame);
	}
	public bool Play()
	{
		if (boolPlaying)
		{
			return false;
		}
        if (boolSuper)//如果是绝招动作
        {
            if (animSet.member.energy<energeCostSpeed)//看能量是否足够
                return false;
          
            animSet.member.DamageEnergy(energeCostSpeed);//开销能量
            animSet.member.boolSuper = true;
        }
        else
        {
            // Heat is raised before the check, so a refused play still adds 10.
            animSet.member.heat += 10;//热度增加
            if (animSet.member.heat > 100)//如果超过100则播放动作失败
                return false;
        }
        currentIndex = 0;
        // Playing starts from the first frame's pose, so at least one frame must exist.
        frames[currentIndex].ResetAllJointToRecord();
        currentTime = 0;
        boolPlaying = true;
        ++animSet.playingNum;//playingAnim的数量加1
        animSet.playingAnim = this;
		return true;
	}

    public void FixedUpdate()
    {
        if (!boolPlaying)
            return;
        //检查是否播完
        if (currentIndex + 1 >= frames.Count)
        {
            frames[currentIndex].ResetAllJointToRecord();
            boolPlaying = false;
            animSet.playingAnim = null;
            --animSet.playingNum;
            if (boolSuper)
                animSet.member.boolSuper = false;
            return;
        }
        // This is the fraction of the way between the current and next frame. With frames at 1.0 s
        // and 2.0 s and currentTime at 1.25, it is 0.25. Joint i is paired with slot i in each
        // frame.
        float timeRate = (currentTime - frames[currentIndex].time) / (frames[currentIndex + 1].time - frames[currentIndex].time);
        for (int i = 0; i < allJoints.Count; ++i)
        {
            Quaternion q1 = Quaternion.Euler(frames[currentIndex].allJoints[i].angle);
            Quaternion q2 = Quaternion.Euler(frames[currentIndex + 1].allJoints[i].angle);
			allJoints[i].rotation=Quaternion.Slerp(q1, q2, timeRate);
        }
        currentTime += Time.fixedDeltaTime;
        // At most one frame is advanced per physics step.
        if (currentTime > frames[currentIndex + 1].time)
            ++currentIndex;

    }
    public void RecordJoints()
    {
        allJoints.Clear();
        // Joints are collected depth first from the Shoulder child, and that order sets the index
        // each frame uses.
        AddJoints(animSet.GetComponent<Transform>().FindChild("Shoulder").GetComponent<BasicObj>());
        jointNum = allJoints.Count;
    }
    void AddJoints(BasicObj obj)
    {
        SphereJoint s = obj.GetComponent<SphereJoint>();
        if (s != null)
            allJoints.Add(s);
        foreach (var sonobj in obj.sons)
        {
            AddJoints(sonobj);
        }
    }
    /// <summary>
    /// 给当前所有的动作添加一个关节
    /// </summary>
    /// <param name="joint"></param>
    public void NotifyAddJoint(SphereJoint joint)
    {
        allJoints.Add(joint);
        foreach (var iframe in frames)
        {
            iframe.NotifyAddJoint(joint);
        }
    }
    public void NotifyDelJoint(SphereJoint joint)
    {
        int index = allJoints.IndexOf(joint);
        if(index<0)
        {
            Debug.Log("cant find joint to del");
            return;
        }
        allJoints.RemoveAt(index);
        foreach (var iframe in frames)
        {
            // The index is passed on so each frame removes the same slot and stays aligned with
            // allJoints.
            iframe.NotifyDelJoint(index);
        }
    }
    public void Save(BECode be)//保存动作
    {
        be.AddNode<string>("time", name);
        be.GetLastSon();
        be.AddNode<ushort>("key", (ushort)keyCode);
        be.AddNode<bool>("boolSuper", boolSuper);
        // Load counts this node's children rather than reading its value.
        be.AddNode("frames", (byte)0);
        be.GetLastSon();
        foreach(var iframe in frames)//保存
        {
            iframe.Save(be);
        }
        be.ToParent("time");
        be.ToParent("anims");
    }
    /// <summary>
    /// The cursor is expected on a time node, whose value is the name.
    /// </summary>
    public void Load(BECode be)//读取动作
    {
        string str = null;
        be.Read<string>(ref str);
        name = str;
        be.GetSon("key");
        ushort keyCodeInt = 0;
        be.Read<ushort>(ref keyCodeInt);
        keyCode = (KeyCode)keyCodeInt;
        be.ToParent("time");
        // Data without a boolSuper node leaves the flag unchanged.
        if(be.GetSon("boolSuper")!=null)
        {
            be.Read<bool>(ref boolSuper);
            be.ToParent("time");
        }
        be.GetSon("frames");
        int nodenum = be.GetSonNum();
        for (int i = 0; i < nodenum; ++i)
        {
            be.GetSon(i);
            float time = 0;
            be.Read<float>(ref time);
            var f = new AnimFrame(time, this);
            // Frames are appended in stored order without sorting. Save writes them in the sorted
            // list order.
            frames.Add(f);
            f.Load(be);
            be.ToParent("frames");
        }
        be.ToParent("time");
    }
}
