/*
 * Edits a light block: three sliders set its color channels from 0 to 1, and a fourth sets the
 * point light's range from 5 to 100.
 */
using UnityEngine;

    public class LightBlockUI : BlockUI {
        LightBlock lightBlock;

    public Rect[] rects2 = new Rect[8];

        void OnEnable(){
            lightBlock = GetComponent<LightBlock>();
        }


        protected override void WindowFunction(int windowID)
        {
            GUI.Label(rects2[0], Lang.S(Lang.V.R));
            GUI.Label(rects2[1], Lang.S(Lang.V.G));
            GUI.Label(rects2[2], Lang.S(Lang.V.B));
            GUI.Label(rects2[6], Lang.S(Lang.V.D));
            // Color is a struct, so the channels are changed on a copy that must be written back.
            // Alpha is kept as it was.
            Color lightcolor = lightBlock.lightcolor;
            lightcolor.r = GUI.HorizontalSlider(rects2[3], lightcolor.r, 0.0f, 1.0f);
            lightcolor.g = GUI.HorizontalSlider(rects2[4], lightcolor.g, 0.0f, 1.0f);
            lightcolor.b = GUI.HorizontalSlider(rects2[5], lightcolor.b, 0.0f, 1.0f);
            lightBlock.lightcolor = lightcolor;

            float range=GUI.HorizontalSlider(rects2[7], lightBlock.pointlight.range, 5, 100);
            // The range is written, and the light disabled and re-enabled, only when the slider
            // has moved.
            if (range != lightBlock.pointlight.range)
            {
                lightBlock.pointlight.range = range;
                lightBlock.pointlight.enabled=false;
                lightBlock.pointlight.enabled=true;
            }
            GUI.DragWindow();
        }
        
    }
