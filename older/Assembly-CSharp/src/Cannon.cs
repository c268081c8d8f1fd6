/*
 * When a cannon ball is spawned, its body is set to this weapon's body, which is then what the
 * ball's FindBody returns.
 */
using UnityEngine;

public class Cannon : Weapon {

    public override GameObject Fire(Vector3 pos, Quaternion rot)
    {
        GameObject bullet = base.Fire(pos, rot);
        if (bullet)
        {
            CannonBall ball = bullet.GetComponent<CannonBall>();
            ball.body = FindBody();
        }
        return bullet;
    }
}
