/*
 * Trigger that kills any robot mover entering it without an explosion.
 */
using UnityEngine;

public class DeadZone : MonoBehaviour
{



    void OnTriggerEnter(Collider other)
    {
        RobotMove rm = other.GetComponent<RobotMove>();
        if (rm)
        {
            rm.member.OnDie(false);
        }
    }
}
