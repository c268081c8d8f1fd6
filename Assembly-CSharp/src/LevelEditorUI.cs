/*
 * Adds Save and Load buttons to the level editor, plus a menu prompt for returning to the main
 * menu. Each button first points FileDlg's callback at OnSaveLevel or OnLoadLevel, then opens
 * FileDlg in file mode on the levels folder beside the data path. Those callbacks have the
 * GroundPlane write or read the level. Saving is offered only once the red team has a building.
 */
using System;
using UnityEngine;

    
    public class LevelEditorUI : MonoBehaviour {
        GroundPlane plane;
    public Rect[] rects = new Rect[3];
        void Awake()
        {
            plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
            CrossScene.Instance().state = CrossScene.State.LevelEditor;
        }
        
        void OnGUI()
        {
        GUIHelper.SetMatrix();
            if (plane.redTeamBuildingNum <= 0)
            {
            GUI.Box(rects[0], Lang.S(Lang.V.At_least_ONE_Buildling_at_left_side));
            }
            else

            {
            if (GUI.Button(rects[1], Lang.S(Lang.V.Save)))
                {
                    FileDlg dlg = GetComponent<FileDlg>();
                    dlg.cbOnOK = OnSaveLevel;
                GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\levels" , true);
                }
            }
        if (GUI.Button(rects[2], Lang.S(Lang.V.Load)))
                    {
                        var p = GameObject.Find("/Plane").GetComponent<GroundPlane>();
                if (p.creatingBuilding)
                {
                    // A building still being placed is destroyed before loading.
                    Destroy(p.creatingBuilding);
                }

                        FileDlg dlg = GetComponent<FileDlg>();
                        dlg.cbOnOK = OnLoadLevel;
                GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\levels", true);
                    }
        }

        //connected to fileselect ui
        void OnSaveLevel(string path, string filename, string word)
        {
        // A typed name is required; without one nothing is written.
        if (word.Length<=0)
            return;
            BECodeLib.BECode be = new BECodeLib.BECode();
            be.AddNode("root", "level");
				
            GameObject plane = GameObject.Find("Plane");
            plane.GetComponent<GroundPlane>().Save(be);
            // "map1" is saved as map1.besharp in the chosen folder. A name that already contains
            // .besharp anywhere is used unchanged.
            if (word.IndexOf(".besharp")>=0)
                be.Save(path + "\\" + word, false);
            else
                be.Save(path + "\\" +  word+".besharp", false);
        }

        void OnLoadLevel(string path, string filename, string word)
        {
            // FileDlg passes an empty filename when OK is pressed with nothing selected, so
            // loading needs a selected file.
            if (filename.Length <= 0)
                return;
            var plane = GameObject.Find("Plane").GetComponent<GroundPlane>();
            plane.Load(filename);
        }

        void Update()
        {
            if (Input.GetButtonDown("Menu"))
            {
                GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu), Lang.S(Lang.V.Back_to_Main_Menu));
                // The callback is set right after Show, so OK on the prompt loads the mainmenu
                // scene.
                GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
            }

        }

        void OnMainMenu()
        {
            Application.LoadLevel("mainmenu");	
        }
    }
