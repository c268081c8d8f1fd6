using UnityEngine;
using BECodeLib;

public class Shield : BodyObj {
	// Use this for initialization
	protected override void Start () {
		base.Start();
		// This is set after base.Start, so collision routing treats the object as a Shield.
		objtype = GameObjType.Shield;
	}
}
