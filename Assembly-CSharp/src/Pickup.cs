/*
 * A base pickup. When a shoulder part enters the trigger, the robot's RobotMember is passed to
 * CanPick, which subclasses override to check and apply the effect and then call Pick. Online,
 * only the robot's owning peer does this.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	public GeneratorBlock block;
	/// <summary>
	/// Percent of the affected maximum, as HealthPickup uses it.
	/// </summary>
	public float point=50.0f;//增加或者减少%几的值
	
	public Pickup()
	{
		
	}
	void OnTriggerEnter(Collider other)
	{
		//找到机器人
		ShoulderObj shoulderObj=other.GetComponent<ShoulderObj>();
		
		if(shoulderObj)
		{
			Transform body=shoulderObj.FindBody();
			RobotMember member=body.GetComponent<RobotMember>();
			// Other peers skip the pickup and wait for the owner's RPC, so the effect is applied
			// once.
			if(CrossScene.Instance().boolOnline && !member.networkView.isMine)
					return;
			
			CanPick(member);
			
			
		}
	}
	//检查机器是否可以拾取
	protected virtual void CanPick(RobotMember member){
		
	}
	
	//判定完毕执行
	public void Pick()
	{
		// In the editor scene the pickup stays; elsewhere its parent object is destroyed.
		if(CrossScene.Instance().state!= CrossScene.State.ManEditor)
			Destroy(transform.parent.gameObject);
	}
}
