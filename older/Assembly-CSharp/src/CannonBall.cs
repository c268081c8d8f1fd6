/*
 * Explosive projectile. On contact once boolStart is set, it damages everything within
 * damageRange, falling off with distance, then spawns an explosion effect and destroys itself.
 * Stone blocks are damaged regardless of team. Body parts are damaged only when their owner is on
 * another team, and the shooter then gains kill score and a focus enemy. The detailed explosion is
 * used only near the camera.
 */
using UnityEngine;

public class CannonBall : BulletObj
{
    public GameObject explosion;
    public GameObject simpleExplosion;
    public float damageRange;
    public Transform body;

    public Collider[] colliders;

    // Use this for initialization
    protected void Start()
    {
        base.Start();
        objtype = GameObjType.CannonBall;
    }

    public override Transform FindBody()
    {
        return body;
    }

    protected override void OnCollisionEnter(Collision collisionInfo)
    {
        if (!boolStart)
            return;

        colliders=Physics.OverlapSphere(transform.position, damageRange);
		foreach(Collider c in colliders)
		{
			// Skips the ball's own collider.
			if(collider==c)
				continue;
			BodyObj bo=c.GetComponent<BodyObj>();
			if(!bo)
			{
				StoneBlock sb=c.GetComponent<StoneBlock>();
				if(sb)
				{
					// Damage is inversely proportional to distance plus 0.1: at distance 0.9 with
					// both rates at 1, a stone block takes 10.
					float d=(transform.position-c.transform.position).magnitude;
					sb.OnDamage(10* teamMember.damageRate*this.damageRate/(0.1f+d));
				}
				continue;
			}
			Transform body=bo.FindBody();
			if(!body)
			{
				continue;
			}
			
			TeamMember tm=body.GetComponent<TeamMember>();
			
			if(this.teamMember.team!=tm.team)
			{
			    float d=(c.transform.position-transform.position).magnitude;
			    // OverlapSphere can return colliders whose transform lies outside the radius, so
			    // the distance is checked again.
			    if (d < damageRange)
			    {
			        // Bodies lack the factor of 10 used for stone: at distance 0.9 with both rates
			        // at 1 they take 1, pushed away from the blast centre.
			        if (bo.OnDamage(this.teamMember.damageRate * this.damageRate/(0.1f + d), (c.transform.position - transform.position).normalized))
			        {
			            teamMember.AddKillScore(body.GetComponent<TeamMember>());
			        }
                    teamMember.focusEnemy = tm;
			    }
			}
            
        }

		
        // A squared distance under 400 means the camera is within 20 units.
        if((transform.position-cam.position).sqrMagnitude<400)
        {
            Instantiate(explosion, transform.position, transform.rotation);
        }
        else
        {
            Instantiate(simpleExplosion, transform.position, transform.rotation);
        }
        Destroy(this.gameObject);
    }

}
