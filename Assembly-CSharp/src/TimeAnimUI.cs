/*
 * Draws the animation editor window for the focused TimeAnim. It has buttons to play, delete the
 * focused frame, toggle super and bind a play key, plus a time bar where each keyframe is a small
 * button placed at its time. Clicking a frame poses the joints to it and focuses it. Dragging a
 * pressed frame other than the first moves its time between its neighbours, right-clicking deletes
 * a frame, and clicking empty bar adds a frame at the mouse time. In rects, index 4 is the time
 * bar and index 5 gives the frame button's size.
 */
using UnityEngine;
using System;

public class TimeAnimUI : MonoBehaviour {
	public TimeAnim focusAnim;
	Rect windowRect;
	
	int pressFrame = -1;
	public AnimFrame focusFrame;
	MainUI mainUI;
	Icons icons;
	
	public Rect[] rects;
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
		//判断焦点anim是否存在
		if(!focusAnim)
			return;
		
		GUIHelper.SetMatrix (skin);
		windowRect = GUI.Window((int)WindowID.TimeAnim,windowRect,WindowFunction, Lang.S (Lang.V.AnimEditor));
		GUIHelper.ShowToolTip ();
	}
	
	void WindowFunction(int windowID) 
	{
		//展示frames list
		if(!focusAnim)
		{
			return;
		}
		
		if(GUI.Button(rects[0],new GUIContent(icons.icons[(int)Icons.Index.Play],Lang.S (Lang.V.Play_Animation))))
		{
			focusAnim.Play();
		}
		if(GUI.Button(rects[1],new GUIContent(icons.icons[(int)Icons.Index.Delete],Lang.S (Lang.V.Delete))))
		{
			// The first frame can never be deleted.
			if(focusFrame!=focusAnim.frames[0])
                focusAnim.Delframe(focusFrame);
		}
		
		focusAnim.boolSuper=GUI.Toggle (rects[6], focusAnim.boolSuper,new GUIContent(Lang.S (Lang.V.Super),Lang.S (Lang.V.SuperDesc)));
		//设置键盘 to play this anim in game
		GUI.Label(rects[2],Lang.S (Lang.V.Key));
		if(GUI.Button(rects[3],new GUIContent(focusAnim.keyCode.ToString(),Lang.S(Lang.V.button_to_Play_this_anim_in_game))))
		{
			KeyCodeUI keyCodeUI= GameObject.Find("/Main Camera").GetComponent<KeyCodeUI>();
			// KeyCodeUI calls OnRecordKey with the chosen key.
			keyCodeUI.cbOnOK=OnRecordKey;
			keyCodeUI.enabled=true;
		}
		
		//计算根据时间长度计算帧的宽度
		float deltatime=rects[5].width/rects[4].width*focusAnim.maxTimeLen;
		
		GUI.skin=skin;
		if(Event.current.type==EventType.mouseDown)
		{
			// Each mouse press clears pressFrame, and the frame loop below sets it again if a
			// frame is hit. The time bar is handled later, so a press on a frame does not also add
			// a frame.
			pressFrame=-1;
		}
		
		//根据鼠标在时间轴上的位置决定关键帧的时间
		if(pressFrame>0 && Event.current.type==EventType.mouseDrag)
		{
			//update pos
			focusAnim.frames[pressFrame].time=(GUIHelper.GetMousePos().x
				-windowRect.x-(int)rects[4].xMin)/rects[4].width
				*focusAnim.maxTimeLen;
			
			//限制头尾（不能跟左右相距小于DeltaTime）
			focusAnim.frames[pressFrame].time
				=Mathf.Max(focusAnim.frames[pressFrame-1].time+deltatime,focusAnim.frames[pressFrame].time);
			
			if(pressFrame<focusAnim.frames.Count-1)
			{
				focusAnim.frames[pressFrame].time
					=Mathf.Min(focusAnim.frames[pressFrame+1].time-deltatime,focusAnim.frames[pressFrame].time);
			}
		}
		
		//选中不同的帧会change
		for(int i=0;i<focusAnim.frames.Count;i++)
		{
			//位置
			int buttonx=(int)(focusAnim.frames[i].time/focusAnim.maxTimeLen*rects[4].width)
				+(int)rects[4].xMin-(int)rects[5].width/2;//加上rects[4].x表示水平occur
			Rect rect=new Rect(buttonx,rects[5].yMin,rects[5].width,rects[5].height);
			
			//注册按下帧
			if(Event.current.type==EventType.mouseDown
				&& rect.Contains(Event.current.mousePosition))
			{
				pressFrame=i;
			}
			//改变skin
			String skinflag = "";
			if(focusFrame==focusAnim.frames[i])
			{
				skinflag="_Focus";
			}
			GUI.Label(rect,"",frameSkin.GetStyle("close" + skinflag));
			//注册单击
			if(GUI.Button(rect,""))
			{
				// Clicking a frame poses the joints to its recorded angles and focuses it.
				focusAnim.frames[i].ResetAllJointToRecord();
				focusFrame=focusAnim.frames[i];
			}
			GUI.color=Color.white;
			GUI.skin=GUIHelper.skin;
		}
		//右键删除
		if(Event.current.type==EventType.mouseDown&&Event.current.button==1)
		{
			// Only the first frame under the cursor is deleted, and never frame 0.
			for(int i=0;i<focusAnim.frames.Count;i++)
			{
				//位置
				int buttonx=(int)(focusAnim.frames[i].time/focusAnim.maxTimeLen*rects[4].width)
					+(int)rects[4].xMin-(int)rects[5].width/2;//加上rects[4].x表示水平occur
				Rect rect=new Rect(buttonx,rects[5].yMin,rects[5].width,rects[5].height);
				
				if(rect.Contains(Event.current.mousePosition)
					&& focusAnim.frames[i]!=focusAnim.frames[0])
				{
					GUI.skin=focusFrameSkin;
					GUI.Label(rect,"",frameSkin.GetStyle("close_Focus"));
					Message.OnSound(Lang.S(Lang.V.Delete),Message.SoundType.Delete);
					focusAnim.Delframe(focusAnim.frames[i]);
					break;
				}
			}
		}
		
		//没有按下帧，就创建关键帧
		GUI.skin=timeBarSkin;
		if(GUI.Button(rects[4],"")) 
		{
			if(pressFrame<0)
			{
				// The mouse x is made relative to the bar by subtracting the window and bar
				// offsets, then scaled to time in the same way as the button placement above.
				float time=(GUIHelper.GetMousePos().x-windowRect.x-rects[4].xMin)/rects[4].width*focusAnim.maxTimeLen;
				focusFrame=focusAnim.AddFrame(time);
				Message.OnSound(Lang.S(Lang.V.add_key_frame),Message.SoundType.add);
			}
		}
		
		
		GUI.DragWindow();
		
		
		// Inside the window function, event coordinates are window-local, so the test uses a
		// rectangle at the origin.
		Rect localWindowRect=new Rect(0,0,windowRect.width,windowRect.height);
		if(localWindowRect.Contains (Event.current.mousePosition))
		{
			GUIHelper.tooltip=GUI.tooltip;
		}
		
	}
	
	void OnRecordKey(KeyCode keycode)
	{
		focusAnim.keyCode=keycode;
		// The AnimSet rebuilds its key bindings after the key changes.
		focusAnim.animSet.ResetKeyAnims ();
	}
	
	//called in animset
	public void Show(TimeAnim anim)
	{
		// The animation must have at least one frame. Showing it poses the joints to the first
		// frame.
		focusAnim=anim;
		focusFrame=anim.frames[0];
		focusFrame.ResetAllJointToRecord();
	}
}
