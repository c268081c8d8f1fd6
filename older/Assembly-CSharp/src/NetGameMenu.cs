/*
 * In-game menu window. Back disconnects and returns to the hall, Cancel hides the window, and
 * Suicide kills the body held in NetBirthPoint.focusBody. Cancel and Suicide also disable this
 * component, which closes the window.
 */
using UnityEngine;


 
public class NetGameMenu : MonoBehaviour {
    void Awake()
    {
        CrossScene.Instance().state = CrossScene.State.Game;
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        windowRect = GUI.Window(13, windowRect, WindowFunction, Lang.S(Lang.V.Game_Menu));
    }

    void WindowFunction(int windowID)
    {
        Rect back = new Rect(50, 50, 100, 40);
        if (GUI.Button(back, Lang.S(Lang.V.Back)))
        {
            Network.Disconnect();
            CrossScene.Instance().OnHall();
        }

        Rect cancel = new Rect(50, 100, 100, 40);
        if (GUI.Button(cancel, Lang.S(Lang.V.Cancel)))
        {
            this.enabled = false;
        }


        Rect suicide = new Rect(50, 200, 100, 40);
        if (GUI.Button(suicide, new GUIContent(Lang.S(Lang.V.Suicide), Lang.S(Lang.V.SuicideDesc))))
        {
            // Very nasty hack. Don't mind it. 
            NetBirthPoint.focusBody.GetComponent<RobotMember>().Suicide();
            this.enabled = false;
        }

        // DragWindow comes last so that the buttons above get their clicks before the window
        // claims drags.
        GUI.DragWindow();
    }

    public Rect windowRect;
}
