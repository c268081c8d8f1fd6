/*
 * Team member for robots whose max health and damage rate grow with level, and which also track
 * energy and heat. Energy regenerates every physics step, clamped to 0..100, and heat cools by
 * coolRate. While the foot's BodyMove is missing or disabled, energy reads as 100 and heat writes
 * are ignored. On death it detaches the shoulder, removes the foot, disables the AI, notifies the
 * creator, and counts a death on the scoreboard.
 */
using UnityEngine;
public class RobotMember : TeamMember {
	public float healthIncRate=1.2f;//等级提升血量变化率
	public float damageIncRate=1.2f;//等级提升伤害变化率
	public float energeGenerateSpeed=0.02f;//等级提升能量变化率
	float m_energy;
	BodyMove bodyMove;
	public float coolRate=1;//冷却速度
	public GameObject creator;//创建者
	public int level=0;

	float m_heat;



	#region 升级-----------------------------
	public float heat{
		get{return m_heat;}
		set{if(bodyMove==null||!bodyMove.enabled||boolSuper)return;m_heat=value;}
	}
	public override void Start ()
    {
      base.Start();
      bodyMove=transform.Find("Foot").GetComponent<BodyMove>();
      // At level 2 with rate 1.2, 100 health becomes 100 × 1.44 = 144; m_health is set again here
      // because base.Start ran before the scaling.
      maxHealth*=Mathf.Pow(healthIncRate,level);//血量与等级有关
      m_health=maxHealth;
      m_damageRate*=Mathf.Pow(damageIncRate,level);//伤害影响因子与等级有关
	}
	#endregion

	#region 能量操作
	public bool DamageEnergy(float d){
		if(bodyMove==null||bodyMove.enabled==false)
			return true;
		// With m_energy 30 and d 45, energy clamps to 0 and false is returned; while boolCanDamage
		// is false the setter ignores the change and the result reflects the old value.
		energy=m_energy-d;
		return energy>0;
	}
	public float energy
	{
	  get
	  {
		if(bodyMove==null||bodyMove.enabled==false)
			return 100;
		return m_energy;
	  }
	  set
	  {
		if(boolCanDamage==false)//是否是保护状态
		return;
		m_energy=Mathf.Max(0,Mathf.Min(value,100));
	  }
	}
	#endregion
	
	#region 机器人死亡相关
	
	virtual protected void  FixedUpdate (){
	  energy+=energeGenerateSpeed;
	  // Writes m_heat directly, so cooling bypasses the checks in the heat setter.
	  m_heat=Mathf.Max(0,m_heat-coolRate);//冷却
	}
	#endregion
  public override void Die(bool boolexplode){
    transform.Find("Shoulder").GetComponent<ShoulderObj>().BreakFromParent();
    BroadcastMessage("OnRobotDie");
    Destroy(transform.Find("Foot").gameObject);
    if(GetComponent<RobotAI>()){
      GetComponent<RobotAI>().enabled=false;
    }
    // On a RandomBirth creator this message picks a new file and may respawn.
    creator.SendMessage("OnBirthRobotDie");
    // The body object is removed 10 seconds later, not at once.
    Destroy(gameObject,10);

    if (boolexplode){
      Transform shoulder=transform.Find("Shoulder");
      GameObject.Instantiate(explosion,shoulder.position,shoulder.rotation);
    }
    ScoreUI su=GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
    if(su==null)
      return;
    ScoreUI.PlayerInfor pi=su.GetPlayer(playerIndex);
    pi.death+=1;
  }
  public override void AddKillScore(TeamMember other){
    base.AddKillScore (other);
  }
}
