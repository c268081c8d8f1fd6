/*
 * Drives a laser tower's two beams. SetTower aims a beam LineRenderer at another same-team
 * LazerTower, sets the beam's collider length to the distance and enables it; with no valid
 * partner the beam object is turned off. FixedUpdate swings each enabled beam along local Z.
 */
using UnityEngine;

public class LazerTower : BuildingBase
{
    LineRenderer westLazer;
    LineRenderer northLazer;
    Transform westTranform;
    Transform northTransform;
    public float moveDelta = 1;
    protected override void Start()
    {
        if (this.boolStart)
            return;
        base.Start();
        westTranform = transform.Find("westLazer");
        westLazer = westTranform.GetComponent<LineRenderer>();

        northTransform = transform.Find("northLazer");
        northLazer = northTransform.GetComponent<LineRenderer>();
    }

    public override void OnChangeBuilding()
    {
        base.OnChangeBuilding();
        
       
    }

    /// <summary>
    /// The look rotation toward the partner is followed by -90 degrees about X to match the beam
    /// model's axis. Both the collider length and the line end are then worked out in the beam's
    /// local space.
    /// </summary>
    void SetTower(BuildingBase building, LineRenderer lazer, LazerTower tower)
    {
        tower = null;
        if (building)
        {
            tower = building.GetComponent<BuildingBase>() as LazerTower;
            if (tower && tower.transform.parent.GetComponent<BuildingMember>().team == member.team)
            {
                Quaternion rot1 = Quaternion.identity;

                rot1.SetLookRotation(tower.transform.position - this.transform.position);
                Quaternion rot2 = Quaternion.AngleAxis(-90, Vector3.right);
                lazer.transform.rotation = rot1 * rot2;
                Vector3 v = lazer.transform.worldToLocalMatrix.MultiplyPoint(tower.transform.position);

                lazer.GetComponent<RaycastCollider>().length = v.magnitude;

                lazer.renderer.enabled = true;
                lazer.SetPosition(0, Vector3.zero);
                lazer.SetPosition(1, lazer.transform.worldToLocalMatrix.MultiplyVector(tower.transform.position - this.transform.position));
            }
            else
                tower = null;
        }
        lazer.gameObject.active = tower != null;
    }

	// Update is called once per frame
	void FixedUpdate () {
        

        // Local Z oscillates between 1-moveDelta and 1+moveDelta with a period of about 3.14 s;
        // with the default 1 that is 0 to 2.
        Vector3 v = new Vector3(0,0,Mathf.Sin(Time.time*2)*moveDelta + 1);
        if (westLazer.enabled)
        {
           
            westTranform.localPosition = v;
        }

        if (northLazer.enabled)
        {
            northTransform.localPosition = v;
        }
	}
}
