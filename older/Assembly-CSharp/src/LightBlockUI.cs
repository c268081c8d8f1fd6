/*
 * Replaces the block window with sliders for the light's red, green and blue (0 to 1) and its
 * range (5 to 100), leaving out the base Turn button.
 */
using UnityEngine;

public class LightBlockUI : BlockUI {
	
	private LightBlock lightBlock;
	
	public Rect[] rects2 = new Rect[8] ;
	
	void OnEnable ()
	{
		lightBlock = GetComponent<LightBlock>();
	}
	
	protected override void WindowFunction (int windowID)
	{
		GUI.Label(rects2[0], Lang.S(Lang.V.R));
		GUI.Label(rects2[1], Lang.S(Lang.V.G));
		GUI.Label(rects2[2], Lang.S(Lang.V.B));
		GUI.Label(rects2[6], Lang.S(Lang.V.D));
		
		Color c = lightBlock.lightcolor;

		c.r = GUI.HorizontalSlider(rects2[3], c.r, 0f, 1f);
		c.g = GUI.HorizontalSlider(rects2[4], c.g, 0f, 1f);
		c.b = GUI.HorizontalSlider(rects2[5], c.b, 0f, 1f);

		lightBlock.lightcolor = c;

		float newRange = GUI.HorizontalSlider(rects2[7], lightBlock.pointlight.range, 5f, 100f);
		// Color is written back on every pass, but the range and the off-and-on toggle of the
		// light are applied only when the slider value changed.
		if (newRange != lightBlock.pointlight.range)
		{
			lightBlock.pointlight.range = newRange;
			lightBlock.pointlight.enabled = false;
			lightBlock.pointlight.enabled = true;
		}
		
		GUI.DragWindow();
	}
}
