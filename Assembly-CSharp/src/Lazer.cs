/*
 * A trigger beam that deals a fixed damageRate to enemy Body-type parts it touches and spawns a
 * short-lived hit effect.
 */
using UnityEngine;

public class Lazer : MonoBehaviour {

	private TeamMember member;
	public GameObject hiteffect;
	public float damageRate=40;
	// Use this for initialization
	void Start () {
		// The team comes from the beam's grandparent transform.
		member=transform.parent.parent.GetComponent<TeamMember>();
	}
	
	void OnTriggerEnter(Collider other)
	{
		
		
		GameObj item=other.GetComponent<GameObj>();
		if(!item)
			return;
		

		//如果是身体，则受伤
		if(item.objtype==GameObjType.Body)
		{
			BodyObj bodyObj=item as BodyObj;
			if(bodyObj && member.team!= bodyObj.FindBody().GetComponent<TeamMember>().team)
			{
				bodyObj.OnDamage(damageRate,Vector3.zero);
				// Each damaging touch creates its own effect, which is destroyed after half a
				// second.
				GameObject effect=(GameObject)Instantiate(hiteffect,other.transform.position,Quaternion.identity);
				Destroy(effect,0.5f);
			}
		}
	}
}
