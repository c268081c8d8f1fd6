/*
 * Destroys any bullet from another team that enters this trigger and leaves an effect at its
 * position for half a second. The team is read from the parent's RobotMember at start.
 */
using UnityEngine;

public class RobotDefence : MonoBehaviour {
    Team team;
    public GameObject effect;
	void Start () {
        team = transform.parent.GetComponent<RobotMember>().team;
	}

    void OnTriggerEnter(Collider other) {
        BulletObj bullet = other.GetComponent<BulletObj>();
        if (!bullet)
            return;
        if (bullet.teamMember.team != team) {
            Destroy(other.gameObject);
           GameObject p = (GameObject)Object.Instantiate(effect, other.transform.position, Quaternion.identity);

           Destroy(p, 0.5f);
        }
    }

}
