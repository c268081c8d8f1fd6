/*
 * A core building: its range sphere pulls enemy robots toward it. It carries a life count that is
 * saved, raises points on load and is added to the BirthPoint in the Game state. The death of a
 * Red core in the Game state wins the game.
 */
using UnityEngine;
using BECodeLib;

public class CoreTower : BuildingBase {
    public uint lifeNum;
    protected BuildingMember buildingMember;

    /// <summary>
    /// Same guard as the base Start, so the BuildingMember lookup happens once.
    /// </summary>
    protected override void Start()
    {
        if (boolStart)
            return;

        base.Start();
        buildingMember = transform.parent.GetComponent<BuildingMember>();
    }

    public virtual void OnSphereTrigger(Collider other)
    {
        // Only colliders with a ShoulderObj count, and only if their parent has a RobotMember.
        ShoulderObj shoulder = other.GetComponent<ShoulderObj>();
        if (!shoulder)
            return;
        RobotMember robot = shoulder.transform.parent.GetComponent<RobotMember>();
        if (!robot)
            return;
        // Robots of the core's own team are ignored. Enemies with a RobotAI get this tower as
        // their focus.
        if (robot.team != buildingMember.team)
        {
            RobotAI ai = robot.GetComponent<RobotAI>();
            if(ai)
            {
                ai.focusCoreTower = transform;
                Debug.Log("attract enemy");
            }
        }
    }

    public override void Plant()
    {
        base.Plant();
        // The trigger sphere is switched on only after planting, so a preview does not attract
        // robots.
        transform.parent.Find("Sphere").GetComponent<CoreShereTrigger>().gameObject.active = true;
    }

    public override void SaveOther(BECode be)
    {
        be.AddNode("lifeNum", lifeNum);
    }
    public override void LoadOther(BECode be)
    {
        // The lifeNum node is optional; when absent, lifeNum and points stay unchanged.
        if (be.GetSon("lifeNum") != null)
        {
            be.Read(out lifeNum);
            be.ToParent();
            // Each life is worth 10 points: lifeNum 3 adds 30.
            points += (int)lifeNum * 10;
        }
    }

    public override void OnChangeBuilding()
    {
        if (CrossScene.Instance().state == CrossScene.State.Game)
            GameObject.Find("BirthPoint").GetComponent<BirthPoint>().lifeNum += lifeNum;
    }

    public override void OnDie()
    {
        base.OnDie();
        // Only the Red team core's death in the Game state ends the game with WinGame.
        if (CrossScene.Instance().state == CrossScene.State.Game)
            if (member.team == Team.Red)
            {
                GameObject.Find("Main Camera").GetComponent<GameUI>().WinGame();
            }
    }
}
