/*
 * A stone block that carries a point light. The light's colour and range are saved and loaded with
 * the block. The light goes off when the block breaks and comes back on when the block is reset.
 */
using UnityEngine;

public class LightBlock : StoneBlock {
    public Light pointlight;
    public Color lightcolor {
        get { return pointlight.color; }
        set {
            pointlight.color = value;
            // Scale the material colour so its largest channel is 1, e.g. (0.2, 0.4, 0.8) becomes
            // (0.25, 0.5, 1). An all-black colour stays black.
            float max = Mathf.Max(Mathf.Max(value.r, value.g), value.b);
            renderer.material.color = max > 0 ? value / max : value;
        }
    }
    protected override void Start() {
        base.Start();
    }
    public override void SaveOther(BECodeLib.BECode be) {
        Vector3 color = new Vector3(pointlight.color.r, pointlight.color.g, pointlight.color.b);
        be.AddNode("color", color);
        be.AddNode("dis", pointlight.range);
    }

    /// <summary>
    /// A missing "color" node leaves the colour black, and the setter still runs, so both the light
    /// and the material turn black. A missing "dis" node keeps the current range.
    /// </summary>
    public override void LoadOther(BECodeLib.BECode be) {
        Vector3 color = Vector3.zero;
        if (be.GetSon("color") != null) {
            be.Read(ref color);
            be.ToParent();
        }
        lightcolor = new Color(color.x, color.y, color.z);
        if (be.GetSon("dis") != null) {
            float f = 0;
            be.Read(ref f);
            be.ToParent();
            pointlight.range = f;
        }
    }
    public override GameObject Break() {
        GameObject g = base.Break();
        pointlight.enabled = false;
        return g;
    }
    /// <summary>
    /// Only an inactive, that is broken, block gets past this check, so the light is switched back
    /// on only after a break.
    /// </summary>
    public override void Reset() {
        if (gameObject.active)
            return;
        base.Reset();
        pointlight.enabled = true;
    }
}
