/*
 * Destroys enemy bullets that enter this robot's trigger and shows a short-lived effect where each
 * one was. The team is read from the parent's RobotMember in Start.
 */
using UnityEngine;

public class RobotDefence : MonoBehaviour
{

    Team team;
    public GameObject effect;
    void Start()
    {
        team = this.transform.parent.GetComponent<RobotMember>().team;
    }

    void OnTriggerEnter(Collider other)
    {
        BulletObj bullet = other.GetComponent<BulletObj>();
        if (!bullet)
        {
            return;
        }

        if (bullet.teamMember.team != team)
        {
            Destroy(other.gameObject);
            GameObject go = (GameObject)Instantiate(effect, other.transform.position, Quaternion.identity);
            // The effect object is removed after half a second.
            Destroy(go,0.5f);
        }
    }
}
