/*
 * Draws the main menu and saves the player's settings. Single player and multiplayer both load the
 * RobotSelect scene but leave a different initializer in CrossScene's cbOnCall, and only single
 * player marks this side as server. Name and network area changes go through RenameDlg and
 * AreaDlg, whose callbacks are OnRename and OnChangeArea. Language, name and area changes are
 * written into the GameSave tree and saved immediately.
 */
using UnityEngine;

    public class MainMenu : MonoBehaviour {
        public GUISkin skin;
        public GUISkin globalSkin;

	public Rect[] rects = new Rect[11];
		void Awake()
		{
			CrossScene.Instance().state = CrossScene.State.MainMenu;
		}
        void OnGUI()
        {
            GUIHelper.SetMatrix(skin);

            if (GUI.Button(rects[0], new GUIContent(Lang.S(Lang.V.multi_game),Lang.S(Lang.V.multigame_Desc))))
            {
                CrossScene.Instance().cbOnCall = CrossScene.Instance().InitRobotSelectNet;
                Application.LoadLevel("RobotSelect");
            }

            if (GUI.Button(rects[10], new GUIContent(Lang.S(Lang.V.single_game), Lang.S(Lang.V.single_game_Desc))))
            {
                CrossScene.Instance().isServer = true;
                CrossScene.Instance().cbOnCall = CrossScene.Instance().InitRobotSelect;
                Application.LoadLevel("RobotSelect");
            }
                        
            if (GUI.Button(rects[1], new GUIContent(Lang.S(Lang.V.robot_editor),Lang.S(Lang.V.robot_editor_Desc))))
			{
				Application.LoadLevel("RobotType");
			}
            if (GUI.Button(rects[2],new GUIContent(Lang.S(Lang.V.level_editor),Lang.S(Lang.V.level_editor_Desc))))
            {
                Application.LoadLevel("NetLevelEditor");
            }
            if (GUI.Button(rects[3], Lang.S(Lang.V.Quit)))
                    {
                        Application.Quit();
                    }
            if (GUI.Button(rects[4], new GUIContent(Lang.S(Lang.V.Language),Lang.S(Lang.V.Language_Desc))))
			{
                // Toggles between the two languages, so any type other than English switches to
                // English.
                if (Lang.Instance().type == Lang.LanguageType.English)
                    Lang.Instance().type = Lang.LanguageType.Chinese_Simplified;
                else
                    Lang.Instance().type = Lang.LanguageType.English;

                var be=GameSave.Instance().be;
                // The language is stored as its integer value under /lang.
                be.FindNode("/lang").SetObj((int)Lang.Instance().type);
                GameSave.Instance().Save();
                
            }

            GUI.contentColor = Color.white;
            GUI.Label(rects[5], "Roblade 0.6 patch30 beta");

            // The returned text is discarded, so these fields only display the name and area, and
            // changes go through the dialogs.
            GUI.TextField(rects[6], CrossScene.Instance().yourName);
            if (GUI.Button(rects[7], Lang.S(Lang.V.ChangeName)))
            {
                GetComponent<RenameDlg>().Show(Lang.S(Lang.V.ChangeName),CrossScene.Instance().yourName);
                GetComponent<RenameDlg>().cbOnOK = OnRename;
            }

            GUI.TextField(rects[8], Lang.S(CrossScene.Instance().area));
            if (GUI.Button(rects[9], Lang.S(Lang.V.NetArea)))
            {
                GetComponent<AreaDlg>().enabled=true;
                GetComponent<AreaDlg>().cbOnOK=OnChangeArea;
            }

            // Called last, so the tooltip of a button hovered this frame is already in
            // GUI.tooltip.
            GUIHelper.ShowToolTip();
        }

        void OnRename(string name)
        {
            // Empty names and names over 20 characters become "Player": a 25-character name is
            // stored as Player, while a 20-character one is kept.
            if (name.Length>20||name.Length==0)
                name="Player";
            CrossScene.Instance().yourName = name;
            var be = GameSave.Instance().be;
            be.FindNode("/name");
            be.focusNode.SetObj(name);
            GameSave.Instance().Save();
        }
        void OnChangeArea(Lang.V area)
        {
            CrossScene.Instance().area = area;
            var be = GameSave.Instance().be;
  
            be.FindNode("/netarea");
            // The area is stored as its integer value.
            be.focusNode.SetObj((int)area);
            GameSave.Instance().Save();
        }
    }
