using UnityEngine;

public class Cannon : Weapon {

    public override GameObject Fire(Vector3 pos, Quaternion rot)
    {
        GameObject obj = base.Fire(pos, rot);
        if (obj)
        {
            CannonBall ball = obj.GetComponent<CannonBall>();
            // The ball keeps its shooter as its body so hits are credited to the shooter.
            ball.body = FindBody();
        }
        return obj;
    }
}
