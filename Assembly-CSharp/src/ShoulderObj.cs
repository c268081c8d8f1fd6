/*
 * A shoulder-mounted part that ignores cuts and refuses BreakFromParent; only OnRobotDie detaches
 * it, through the GameObj logic.
 */
using UnityEngine;

public class ShoulderObj : BodyObj {
	//挂载在肩膀上的武器派生自此，比如牵引器，冰冻枪
	//不接受特殊判定，直接从父类继承的伤害判定即可
	public ShoulderObj()
	{
		
	}
	
	protected void Start () {
		base.Start();
	}
	
	/// <summary>
	/// Left empty, so cuts have no effect on shoulder parts.
	/// </summary>
	public override void OnCut(float d)
	{
		
	}
	
	//废弃，切断关节关节变成GameObj时调用
	public override void BreakFromParent()
	{
		//挂载在body上的，不允许断开
		return ;
	}
	
	//当机器die时，释放自己
	private void OnRobotDie()
	{
		//给个援手，释放自己
		base.BreakFromParent();
	}
}
