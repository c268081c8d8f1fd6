/*
 * Shows a win or lose window whose OK button goes to the next level after a win, or back to level
 * selection after a loss. GameUI sets boolWin and enables this component.
 */
using UnityEngine;

    public class GameOverUI : MonoBehaviour
    {
        public Rect windowRect = new Rect (0,0, 500,200);
        public bool boolWin = true;

        public GUISkin skin;
	    void OnGUI ()
	    {
            GUIHelper.SetMatrix();
            windowRect=GUI.Window((int)WindowID.GameOver, windowRect, WindowFunction, boolWin==false?(Lang.S(Lang.V.You_Lose)):(Lang.S(Lang.V.You_Win)));
        }

        void WindowFunction(int windowID)
        {
            // The window body uses this component's skin, while OnGUI above set the shared
            // GUIHelper skin for the frame.
            GUIHelper.SetMatrix(skin);
            if (boolWin)
            {
                var r2 = new Rect(10, 20, 480, 100);
                GUI.Label(r2, Lang.S(Lang.V.You_win_Go_to_next_level));
            }
            else
            {
                var r1 = new Rect(10, 20, 480, 100);
                GUI.Label(r1, Lang.S(Lang.V.You_lose_try_again));
            }
            var r3 = new Rect(200, 150, 120, 50);
            if (GUI.Button(r3,  Lang.S(Lang.V.OK)))
            {
                if (boolWin)
                    CrossScene.Instance().OnSelectLevel();
                else
                    CrossScene.Instance().BackToSelectLevel();
            }
        }
    }
