/*
 * Building part that runs the base body setup but ignores cuts.
 */
using UnityEngine;

public class BuildingBody : BodyObj 
{
    protected void Start()
    {
        base.Start();
    }

    public override void OnCut (float d)
    {
    }
}
