/*
 * Heals the nearest damaged teammate within sensorRadius and draws a line to it. FixedUpdate
 * counts time and picks a target again once more than a second has passed. Between picks it heals
 * the kept target every physics step.
 */
using UnityEngine;

public class CureTower : BuildingBase {
    public float sensorRadius = 10f;
    BuildingMember teamMember;
    /// <summary>
    /// A fraction of maxHealth per second: with maxHealth 100, each second adds about 3 health.
    /// </summary>
    float cureRate = 0.03f;

    LineRenderer line;
    Transform sphere;

    Collider focusCollider;
    TeamMember focusMember;
    Transform focusTransform;
    float changeMindTimer;


	protected override void Start () 
	{
        if (boolStart)
            return;

        base.Start();
        teamMember = transform.parent.GetComponent<BuildingMember>();        
        line = GetComponent<LineRenderer>();       
        Transform sphere = transform.parent.Find("Sphere").transform;
        // The sphere is flattened to a twentieth of the radius in y and scaled by 2/3: radius 10
        // gives (6.67, 0.33, 6.67).
        Vector3 scale = new Vector3(sensorRadius, sensorRadius / 20f, sensorRadius);
        sphere.localScale = scale * 2f / 3f;
	}
    
    public override void Plant()
    {
        base.Plant();
    }

    void OnDrawGizmosSelected()
    {
        if (!enabled)
            return;
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, sensorRadius);
    }

    void ChangeMind()
    {
        // Only Player-layer colliders are found; planting moves buildings onto that layer.
        LayerMask mask = 1 << LayerMask.NameToLayer("Player");
        Collider[] colliders = Physics.OverlapSphere(transform.position, sensorRadius, mask);
        focusTransform = null;
        float dist = float.MaxValue;
        foreach (Collider col in colliders)
        {
            // The tower's own collider also lies on the Player layer and is skipped.
            if (collider == col)
                continue;
            Transform p = col.transform.parent;
            // The TeamMember is read from each collider's parent.
            TeamMember tm = p.GetComponent<TeamMember>();
            // Only same-team members below full health qualify; the nearest wins.
            if (teamMember.team == tm.team && tm.health < tm.maxHealth)
            {
                float d = (transform.position - col.transform.position).magnitude;
                if (d < dist)
                {
                    focusTransform = col.transform;
                    focusMember = tm;

                    dist = d;
                }
            }
        }
    }

    void FixedUpdate()
    {
        changeMindTimer += Time.fixedDeltaTime;

        // The timer resets once it passes one second, so targets change at most about once per
        // second.
        if (changeMindTimer > 1.0f)
        {
            changeMindTimer = 0f;
            ChangeMind();
        }

        // A destroyed target compares as false, which turns the line off.
        if (focusTransform)
        {
            line.enabled = true;
            line.SetPosition(0, transform.position);
            line.SetPosition(1, focusTransform.position);

            focusMember.health += cureRate * focusMember.maxHealth * Time.fixedDeltaTime;
        }
        else
        {
            line.enabled = false;
        }                
    }
}
