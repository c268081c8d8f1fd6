/*
 * Draws the main menu on each GUI pass and sends the player to the robot selection, robot editor
 * or level editor scene, or quits. It also toggles the interface language between English and
 * Simplified Chinese, and it lets the player rename themselves. Both of those choices are written
 * into the GameSave tree and saved at once. Awake marks the shared CrossScene state as main menu
 * before any GUI is drawn.
 */
using UnityEngine;
using BECodeLib;

public class MainMenu : MonoBehaviour
{
    public GUISkin skin;
    public GUISkin globalSkin;

    void Awake()
    {
        CrossScene.Instance().state = CrossScene.State.MainMenu;
    }

    public Rect[] rects = new Rect[8];
    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);

        if( GUI.Button(rects[0], new GUIContent(Lang.S(Lang.V.multi_game), Lang.S(Lang.V.multigame_Desc))) )
        {
            // The callback is stored on CrossScene before LoadLevel, so it is already in place
            // when the RobotSelect scene starts.
            CrossScene.Instance().cbOnCall = CrossScene.Instance().InitRobotSelect;
            Application.LoadLevel("RobotSelect");
        }

        if( GUI.Button(rects[1], new GUIContent(Lang.S(Lang.V.robot_editor), Lang.S(Lang.V.robot_editor_Desc))) )
        {
            Application.LoadLevel("ManEditor");
        }

        if( GUI.Button(rects[2], new GUIContent(Lang.S(Lang.V.level_editor), Lang.S(Lang.V.level_editor_Desc))) )
        {
            Application.LoadLevel("NetLevelEditor");
        }

        if (GUI.Button(rects[3], Lang.S(Lang.V.Quit)))
        {
            Application.Quit();
        }

        if( GUI.Button(rects[4], new GUIContent(Lang.S(Lang.V.Language), Lang.S(Lang.V.Language_Desc))))
        {
            // Any language other than English switches to Chinese or back to English, and the
            // choice is stored under /lang as its int enum value.
            if(Lang.Instance().type == Lang.LanguageType.English)
            {
                Lang.Instance().type = Lang.LanguageType.Chinese_Simplified;
            }
            else
            {
                Lang.Instance().type = Lang.LanguageType.English;
            }
            GameSave.Instance().be.FindNode("/lang").SetObj<int>((int)Lang.Instance().type);
            GameSave.Instance().Save();
        }

        GUI.contentColor = Color.white;
        GUI.Label(rects[5], "Roblade 0.4 beta");

        // The returned text is discarded, so this field only displays the name; edits go through
        // the rename dialog.
        GUI.TextField(rects[6], CrossScene.Instance().yourName);
        if (GUI.Button(rects[7], Lang.S(Lang.V.ChangeName)))
        {
            // Show runs first and the OK callback is assigned in the same click, before the dialog
            // can report back.
            this.GetComponent<RenameDlg>().Show("Change Your Name", CrossScene.Instance().yourName);
            this.GetComponent<RenameDlg>().cbOnOK = OnRename;
        }

        // Handle display of tooltip. 
        GUIHelper.ShowToolTip();
    }

    private void OnRename(string name)
    {
        // Empty names and names over 20 characters fall back to "Player"; e.g. a 21-character name
        // is replaced, while a 20-character one is kept.
        if (name.Length > 20 || name.Length == 0)
        {
            name = "Player";
        }
        CrossScene.Instance().yourName = name;
        BECode be = GameSave.Instance().be;
            // FindNode moves the tree's focus to /name and the next line writes through focusNode,
            // so these two calls must stay in this order.
            be.FindNode("/name");
            be.focusNode.SetObj<string>(name);
        GameSave.Instance().Save();

    }
}
