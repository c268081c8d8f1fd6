/*
 * Melee object that also records the team member that fired it.
 */
using UnityEngine;

public class BulletObj : MeleeObj
{
    public TeamMember teamMember;
}
