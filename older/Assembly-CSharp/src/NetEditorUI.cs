/*
 * Level editor controls: Save and Load open the FileDlg on a levels folder next to the data path,
 * with OnSaveLevel or OnLoadLevel as the callback. The GroundPlane on Plane does the actual
 * writing and reading. Pressing Menu asks through QuestionDlg whether to return to the main menu.
 */
using UnityEngine;
using BECodeLib;

public class NetEditorUI : MonoBehaviour
{
    void Awake()
    {
        CrossScene.Instance().state = CrossScene.State.LevelEditor;
    }
    public GUISkin globalSkin;
    public Rect[] rects = new Rect[2];
    void OnGUI()
    {
 
        GUIHelper.SetMatrix();

        if (GUI.Button(rects[0], Lang.S(Lang.V.Save)))
        {
            FileDlg fileDlg = this.GetComponent<FileDlg>();
            fileDlg.cbOnOK = OnSaveLevel;
            this.GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\levels", true);

        }
      
        if (GUI.Button(rects[1], Lang.S(Lang.V.Load)))
        {

            GroundPlane plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
            // A building still being placed is destroyed before the load so that it is not left
            // over the loaded level.
            if (plane.creatingBuilding)
            {
                Destroy(plane.creatingBuilding);
            }

            FileDlg fileDlg = this.GetComponent<FileDlg>();
            fileDlg.cbOnOK = OnLoadLevel;
            this.GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\levels", true);

        }
    }

    private void OnSaveLevel(string path, string filename, string word)
    {
        if (word.Length <= 0)
            return;
        BECode be = new BECode();
        be.AddNode<string>("root", ("level"));

        GameObject.Find("Plane").GetComponent<GroundPlane>().Save(be);

        // As with robots, a selected existing file is overwritten; otherwise the path and the
        // typed word form the name.
        string strFullFile;
        if (filename.Length > 0)
        {
            strFullFile = filename;
        }
        else
        {
            strFullFile = path + "\\" + word;
        }
        be.Save(strFullFile);

        MD5Helper.Instance().ChangeFileName(strFullFile);
    }

    private void OnLoadLevel(string path, string filename, string word)
    {
        if (filename.Length <= 0)
            return;
        GameObject.Find("Plane").GetComponent<GroundPlane>().Load(filename);
    }

    void Update()
    {

        if (Input.GetButtonDown("Menu"))
        {
            GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu), Lang.S(Lang.V.Back_to_Main_Menu));
            // The callback is assigned in the same frame as Show, so it is set before OK can be
            // clicked.
            GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
        }
    }

    private void OnMainMenu()
    {
        Application.LoadLevel("mainmenu");
    }
}
