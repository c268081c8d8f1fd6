using UnityEngine;

/// <summary>
/// Uses BodyObj's behaviour without changes.
/// </summary>
public class Shield : BodyObj {

	public Shield()
	{

	}
}
