/*
 * Draws an in-game menu window with a Back button that leaves the match and a Cancel button that
 * hides the menu.
 */
using UnityEngine;

    public class InGameMenu : MonoBehaviour
    {
        Rect windowRect = new Rect(50, 50, 200, 200);


        void OnGUI()
        {
            GUIHelper.SetMatrix();
            // Storing the returned rect keeps the position the player dragged the window to.
            windowRect = GUI.Window((int)WindowID.InGame, windowRect, WindowFunction, Lang.S(Lang.V.Game_Menu));
        }

        void WindowFunction(int windowID)
        {
            Rect r=new Rect(50, 50, 100, 40);
            if (GUI.Button(r,Lang.S(Lang.V.Back)))
            {
                // Back leaves the match through CrossScene without recording a result.
                CrossScene.Instance().OnHall();
            }
            Rect r2 = new Rect(50, 100, 100, 40);
            if (GUI.Button(r2, Lang.S(Lang.V.Cancel) ))
            {
                // With the component disabled, OnGUI stops running, so the window disappears.
                enabled = false;
            }
            GUI.DragWindow();
        }
    }
