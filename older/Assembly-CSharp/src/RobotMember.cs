/*
 * A robot-specific team member that adds energy, heat and level scaling on top of TeamMember
 * health. While the Foot's BodyMove is missing or disabled, energy reads as 100 and damage to it
 * is ignored. Energy regenerates and heat cools on each physics step. On death the robot detaches
 * its shoulder, removes the Foot and stops its AI. It then notifies its creator through
 * OnBirthRobotDie and destroys itself after 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class RobotMember : TeamMember {
	float m_energy;
	BodyMove bodyMove;
	public GameObject creator;
	public int level=0;
	float m_heat=0;
	public float heat{
		get{return m_heat;}
		set{
			if(!bodyMove || !bodyMove.enabled || boolSuper)
				return;
			m_heat=value;
		}
	}
	public float healthIncRate=1.2f;
	public float damageIncRate=1.2f;
	int needExp=1;
	
	public override void Start ()
	{
		base.Start ();
		bodyMove=transform.Find("Foot").GetComponent<BodyMove>();
		needExp=level;
		// Level scaling is applied after base.Start has set health, so health is reset here. Level
		// 2 gives 1.2² = 1.44 times maxHealth.
		maxHealth *=Mathf.Pow(healthIncRate, level);
		m_health=maxHealth;
		m_damageRate *=Mathf.Pow(damageIncRate, level);
	}
	public bool DamageEnergy(float d){
		if(!bodyMove || !bodyMove.enabled)
			return true;
		energy=m_energy-d;
		return energy>0;
	}
	
	public float energy{
		get{
			if(!bodyMove || !bodyMove.enabled)
				return 100;
			return m_energy;
		}
		set{
			if(!boolCanDamage)
				return;
			m_energy=Mathf.Max(0, Mathf.Min(value, 100));
		}
	}
	
	public float energeGenerateSpeed=0.02f;
	public float coolRate=1;
	
	protected virtual void FixedUpdate(){
		energy+=energeGenerateSpeed;
		m_heat=Mathf.Max(0, m_heat-coolRate);
	}
	public override void OnDie(bool boolexplode){
		if(boolDie)
			return;
		base.OnDie(boolexplode);
		boolDie=true;
		StartCoroutine(Die(10));
		transform.Find("Shoulder").GetComponent<ShoulderObj>().BreakFromParent();
		BroadcastMessage("OnRobotDie");
		Destroy(transform.Find("Foot").gameObject);
		if(GetComponent<RobotAI>())
			GetComponent<RobotAI>().enabled=false;
		creator.SendMessage("OnBirthRobotDie");
	}
	
	protected IEnumerator Die(float waitTime){
		yield return new WaitForSeconds(waitTime);
		Destroy(gameObject);
	}
	
	public override void AddKillScore (TeamMember other)
	{
		base.AddKillScore (other);
	}
}
