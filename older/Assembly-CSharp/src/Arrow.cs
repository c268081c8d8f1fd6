/*
 * Arrow projectile that lives at most 15 seconds; on impact it drops its own physics, shoves any
 * struck rigidbody and sticks to it, then vanishes 5 seconds later.
 */
using UnityEngine;

public class Arrow : BulletObj
{


    // Use this for initialization
    protected void Start()
    {
        base.Start();
        // Tags this bullet object as an arrow.
        objtype = GameObjType.Arrow;
        Destroy(this.gameObject, 15);
    }

    public override Transform FindBody()
    {
        if (!teamMember)
            return null;
        return teamMember.transform;
    }

    protected override void OnCollisionEnter(Collision collisionInfo)
    {
        ContactPoint cp = collisionInfo.contacts[0];
        Collider c = cp.otherCollider;
        base.OnCollisionEnter(collisionInfo);
        // Destroy is deferred to the end of the frame, so rigidbody.velocity below still reads the
        // arrow's flight velocity.
        Destroy(rigidbody);
        Destroy(collider);

        Rigidbody rb = c.attachedRigidbody;
        if (rb)
        {
            rb.AddForce(rigidbody.velocity * 2, ForceMode.Impulse);
            // Parenting the arrow to the hit transform makes it move with the target.
            transform.parent = c.transform;
        }
        Destroy(this.gameObject, 5);
    }

    public override bool OnCollide(Collision collisionInfo, GameObj other)
    {
        base.OnCollide(collisionInfo, other);
        return true;
    }
}
