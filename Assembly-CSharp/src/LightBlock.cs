/*
 * A breakable block that carries a point light, saving and loading its colour and range alongside
 * the stone block's own data; breaking turns the light off and reset turns it back on.
 */
using UnityEngine;
using BECodeLib;
public class LightBlock : StoneBlock {
    public Light pointlight;//类的引用
  
    public Color lightcolor
    {
        get { return pointlight.color; }
        set {
            pointlight.color = value;	
			float max = Mathf.Max(Mathf.Max(value.r,value.g),value.b);
			// The material is tinted so its brightest channel is 1, e.g. (0.2, 0.4, 0.1) becomes
			// (0.5, 1, 0.25); black keeps its value, avoiding division by zero.
			renderer.material.color = max > 0 ? value/max : value;
			}
    }//属性	
	protected override void Start() {
		base.Start();
	}
    public override void SaveOther(BECode be)
    {	
		Vector3 vec = new Vector3(this.pointlight.color.r,this.pointlight.color.g,this.pointlight.color.b);
		be.AddNode<Vector3>("color", vec);
		be.AddNode<float>("dis", this.pointlight.range);
    }
    public override void LoadOther(BECode be)
    {
		Vector3 vec = Vector3.zero;
	   be.GetSon("color");
	   be.Read<Vector3>(out vec);
	   be.ToParent();
		
        this.lightcolor = new Color(vec.x,vec.y,vec.z);
       // A save without "dis" leaves the light's current range unchanged.
       if (be.GetSon("dis") != null)
		{
		   float v = 0;
			be.Read<float>(out v);
			be.ToParent();
			pointlight.range = v;
		}
    }
    public override GameObject Break()
    {
        GameObject go= base.Break();
        pointlight.enabled = false;
        return go;

    }
    public override void Reset()
    {
        // Only an inactive block is reset and gets its light re-enabled; an active one returns
        // untouched.
        if (this.gameObject.active)
        {
            return;
        }
        base.Reset();
        pointlight.enabled = true;
    }
}
