/*
 * Trigger pickup: a shoulder entering it adds point energy to its robot owner if energy is below
 * 100, then removes the pickup's parent. Energy can pass 100, so 80 becomes 130.
 */
using UnityEngine;

public class EnergyPickup : MonoBehaviour
{

    public float point = 50;

    void OnTriggerEnter(Collider other)
    {
        ShoulderObj shoulder = other.GetComponent<ShoulderObj>();
        if (shoulder)
        {
            RobotMember member = shoulder.FindBody().GetComponent<RobotMember>();
            if (member.energy < 100)
            {
                member.energy += point;
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
