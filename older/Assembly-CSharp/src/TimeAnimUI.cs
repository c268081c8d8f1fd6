/*
 * An IMGUI window for editing the focused TimeAnim. Its buttons play the animation, delete the
 * selected frame, toggle super and pick a key through KeyCodeUI. A time bar maps maxTimeLen
 * seconds onto the width of rects[4]. Each frame is drawn as a rects[5]-sized button at its time:
 * clicking it selects and poses that frame, dragging shifts its time, and clicking the bar adds a
 * frame at the mouse. pressFrame carries the dragged frame's index from one GUI event to the next.
 */
using UnityEngine;

public class TimeAnimUI : MonoBehaviour
{
    public TimeAnim focusAnim;
    Rect windowRect;
    /// <summary>
    /// 记录所按下的帧的id
    /// </summary>
    int pressFrame = -1;
    /// Button:播放、删除帧  Label:key  Button:显示key  时间轴  帧  Toggle:绝招
    public Rect[] rects;
    public AnimFrame focusFrame;
    MainUI mainUI;
    Icons icons;
    public GUISkin frameSkin;
    public GUISkin focusFrameSkin;
    public GUISkin skin;
    public GUISkin timeBarSkin;
    void Start()
    {
        icons = GameObject.Find("/Icons").GetComponent<Icons>();
    }
    void OnGUI()
    {
        //标准UISet
        if (!focusAnim)
            return;
        GUIHelper.SetMatrix(skin);
        windowRect = GUI.Window(2, windowRect, WindowFunction, Lang.S(Lang.V.AnimEditor));

        GUIHelper.ShowToolTip();
    }
    void WindowFunction(int windowID)
    {
        if (!focusAnim)
            return;
        if (GUI.Button(rects[0],new GUIContent(icons.icons[(int)Icons.pic.Play],Lang.S(Lang.V.Play_Animation))))
        {
            focusAnim.Play();
        }
        if (GUI.Button(rects[1], new GUIContent(icons.icons[(int)Icons.pic.Delete], Lang.S(Lang.V.Delete))))
        {
            //0不能删
            if (focusFrame != focusAnim.frames[0])
                focusAnim.Delframe(focusFrame);
        }
        focusAnim.boolSuper = GUI.Toggle(rects[6], focusAnim.boolSuper,new GUIContent( Lang.S(Lang.V.Super),Lang.S(Lang.V.SuperDesc)));
        GUI.Label(rects[2], Lang.S(Lang.V.Key));
        if (GUI.Button(rects[3], new GUIContent(focusAnim.keyCode.ToString(), Lang.S(Lang.V.button_to_Play_this_anim_in_game))))
        {
            KeyCodeUI k = GameObject.Find("/CreatingObjs").GetComponent<KeyCodeUI>();
            k.cbOnOK = OnRecordKey;
            k.enabled = true;
        }
        // This is the smallest gap between frames, equal to the seconds one frame button covers. A
        // 20 px button on a 400 px bar with a 5 s maximum gives 0.25 s.
        float marginMin=rects[5].width/rects[4].width*focusAnim.maxTimeLen;
		GUI.skin = skin;
        // This is captured before mouse-up clears pressFrame, so the release that ends a drag does
        // not also add a frame on the bar.
        bool boolFirstFrame = pressFrame < 0;
        if (Event.current.type == EventType.mouseUp)
            pressFrame = -1;

        // Frame 0 is excluded from dragging, so the first frame keeps its time.
        if (pressFrame > 0 && Event.current.type == EventType.MouseDrag)
        {
            // The mouse x is shifted into bar-relative pixels and scaled to seconds. It is then
            // clamped so the frame stays at least marginMin after its predecessor and before its
            // successor.
            focusAnim.frames[pressFrame].time = (GUIHelper.GetMousePos().x - windowRect.x - (int)rects[4].xMin) / rects[4].width * focusAnim.maxTimeLen;
            focusAnim.frames[pressFrame].time = Mathf.Max(focusAnim.frames[pressFrame-1].time + marginMin, focusAnim.frames[pressFrame].time);
            if(pressFrame<focusAnim.frames.Count-1)
                focusAnim.frames[pressFrame].time = Mathf.Min(focusAnim.frames[pressFrame+1].time - marginMin, focusAnim.frames[pressFrame].time);
        }
        for (int i = 0; i < focusAnim.frames.Count; ++i)
        {
            // The button is centred on the frame's time by subtracting half the button width.
            int posx = (int)(focusAnim.frames[i].time / focusAnim.maxTimeLen * rects[4].width) + (int)rects[4].xMin-(int)rects[5].width/2;
            Rect r = new Rect(posx, rects[5].yMin, rects[5].width, rects[5].height);
            // The press is recorded before the button handles the event, so a drag can start on
            // any frame.
            if (Event.current.type == EventType.MouseDown && r.Contains(Event.current.mousePosition))
                pressFrame = i;
            if (focusFrame == focusAnim.frames[i])
            {
                GUI.skin = focusFrameSkin;
            }
            else
            {
                GUI.skin = frameSkin;
            }
            if (GUI.Button(r, ""))
            {
                focusAnim.frames[i].ResetAllJointToRecord();
                focusFrame = focusAnim.frames[i];
            }
            GUI.color = Color.white;
            GUI.skin =GUIHelper.skin;
        }
        GUI.skin = timeBarSkin;
        if (GUI.Button(rects[4], ""))
        {
            if (boolFirstFrame)//不能在拖动帧的时候创建新帧
            {
                // A time past maxTimeLen is possible here only if the bar extends beyond its rect.
                // AddFrame keeps the list sorted.
                float newtime = (GUIHelper.GetMousePos().x - windowRect.x - rects[4].xMin) / rects[4].width * focusAnim.maxTimeLen;
                focusFrame = focusAnim.AddFrame(newtime);
            }
        }
        GUI.DragWindow();
        //更换tip
        Rect localWindowRect = new Rect(0, 0, windowRect.width, windowRect.height);
        if (localWindowRect.Contains(Event.current.mousePosition))
            GUIHelper.tooltip = GUI.tooltip;
    }
    void OnRecordKey(KeyCode keycode)
    {
        focusAnim.keyCode = keycode;
        // AnimSet is told to rebuild its key bindings after the key changes.
        focusAnim.animSet.ResetKeyAnims();
    }
    public void Show(TimeAnim anim)
    {
        focusAnim = anim;
        // The first frame is selected and posed, so the animation needs at least one frame.
        focusFrame = anim.frames[0];
        focusFrame.ResetAllJointToRecord();
    }
}
