/// <summary>
/// A melee object that carries the team member it belongs to; Arrow's FindBody returns that
/// member's transform.
/// </summary>
public class BulletObj : MeleeObj {
	public TeamMember teamMember;
}
