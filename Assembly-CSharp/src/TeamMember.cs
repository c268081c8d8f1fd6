/*
 * Base for anything on a team that can take damage. It holds health, a damage multiplier,
 * invulnerability flags and a list of parts, and routes death and part events. Setting health
 * clamps it to 0..maxHealth and calls OnDie at zero. OnDie acts once: offline it calls Die
 * directly, and online the owning view sends RPCDie to all. Parts are numbered in the order
 * AddGameObj adds them, and each RPC handler looks a part up by that number, ignoring bad indices
 * and wrong types.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamMember : MonoBehaviour {
  public int playerIndex;//玩家号
  public Team team;//队伍
  public bool boolCanDamage=true;//能否受伤
  public bool boolDie=false;
  bool m_boolSuper=false;//超级模式  无敌兼可加伤害
  public float superDamageRate=1;//超级模式无敌下
  public bool hasSuperMode=true;//有无无敌状态
  
  public bool boolCanCut=true;//能否被切断
  public TeamMember focusEnemy;//仇敌
  /// <summary>
  /// Writes are ignored while hasSuperMode is false.
  /// </summary>
  public bool boolSuper{
	get{
		return m_boolSuper;
	}
	set{
		if(hasSuperMode){
			m_boolSuper=value;
		}
	}
  }

  protected float m_damageRate=1;//受伤系数
  public float maxHealth=100;//最大血量 可变
  protected float m_health=1;//血量
  public GameObject explosion;//爆炸
  List< GameObj > gameObjs=new List<GameObj>();//零件
  
  #region 血量相关
  public virtual void Start(){
    m_health=maxHealth;
  }
    //设置伤害系数
  public float damageRate{
		// With m_damageRate 1.2 and superDamageRate 2, super mode reads 2.4.
		get{
			if(m_boolSuper==false){
				return m_damageRate;
			}
			else{
				return m_damageRate*superDamageRate;
			}
		}
		set{
			m_damageRate=value;
		}
	}
    //设置击杀分数
  public virtual void  AddKillScore ( TeamMember other ){
    focusEnemy=null;
	// The absolute path matches only a root object named "Main Camera"; the kill is sent to all
	// peers as killer and victim player indices.
	ScoreUI su=GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
	if(su){
	print(playerIndex.ToString()+" kill "+other.playerIndex.ToString());
	su.networkView.RPC("RPCKill",RPCMode.All,playerIndex,other.playerIndex);
	}
  }

  public bool DamageHP(float d){//受到伤害，血量减少
    // Returns true only on the hit that brings health to zero; later hits return false because
    // health is already 0.
    if(boolCanDamage==false||boolSuper||health<=0)//是否可伤害，超级模式，是否已经死亡
        return false;
    // Goes through the setter, so the clamp and OnDie run on the lethal hit.
    health=m_health-d;
    return m_health<=0;
  }
  public float health{//血量改变到以后死亡方法
    get{
      return m_health;
    }
    set{
      // With maxHealth 100, a value of -20 becomes 0 and triggers OnDie(false); 130 becomes 100.
      m_health=Mathf.Max(0,Mathf.Min(value,maxHealth));
      if(m_health<=0){
        OnDie(false);
      }
    }
  }
  #endregion
  public void AddGameObj(GameObj obj){//根据游戏对象创建所有的部件
    // RPC handlers look parts up by this index, so every peer needs to add parts in the same
    // order.
    obj.partIndex=gameObjs.Count;//零件自动编号
    gameObjs.Add(obj);
  }
  //遍历零件，如果能与身体断则断开，然后爆炸死亡
  public void Suicide(){
    foreach(GameObj go in gameObjs){
      BodyObj bo=go as BodyObj;//去掉所有部件中能与身体断开的
      if(bo){
        bo.BreakFromParent();
      }
    }
       
    OnDie(true);
  }
  #region 死亡相关
  virtual public void OnDie(bool boolexplode){
	if(boolDie)
		return;
	// Online, only the owning peer sends RPCDie and the others wait for it; boolDie is set on
	// every peer either way, so a later OnDie call does nothing.
	if(CrossScene.Instance().boolOnline){
    	if(networkView.isMine){
    		networkView.RPC("RPCDie",RPCMode.All,boolexplode);
		}
	}
	else{
		Die(boolexplode);
	}
	boolDie=true;
  }
  //base body
  virtual public void Die(bool boolexplode){
  }
#region 远程修正函数
	[RPC]
	void RPCFire(int partIndex,Vector3 pos,Quaternion rot){
  		// Out-of-range indices and parts of the wrong type are dropped silently, as in each
  		// handler below.
  		if(partIndex<0||partIndex>=gameObjs.Count)
    	  	return;
		Weapon we=gameObjs[partIndex] as Weapon;
  		if(!we)
    	  	return;
  		we.Fire(pos,rot);
	}
	
  	[RPC]
  	void RPCCutDown(int partIndex){
    	if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
    	BodyObj bo=gameObjs[partIndex] as BodyObj;
    	if(!bo)
      	return;
      	bo.BreakFromParent();
	}
	[RPC]
	void RPCDizzy(int partIndex,float time){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
		BodyObj bo=gameObjs[partIndex] as BodyObj;
		if(!bo)
    		return;
  		bo.Dizzy(time);
	}
	[RPC]
	void RPCBurn(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		BodyObj bo=gameObjs[partIndex] as BodyObj;
  		if(!bo)
    		return;
  		bo.Burn();
	}
	[RPC]
	void RPCDisBurn(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		BodyObj bo=gameObjs[partIndex] as BodyObj;
  		if(!bo)
    		return;
  		bo.DisBurn();
	}
	[RPC]
	void RPCFreeze(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		// Freeze is called on the base part type, so any part can be frozen without a cast.
  		GameObj bo=gameObjs[partIndex];
  		bo.Freeze();
	}
	[RPC]
	void RPCDisFreeze(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		GameObj bo=gameObjs[partIndex];
  		bo.DisFreeze();
	}
	
	[RPC]
	void RPCOpenThrust(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		Thrust th=gameObjs[partIndex] as Thrust;
  		if(!th)
    		return;
		th.Open();
	}
	[RPC]
	void RPCCloseThrust(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		Thrust th=gameObjs[partIndex] as Thrust;
  		if(!th)
    		return;
		th.Close();
	}
	
	[RPC]
	void RPCScabbardChange(int partIndex,bool boolOut){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		Scabbard sb=gameObjs[partIndex] as Scabbard;
  		if(!sb)
    		return;
		sb.Change(boolOut);
	}
	
	[RPC]
	void RPCScabbardSetActive(int partIndex,bool b){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		Scabbard sb=gameObjs[partIndex] as Scabbard;
  		if(!sb)
    		return;
		sb.SetActive(b);
	}
	
	[RPC]
	void RPCDie(bool boolexplode){
		// Calls Die directly rather than OnDie, so boolDie is neither checked nor set here.
		Die(boolexplode);
	}
	
	[RPC]
	void RPCMeleeDamage(int partIndex,Vector3 pos){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		MeleeObj bo=gameObjs[partIndex] as MeleeObj;
  		if(!bo)
    		return;
  		bo.MeleeDamage(pos);
	}
	[RPC]
	void RPCMeleeHitMetal(int partIndex){
  		if(partIndex<0||partIndex>=gameObjs.Count)
    		return;
  		MeleeObj bo=gameObjs[partIndex] as MeleeObj;
  		if(!bo)
    		return;
  		bo.MetalHitMetal();
	}
	[RPC]
	void RPCChangeHP(float h){
    	if(boolDie)//避免多次死亡方法
      		return;
      		
    	// h is the new absolute health, not an amount of damage; it still passes through the clamp
    	// and death check.
    	health=h;
	}
	
	[RPC]
	void RPCDamageHP(float h,Vector3 push){
		if(boolDie)
      		return;
    	health=h;
      	// Only the robot of the local player is pushed.
      	if(ScoreUI.PlayerInfor.myIndex==playerIndex){
      		BodyMove bodyMove=transform.Find("Foot").GetComponent<BodyMove>();
         	// The push is scaled by 100/maxHealth: a push of 10 on a 200-health robot becomes 5.
         	bodyMove.Push(push/maxHealth*100);
      	}
  	}
#endregion
  #endregion
}
