/*
 * Aims and fires a building's weapon at the nearest enemy on the Player layer. About once a
 * second, FixedUpdate calls ChangeMind. ChangeMind picks the closest enemy inside sensorRadius but
 * no nearer than sensorMinDis, sets the weapon's pitch and fires if fireElapse seconds have
 * passed. Every fixed step, the base joint turns toward the current target.
 */
using UnityEngine;

public class WeaponBuildingAI : MonoBehaviour {
    BuildingMember teamMember;
    public float sensorRadius = 20;
    public float sensorMinDis = 2;
    public Transform focusEnemy;
    float changeMindTimer;
    Weapon weapon;
    WeaponBuilding building;
    SphereJoint jointBase;
    SphereJoint jointWeapon;
    public float bulletSpeedRate = 0.85f;
    float bulletSpeed;
    float lastFireTime;

    public float fireElapse = 3;
    void Awake() {
        building = transform.Find("Base").GetComponent<WeaponBuilding>();
        weapon = building.GetComponent<WeaponBuilding>().weapon.GetComponent<Weapon>();
        bulletSpeed = weapon.bulletSpeed*bulletSpeedRate;
        jointBase = building.GetComponent<SphereJoint>();
        jointWeapon = weapon.GetComponent<SphereJoint>();
        teamMember = GetComponent<BuildingMember>();
        transform.Find("Sphere").transform.localScale = new Vector3(sensorRadius, sensorRadius / 20, sensorRadius) * 2 / 3;
        // A random start in [0, 1) sets when the first search comes within the first second.
        changeMindTimer = Random.Range(0, 1f);
    }

    void OnDrawGizmosSelected() {
        if (!enabled)
            return;
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, sensorRadius);

    }
    void ChangeMind() {
        LayerMask mask = 1 << LayerMask.NameToLayer("Player");
        Collider[] hs = Physics.OverlapSphere(transform.position, sensorRadius,mask);

        float minDis = float.MaxValue;
        focusEnemy = null;
        foreach (Collider h in hs) {

            if (building.collider == h)
                continue;
            Transform bodyTrans = h.transform.parent;
            if (teamMember.team != bodyTrans.GetComponent<TeamMember>().team) {
                float dis = (building.transform.position - h.transform.position).magnitude;
                if (dis < sensorMinDis)
                    continue;
                if (dis < minDis) {
                    focusEnemy = h.transform;
                    minDis = dis;
                }
            }
        }


        if (focusEnemy) {
            float theta;
            // Uses the projectile range relation sin 2θ = d·g / v². The value is clamped to 1, so
            // out-of-range targets get 45 degrees. For example, d 10, g 9.81 and v 20 give 0.245,
            // so θ is about 7.1 degrees.
            float sin2Theta = minDis * -Physics.gravity.y / bulletSpeed / bulletSpeed;
            theta = Mathf.Asin(Mathf.Min(1, sin2Theta)) * Mathf.Rad2Deg / 2;
            jointWeapon.angle = new Vector3(theta, 0, 0);

            // Shots are fired only on a search step, so the gap between shots can exceed
            // fireElapse by up to about a second.
            if (lastFireTime > fireElapse) {
                lastFireTime = 0;
                weapon.Fire();
            }
        }
    }
    void FixedUpdate() {
        changeMindTimer += Time.fixedDeltaTime;
        if (changeMindTimer > 1) {
            changeMindTimer = 0;
            ChangeMind();
        }
        lastFireTime += Time.fixedDeltaTime;
        if (!focusEnemy)
            return;
        Vector3 direct = focusEnemy.position - weapon.transform.position;
        float deg = Vector3.Angle(Vector3.forward, direct);
        // Vector3.Angle is unsigned, so the sign of x decides on which side of 180 the yaw lands.
        if (direct.x < 0)
            jointBase.angle = new Vector3(0, 0, 180 + deg);
        else
            jointBase.angle = new Vector3(0, 0, 180 - deg);
 }
}
