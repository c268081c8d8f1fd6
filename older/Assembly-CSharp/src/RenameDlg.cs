/*
 * Text input dialog: Show sets the title and starting text, the text field edits content on each
 * pass, and OK closes the window and passes the edited text to cbOnOK. Cancel only closes it. It
 * uses window id 14, like QuestionDlg.
 */
using UnityEngine;

public class RenameDlg : MonoBehaviour {

    public delegate void CBOnOK(string content);

    public CBOnOK cbOnOK;
    string title;
    string content;

    public GUISkin skin;
    public void Show(string title, string content)
    {
        this.enabled = true;
        this.title = title;
        this.content = content;
    }
    public Rect[] rects;
    public Rect windowRect;
    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
        windowRect = GUI.Window(14, windowRect, WindowFunction, title);
    }

    void WindowFunction(int windowID)
    {

        // GUI.TextField returns the edited string, so it must be stored back into content on every
        // pass.
        content = GUI.TextField(rects[0], content);
        if (GUI.Button(rects[1], Lang.S(Lang.V.OK)))
        {
            this.enabled = false;
            cbOnOK(content);
        }
        if (GUI.Button(rects[2], Lang.S(Lang.V.Cancel)))
        {   
            this.enabled = false;
        }
    }
}
