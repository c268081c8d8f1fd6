using UnityEngine;

/// <summary>
/// Building parts are never cut off.
/// </summary>
public class BuildingBody : BodyObj {
	// Use this for initialization
	protected void Start () {
		base.Start ();
	}
	public override void OnCut(float d) {}
}
