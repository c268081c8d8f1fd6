/*
 * A wall building whose width and height in cells are saved and loaded with it. Planting moves it
 * to the Default layer and stretches it over the cells.
 */
using UnityEngine;

public class WallTower : BuildingBase {
    public int width;
    public int height;
    public Vector3 defautScale;
    protected override void Start() {
        if (boolStart)
            return;
        base.Start();
        defautScale = transform.localScale;
    }
    public override void Plant() {
        base.Plant();
        gameObject.layer = LayerMask.NameToLayer("Default");
        Change();
    }
    public override void SaveOther(BECodeLib.BECode be) {
        be.AddNode("width", width);
        be.AddNode("height", height);
    }
    public override void LoadOther(BECodeLib.BECode be) {
        if (be.GetSon("width") != null) {
            be.Read(ref width);
            be.ToParent();
        }
        if (be.GetSon("height") != null) {
            be.Read(ref height);
            be.ToParent();
        }

    }

    public void Change() {
        Vector2 v = new Vector2();
        Vector2 pos = new Vector2();
        // A count of zero or more spans count+1 cells toward +x; a negative count spans |count|+1
        // cells toward -x, and the first cell stays in place. With scale 1, width 2 gives size 3
        // and centre 1, and width -2 gives size 3 and centre -1.
        if (width >= 0) {
            v.x = (width + 1) * defautScale.x;
            pos.x = v.x / 2 - 0.5f * defautScale.x;
        } else {
            v.x = -(width - 1) * defautScale.x;
            pos.x = -v.x / 2 + 0.5f * defautScale.x;
        }
        if (height >= 0) {
            v.y = (height + 1) * defautScale.y;
            pos.y = v.y / 2 - 0.5f * defautScale.y;
        } else {
            v.y = -(height - 1) * defautScale.y;
            pos.y = -v.y / 2 + 0.5f * defautScale.y;
        }

        // Height sets the y scale but moves the wall along local z.
        transform.localScale = new Vector3(v.x, v.y, defautScale.z);
        transform.localPosition = new Vector3(pos.x, 0, pos.y);
    }
}
