/// <summary>
/// A melee weapon that only marks its object type as Axe on Start.
/// </summary>
public class Axe : MeleeObj {
	protected void Start () {
		base.Start ();
		objtype = GameObjType.Axe;
	}
}
