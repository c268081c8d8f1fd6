/*
 * Draws the animations window: buttons to add an anim, delete or rename the one focused in
 * TimeAnimUI, and a scrolling list of all anims where clicking one focuses it. Renaming opens the
 * RenameDlg on the main camera and applies the new name through OnRename.
 */
using UnityEngine;

public class AnimSetUI : MonoBehaviour
{
	Icons icons;
	public GUISkin skin;
	public Rect windowRect;
	public Rect[] rects;
	
	Vector2 scrollPosition;
	
	AnimSet animSet = null;
	TimeAnimUI timeAnimUI = null;
	TimeAnim renameAnim = null;
	
	void Start()
	{
		animSet = GetComponent<AnimSet>();
		timeAnimUI = GetComponent<TimeAnimUI>();
		icons = GameObject.Find("/Icons").GetComponent<Icons>();
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix( skin );

		windowRect = GUI.Window((int)WindowID.Anims, windowRect, WindowFunction, Lang.S(Lang.V.Animations) );
		
		GUIHelper.ShowToolTip();
	}
	
	void WindowFunction(int windowID)
	{	
		// 添加
		if( GUI.Button( rects[0], new GUIContent(icons.icons[(int)Icons.Index.Add_Animation], Lang.S(Lang.V.Add_Animation) ) ) )
		{
			animSet.AddAnim();
		}
		// 删除
		if( GUI.Button( rects[1], new GUIContent(icons.icons[(int)Icons.Index.Delete], Lang.S(Lang.V.Delete) )) )
		{
			animSet.DelAnim(timeAnimUI.focusAnim);
		}
		// 重命名
		if( GUI.Button( rects[4], new GUIContent(icons.icons[(int)Icons.Index.ChangeName], Lang.S(Lang.V.ChangeName) )) )
		{
			GameObject.Find("Main Camera").GetComponent<RenameDlg> ().Show(Lang.S(Lang.V.ChangeName), timeAnimUI.focusAnim.name );
			// The callback renames the anim the dialog was opened for, even if another gets focus.
			renameAnim = timeAnimUI.focusAnim;
			GameObject.Find("Main Camera").GetComponent<RenameDlg>().cbOnOK = OnRename;
		}
		
		// rects[3].yMin serves both as the row spacing and, multiplied by the anim count, as the
		// scrolled content height.
		scrollPosition = GUI.BeginScrollView(rects[2], scrollPosition, new Rect(0, 0, 1, animSet.timeAnims.Count * rects[3].yMin ) );
		int num = 0;
		foreach( TimeAnim anim in animSet.timeAnims )
		{	
			Rect rt = new Rect( rects[3].xMin, rects[3].yMin * num, rects[3].width, rects[3].height );
			
			// The focused anim is drawn as a plain box, so it cannot be clicked again.
			if( timeAnimUI.focusAnim == anim )
			{
				GUI.Box(rt, anim.name);
			}
			else if( GUI.Button ( rt, anim.name ) )
			{
				timeAnimUI.Show( anim );
			}
			num++;
		}
		GUI.EndScrollView();
		GUI.DragWindow();


		// The rect starts at 0,0 because mouse positions inside the window function are
		// window-local, so the tooltip is passed on only while the pointer is over this window.
		Rect rect = new Rect( 0,0,windowRect.width,windowRect.height);
		if( rect.Contains(Event.current.mousePosition) )
		{
			GUIHelper.tooltip = GUI.tooltip;
		}
	}

	void OnRename( string name )
	{
		renameAnim.name = name;
	}
}
