/*
 * Yes/no dialog window: Show sets the text and enables it, and OK and Cancel both disable it, with
 * OK also invoking cbOnOK. Callers assign cbOnOK right after Show, and it must be set before OK is
 * clicked.
 */
using UnityEngine;

public class QuestionDlg : MonoBehaviour {

    public delegate void CBOnOK();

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

    public Rect windowRect;
    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
        windowRect = GUI.Window(14, windowRect, WindowFunction, title);
    }

    void WindowFunction(int windowID)
    {
        Rect labelRect = new Rect(10, 20, 480, 200);
        GUI.Label(labelRect, content);

        Rect yes = new Rect(30, 100, 100, 50);
        if (GUI.Button(yes, Lang.S(Lang.V.OK)))
        {
            // The dialog is disabled before the callback runs, so a callback that calls Show again
            // is not undone.
            this.enabled = false;
            cbOnOK();
        }

        Rect no = new Rect(170, 100, 100, 50);
        if (GUI.Button(no, Lang.S(Lang.V.Cancel)))
        {
            this.enabled = false;
        }
    }
}
