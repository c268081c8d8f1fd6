/*
 * Tower with two laser children, "westLazer" and "northLazer". SetTower points one laser at
 * another LazerTower of the same team, sizes its RaycastCollider to the distance and draws the
 * beam. With no such tower it turns the laser object off. FixedUpdate slides each enabled laser
 * along its local z.
 */
using UnityEngine;

public class LazerTower : BuildingBase
{

    public float moveDelta = 1f;

    LineRenderer westLazer, northLazer;
    Transform westTranform, northTransform;

	protected override void Start () 
	{
        if (boolStart)
            return;

        base.Start();
        westTranform= transform.Find("westLazer");
        westLazer = westTranform.GetComponent<LineRenderer>();
        northTransform = transform.Find("northLazer");
        northLazer = northTransform.GetComponent<LineRenderer>();
    }

    public override void OnChangeBuilding()
    {
        base.OnChangeBuilding();        
    }

    void SetTower(BuildingBase building, LineRenderer lazer, LazerTower tower)
    {
        tower = null;
        if (building != null)
        {
            tower = building.GetComponent<BuildingBase>() as LazerTower;
            // Only a LazerTower on the same team as this one gets a beam.
            if (tower && tower.transform.parent.GetComponent<BuildingMember>().team == member.team)
            {
                Quaternion rot1 = Quaternion.identity;
                // The laser is turned to face the target, then rotated −90 degrees about x before
                // its line is laid out.
                rot1.SetLookRotation(tower.transform.position - transform.position);
                Quaternion rot2 = Quaternion.AngleAxis(-90, Vector3.right);
                lazer.transform.rotation = rot1 * rot2;

                // The target's position in the laser's local space; its length is the distance the
                // collider must span.
                Vector3 localPos = lazer.transform.worldToLocalMatrix.MultiplyPoint(tower.transform.position);
                lazer.GetComponent<RaycastCollider>().length = localPos.magnitude;
                lazer.enabled = true;
                lazer.SetPosition(0, Vector3.zero);
                // MultiplyVector ignores translation, so the end point is the offset to the
                // target, drawn from the local origin.
                lazer.SetPosition(1, lazer.transform.worldToLocalMatrix.MultiplyVector(tower.transform.position - transform.position));
            }
            else
                tower = null;
        }
        // The laser object is active only when a matching tower was found.
        lazer.gameObject.active = tower != null;

    }

    void FixedUpdate()
    {
        // z follows sin(2t) * moveDelta + 1: with moveDelta 1 it swings between 0 and 2 about
        // every 3.14 seconds.
        Vector3 move = new Vector3(0, 0, Mathf.Sin(Time.time * 2) * moveDelta + 1);

        if (westLazer.enabled)
            westTranform.localPosition = move;
        if (northLazer.enabled)
            northTransform.localPosition = move;
    }
}
