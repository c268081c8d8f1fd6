/*
 * Drives the level editor's save, load and menu controls. Save and Load open the shared FileDlg on
 * the levels folder with the matching callback; saving writes the GroundPlane state into a BECode
 * tree rooted at "level", and loading passes the picked path to GroundPlane. The Menu button asks
 * through QuestionDlg before going back to the main menu scene.
 */
using UnityEngine;
public class NetEditorUI : MonoBehaviour
{
	public GUISkin globalSkin;
	public Rect[] rects=new Rect[2];
	void Awake()
	{
		CrossScene.Instance().state = CrossScene.State.LevelEditor;
	}
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		if(GUI.Button(rects[0],Lang.S(Lang.V.Save)))
		{
			FileDlg dlg = GetComponent<FileDlg>();
			dlg.cbOnOK = OnSaveLevel;
			GetComponent<FileDlg>().SetPath(Application.dataPath+"\\..\\levels",true);
		}
		if(GUI.Button(rects[1],Lang.S(Lang.V.Load)))
		{
			GroundPlane plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
			// A building that is still being placed is removed before a load.
			if(plane.creatingBuilding)
				Destroy(plane.creatingBuilding);
			FileDlg dlg = GetComponent<FileDlg>();
			dlg.cbOnOK = OnLoadLevel;
			GetComponent<FileDlg>().SetPath(Application.dataPath+"\\..\\levels",true);
		}
	}
	
	void OnSaveLevel(string path,string filename,string word)
	{
		// Same rule as robot saving: a typed name is required, and a picked file takes precedence
		// as the target path.
		if(word.Length<=0)
			return;
		
		BECodeLib.BECode be = new BECodeLib.BECode();
		be.AddNode("root","level");
		
		GameObject.Find("Plane").GetComponent<GroundPlane>().Save(be);
		string strFullFile;
		if(filename.Length>0)
			strFullFile = filename;
		else
			strFullFile = path+"\\"+word;
		be.Save(strFullFile,false);
		
		MD5Helper.Instance().ChangeFileName(strFullFile);
	}

	void OnLoadLevel(string path,string filename,string word)
	{
		if(filename.Length <= 0)
			return;

		GameObject.Find("Plane").GetComponent<GroundPlane>().Load(filename);
	}
	void Update()
	{
		if(Input.GetButtonDown("Menu"))
        {
            GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu),Lang.S(Lang.V.Back_to_Main_Menu));
            // The callback is set in the same frame as Show, before the OK button can be clicked.
            GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
        }
	}
	void OnMainMenu()
	{
		Application.LoadLevel("mainmenu");
	}

}
