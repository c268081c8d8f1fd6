/*
 * Makes a wall whose length in grid cells is set by width and height, which may be negative. Both
 * are saved to and loaded from BECode nodes. Plant and Change scale the wall from the scale cached
 * in Start and shift it so one end stays on the tower's own cell.
 */
using UnityEngine;

public class WallTower : BuildingBase {
    public int width;
    public int height;
    public Vector3 defautScale;
    protected override void Start()
    {
        if (this.boolStart)
            return;
        base.Start(); 
        // The base scale is cached once; Change always works from it, so resizing does not
        // compound.
        this.defautScale = transform.localScale;
    }
    
    public override void Plant()
    {
        base.Plant();
        // Only this object's layer is reset here, not its children's.
        this.gameObject.layer = LayerMask.NameToLayer("Default");
        this.Change();
    }
    
    public override void SaveOther(BECodeLib.BECode be)
    {
        be.AddNode<int>("width", this.width);
        be.AddNode<int>("height", this.height);
    }
    public override void LoadOther(BECodeLib.BECode be)
    {
        // Each value is read only when its node exists, so a missing node keeps the current value.
        // ToParent returns the cursor for the next lookup.
        if (be.GetSon("width") != null)
        {
            be.Read<int>(out this.width);
            be.ToParent();
        }
        
        if (be.GetSon("height") != null)
        {
            be.Read<int>(out this.height);
            be.ToParent();
        }
    }

    /// <summary>
    /// Example: with width 2 and base scale 1, the length is 3 and the centre is 1, covering
    /// -0.5..2.5; width -2 gives centre -1, covering -2.5..0.5. Height scales local Y but shifts
    /// local Z.
    /// </summary>
    public void Change()
    {
        Vector2 v = new Vector2();
        Vector2 pos;
        if (width >= 0)
        {
            v.x = (width+1) * this.defautScale.x;
            pos.x = v.x/ 2 - 0.5f*this.defautScale.x;
        }
        else
        {
            v.x = -(width - 1) * this.defautScale.x;
            pos.x = -v.x / 2 + 0.5f * this.defautScale.x;
        }

        if (height >= 0)
        {
            v.y = (height+1) * this.defautScale.y;
            pos.y = v.y / 2 - 0.5f * this.defautScale.y;
        }
        else
        {
            v.y = -(height - 1) * this.defautScale.y;
            pos.y = -v.y / 2 + 0.5f * this.defautScale.y;
        }
        transform.localScale = new Vector3(v.x,v.y,this.defautScale.z);
        transform.localPosition = new Vector3(pos.x, 0, pos.y);
    }
}
