/*
 * A body part that differs from BodyObj only by setting its type to Shield in Start.
 */
using UnityEngine;

public class Shield : BodyObj {

	public Shield()
	{

	}

	protected override void Start () {
		base.Start();
		objtype = GameObjType.Shield;
	}
}
