/*
 * Drives a robot that has no player. Once a second it picks a target: the assigned core tower if
 * there is one, otherwise the nearest enemy-team collider on the Player layer. It also rolls a new
 * small random drift and a 1-in-10 jump chance. Each physics step it turns the foot toward the
 * target and, while in sensor range, fires a random weapon every 2 s and jumps at most every 2 s
 * when rolled. It also walks to keep the flat distance between minDistance and maxDistance, and
 * plays a random timed animation when not too far and idle.
 */
using UnityEngine;
using System.Collections.Generic;
public class RobotAI : MonoBehaviour {
  RobotMove bodyMove;//身体运动 目标 目的地
	TeamMember teamMember;
	public Transform focusEnemy;//目标敌人
	public Transform focusCoreTower;//核心炮台，重点攻击
	public float sensorRadius=1140;
	public float minDistance=1.5f;//与敌保持的最小距离
	public float maxDistance=3f;//与敌保持的最大距离
	public float walkSpeed=0.3f;
  AnimSet animSet;//动画系统
	float changeMindTimer;//改变主意计时器
	List<Weapon> weapons;//武器炮塔列表
	Vector2 randomMove;//随机移动
	float jumpTimer;//跳起计时器
	float jumpElapse=2;
	bool boolJump;//是否跳起
	float lastShootTime;//最后射击时间
	public float nowDistance;

  void  Start (){
    bodyMove=transform.Find("Foot").GetComponent<RobotMove>();
    teamMember=GetComponent<TeamMember>();
    animSet=GetComponent<AnimSet>();
    jumpTimer=Time.time;
	weapons=new List<Weapon>();
	AddWeapon(teamMember.transform);
  }
	//加入武器列表
	void  AddWeapon ( Transform ts  ){
		Weapon wp=ts.GetComponent<Weapon>();
		if(wp){
		  weapons.Add(wp);
		}
		for(int i=0;i<ts.childCount;i++){
		  AddWeapon(ts.GetChild(i));
		}
	}
	void OnDrawGizmosSelected() {
		if(enabled==false)
			return;
		Gizmos.color=Color.red;
		Gizmos.DrawWireSphere(bodyMove.transform.position, sensorRadius);
	}
	//重新挑选目标
	void  ChangeMind (){
		if(focusCoreTower){//重点攻击核心炮台
			focusEnemy=focusCoreTower;
			return;
		}
		focusEnemy=null;//否则寻找最近的目标
		// Layer masks are bit fields: layer n maps to bit 1<<n.
		LayerMask layermask=1<<LayerMask.NameToLayer("Player");
		Collider[] colliders=Physics.OverlapSphere(bodyMove.transform.position, sensorRadius, layermask);
		float nearestDistance=float.MaxValue;
		foreach(Collider c in colliders){
			if(bodyMove.collider==c)
				continue;
			// Team is read from the collider's parent, so each Player-layer collider is expected
			// to sit under an object with a TeamMember.
			Transform parent=c.transform.parent;
			if(teamMember.team!=parent.GetComponent<TeamMember>().team){
				Vector3 temp=bodyMove.transform.position-c.transform.position;
				temp.y=0;
				float distance=temp.magnitude;
				if(distance<nearestDistance){
					focusEnemy=c.transform;
					nearestDistance=distance;
				}
			}
		}
		randomMove=Random.insideUnitCircle*0.5f;
		// The integer Range(0,10) gives 0 to 9, so jumping is enabled on 1 decision in 10.
		boolJump=Random.Range(0,10)<1;
	}
	void  FixedUpdate (){
		//改变注意
	    changeMindTimer+=Time.fixedDeltaTime;
		if(changeMindTimer>1){
			changeMindTimer=0;
			ChangeMind();
		}
		// The random drift is applied every step even with no target; the distance walk below adds
		// a second Walk call in the same step.
		bodyMove.Walk(randomMove.x,randomMove.y);
		if(!focusEnemy)
			return;
		Vector3 dir=focusEnemy.position-bodyMove.transform.position;
		Debug.DrawRay(bodyMove.transform.position,dir,Color.blue);
		dir.y=0;//计算水平面的距离
		float distance=dir.magnitude;
		nowDistance=distance;
		Vector3 pos=bodyMove.transform.position+dir;
		bodyMove.transform.LookAt(pos);
		bodyMove.rotY=bodyMove.transform.rotation.eulerAngles.y-90;
		if(distance>sensorRadius)//不在检测范围
			return;
		
		
		if(weapons.Count>0){//射击	
		  lastShootTime+=Time.fixedDeltaTime;
		  // lastShootTime grows only while a target is in range, so a shot comes after 2 s of
		  // in-range time, not 2 s of wall time.
		  if(lastShootTime>2){
		    lastShootTime=0;
		    weapons[Random.Range(0,weapons.Count)].Fire();
		  }
		}
		if(boolJump&&Time.time-jumpTimer>jumpElapse){
		  jumpTimer=Time.time;
		  bodyMove.Jump();
		}
		//计算下一帧机器人的位置
		if(distance>maxDistance){//如果当前距离大于最大的时候，向前行走
		  // Between minDistance and maxDistance (1.5 to 3 by default) no distance walk is issued;
		  // at distance 2 only the animation check runs.
		  bodyMove.Walk(-walkSpeed,0);
		}
		else{
		  if(distance<minDistance){//如果距离小于最小时，向后行走
		    bodyMove.Walk(walkSpeed,0);
		  }
		  if(animSet.playingNum<=0&&animSet.timeAnims.Count>0){//随机播放动作
		    int i=Random.Range(0,animSet.timeAnims.Count);
		    animSet.timeAnims[i].Play();
		  }
		}
	}
}
