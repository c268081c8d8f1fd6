/*
 * Physical part of a team member. Damage and push are forwarded to the owner. The part also tracks
 * its own cut health, a fifth of the owner's max health, so it can be severed. A cut that empties
 * this health on the locally controlled, networked body breaks the part off here and on other
 * peers through an RPC. OnDizzy passes a stun to the owner's animation and foot mover unless the
 * member is super.
 */
using UnityEngine;

public class BodyObj : GameObj {

    float health;
    protected NetworkView net;


    protected override void Start()
    {
        base.Start();
        objtype = GameObjType.Body;
        
        Transform body = this.FindBody();
        if (body)
        {
            // An owner with maxHealth 500 gives the part 100 cut health.
            health = body.GetComponent<TeamMember>().maxHealth * 0.2f;
            if (body.networkView.enabled)
                net = body.networkView;
        }
    }
    


	public bool OnDamage(float d,Vector3 push)
	{
		Transform body=this.FindBody();
		if(!body)
		{
			return false;
		}
		bool die=false;
		if(member)
		{
			die=member.DamageHP(d);
		}
		if(bodyMove)
		{
            // The push scales with damage relative to max health: 50 damage against 500 max gives
            // 2 times the push vector.
            bodyMove.Push(push * d / member.maxHealth * 20);
		}
		
		return die;
	}
	
	public virtual void OnCut(float d)
	{
        if (!member.boolCanCut)
        {
            return;
        }
		// Parts that are already detached or already cut through are ignored.
		if(!transform.parent || health<=0)
            return;
        health -= d;
        health = Mathf.Max(0, health);
		if(health>0)
			return;
		if(bodyMove.boolControl && net && net.enabled)
		{
            CutDown();
            net.RPC("CutDown", RPCMode.Others, partIndex);
        }
	}

    [RPC]
    public void CutDown()
    {
        this.collider.attachedRigidbody.GetComponent<GameObj>().BreakFromParent();
    }

    public virtual void OnDizzy(float time)
    {
        if (member.boolSuper)
            return;
        Transform body = FindBody();
        if (!body)
            return;
        AnimSet anim = body.GetComponent<AnimSet>();
        if (anim)
            anim.Dizzy(time);
        if (body.Find("Foot"))
            body.Find("Foot").GetComponent<BodyMove>().Dizzy(time);
    }
}
