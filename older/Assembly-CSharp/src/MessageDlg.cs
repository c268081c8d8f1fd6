/*
 * Message box: Show stores a title and body and enables the component, OnGUI draws them inside
 * menuRect, and Close disables the component again, which stops the drawing.
 */
using UnityEngine;

public class MessageDlg : MonoBehaviour {
    public Rect menuRect;

    string title;
    string content;

    public GUISkin skin;
    public void Show(string title, string content)
    {
        this.enabled = true;
        this.title = title;
        this.content = content;
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
        GUI.Box(menuRect, title);

        // The label and the button are placed relative to menuRect, so moving the box moves them
        // too.
        Rect labelRect = new Rect(menuRect.x + 10, menuRect.y + 20, 480, 200);
        GUI.Label(labelRect, content);

        Rect yes = new Rect(menuRect.x + 200, menuRect.y + 240, 100, 50);
        if (GUI.Button(yes, Lang.S(Lang.V.Close)))
        {
            this.enabled = false;
        }
    }
}
