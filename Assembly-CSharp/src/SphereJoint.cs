/*
 * Drives a ConfigurableJoint's target rotation through a position-mode slerp spring and charges
 * the owning RobotMember's heat for each change. Start must run first: it finds or adds the joint,
 * sets the spring and looks up the RobotMember that angle and rotation later use. Setting rotation
 * adds heat in proportion to the angle turned and refuses the change once heat reaches 100.
 * Accepted changes also arm every MeleeObj that FindMelees collected. Relax, Freeze, DisFreeze,
 * SetEnable and OnRobotDie retune the spring and damper of the same slerp drive.
 */
using System.Collections.Generic;
using UnityEngine;

public class SphereJoint : MonoBehaviour
{
    protected ConfigurableJoint joint;
    protected RobotMember robotMember;
    private bool boolStart;
    private Vector3 m_MaxAngle;
    public int index;
    /// <summary>
    /// Stiffness while not relaxed; Relax(true) drops it to 100, one hundredth of this.
    /// </summary>
    private float spring = 10000f;

    /// <summary>
    /// Heat added per degree of target change.
    /// </summary>
    public float heatSpeed = 0.04f;

    public void Start()
    {
        if (!joint)
        {
            joint = GetComponent<ConfigurableJoint>();
        }
        var basicObj = GetComponent<BasicObj>();
        if (!joint)
        {
            joint = gameObject.AddComponent<ConfigurableJoint>();
            // A newly added joint attaches to the rigidbody of the parent's collider; an existing
            // joint keeps its connection.
            joint.connectedBody = basicObj.parent.collider.attachedRigidbody;
        }
        var jd = joint.slerpDrive;
        jd.mode = JointDriveMode.Position;
        jd.positionSpring = spring;
        joint.slerpDrive = jd;
        joint.rotationDriveMode = RotationDriveMode.Slerp;
        if (basicObj && basicObj.FindBody())
        {
            robotMember = basicObj.FindBody().GetComponent<RobotMember>();
        }
        boolStart = true;
    }

    public void Reset()
    {
        joint.anchor = Vector3.zero;
        joint.axis = Vector3.forward;
    }

    public Vector3 angle
    {
        set
        {
            if (!joint)
            {
                return;
            }
            // Euler degrees are routed through rotation, so the same heat rule applies.
            rotation = Quaternion.Euler(value);
        }
        get
        {
            if (!joint)
            {
                return Vector3.zero;
            }
            // Unity returns each component in 0 to 360, so a value set as -30 reads back as 330.
            return joint.targetRotation.eulerAngles;
        }
    }

    public Quaternion rotation
    {
        set
        {
            // An unchanged target costs no heat.
            if (value == joint.targetRotation)
            {
                return;
            }
            if (robotMember)
            {
                var angle = Mathf.Abs(Quaternion.Angle(joint.targetRotation, value));
                // Heat grows by heatSpeed per degree and is capped at 120. Starting from 98 with
                // the default 0.04, a 90 degree turn adds 3.6, giving 101.6.
                robotMember.heat = Mathf.Min(120, robotMember.heat + heatSpeed * angle);
                // At 100 or more the new target is dropped, although the heat has already been
                // added. Without a RobotMember no heat applies and every change is accepted.
                if (robotMember.heat >= 100)
                {
                    return;
                }

                foreach (var meleeObj in affectMelees)
                {
                    meleeObj.SetCanDamage();
                }
            }
            joint.targetRotation = value;
        }
        get
        {
            return joint.targetRotation;
        }
    }

    public Vector3 maxAngle => m_MaxAngle;

    private void OnGameObjectDelete()
    {
        // Tells the body's AnimSet to drop this joint.
        GetComponent<BasicObj>().FindBody().GetComponent<AnimSet>().NotifyDelJoint(this);
    }

    private void OnRobotDie()
    {
        // Zeroing the spring stops the joint from holding its target.
        if (joint)
        {
            var drive = joint.slerpDrive;
            drive.positionSpring = 0;
            joint.slerpDrive = drive;
        }
    }

    /// <summary>
    /// true locks the three linear axes and false frees them. Both branches zero the slerp spring,
    /// so the target rotation no longer pulls.
    /// </summary>
    public void SetEnable(bool b)
    {
        if (b)
        {
            joint.zMotion = ConfigurableJointMotion.Locked;
            joint.yMotion = ConfigurableJointMotion.Locked;
            joint.xMotion = ConfigurableJointMotion.Locked;
            var drive = joint.slerpDrive;
            drive.positionSpring = 0;
            joint.slerpDrive = drive;
        }
        else
        {
            joint.zMotion = ConfigurableJointMotion.Free;
            joint.yMotion = ConfigurableJointMotion.Free;
            joint.xMotion = ConfigurableJointMotion.Free;
            var drive = joint.slerpDrive;
            drive.positionSpring = 0;
            joint.slerpDrive = drive;
        }
    }

    private void OnFindJointAffactMelees()
    {
        FindMelees(GetComponent<BasicObj>());
    }

    /// <summary>
    /// Walks the whole BasicObj subtree. A node without a MeleeObj contributes its Scabbard's
    /// dragger's MeleeObj instead, and its sons are searched either way.
    /// </summary>
    private void FindMelees(BasicObj obj)
    {
        var m = obj.GetComponent<MeleeObj>();
        if (m)
        {
            affectMelees.Add(m);
        }
        else
        {
            var s = obj.GetComponent<Scabbard>();
            if (s)
            {
                affectMelees.Add(s.dragger.GetComponent<MeleeObj>());
            }
        }
        foreach (var sobj in obj.sons)
        {
            FindMelees(sobj);
        }
    }

    public void Relax(bool boolrelax)
    {
        var jd = joint.slerpDrive;
        if (boolrelax)
        {
            jd.positionSpring = 100;
        }
        else
        {
            jd.positionSpring = spring;
        }
        joint.slerpDrive = jd;
    }

    private List<MeleeObj> affectMelees = new List<MeleeObj>();

    public void ResetRigidBody(Rigidbody body)
    {
        joint.connectedBody = body;
    }

    public void Freeze()
    {
        var jd = joint.slerpDrive;
        // The damper is 20% of the spring at call time: 2000 at the full 10000, or 20 when
        // relaxed. A later Relax does not update it.
        jd.positionDamper = joint.slerpDrive.positionSpring * 0.2f;
        joint.slerpDrive = jd;
    }

    public void DisFreeze()
    {
        var jd = joint.slerpDrive;
        // 1% of the current spring, for example 100 at 10000.
        jd.positionDamper = joint.slerpDrive.positionSpring * 0.01f;
        joint.slerpDrive = jd;
    }

    private void OnNotifyChangeDensity()
    {
        var attachObj = GetComponent<AttachObj>();
        if (!attachObj || !attachObj.parent)
        {
            return;
        }

        var rb = attachObj.parent.collider.attachedRigidbody;
        if (rb.GetComponent<ShoulderObj>())
        {
            // The factor cancels the current mass, leaving this body at a twelfth of its parent's
            // mass: a parent of 24 gives 2. The other branch leaves it at half.
            collider.attachedRigidbody.mass *= rb.mass / collider.attachedRigidbody.mass / 12;
        }
        else
        {
            collider.attachedRigidbody.mass *= rb.mass / collider.attachedRigidbody.mass / 2;
        }
    }
}
