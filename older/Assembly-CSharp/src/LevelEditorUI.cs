/*
 * Editor controls for a level: Save is offered only once the plane counts a red-team building, and
 * Save and Load both open the FileDlg on the levels folder beside the data folder with their own
 * callback. Menu asks through QuestionDlg before loading the main menu.
 */
using UnityEngine;

public class LevelEditorUI : MonoBehaviour {
	
	private GroundPlane plane;
	
	public Rect[] rects = new Rect[3];

	void Awake ()
	{
		plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
		CrossScene.Instance().state = CrossScene.State.LevelEditor;
	}
	
	void OnGUI()
	{
	
		GUIHelper.SetMatrix();
		
		if(plane.redTeamBuildingNum <= 0)
		{
			GUI.Box(rects[0], Lang.S(Lang.V.At_least_ONE_Buildling_at_left_side));
		}
		else if(GUI.Button(rects[1], Lang.S(Lang.V.Save)))
		{
			FileDlg f = GetComponent<FileDlg>();
			
			f.cbOnOK = OnSaveLevel;
			
			GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\levels", true);
		}
		
		if(GUI.Button(rects[2], Lang.S(Lang.V.Load)))
		{
		
			GroundPlane plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
			
			// A building still being placed is removed before the dialog opens.
			if(plane.creatingBuilding)
			{
				Destroy(plane.creatingBuilding);
			}
					
			FileDlg f = GetComponent<FileDlg>();
			
			f.cbOnOK = OnLoadLevel;
			
			GetComponent<FileDlg>().SetPath(Application.dataPath + "\\..\\levels", true);
		}
	}
	
	void OnSaveLevel(string path, string filename, string word)
	{
		// Saving uses the typed name, not the selected file; an empty name saves nothing, and
		// ".besharp" is added unless the name already contains it, so "map" becomes "map.besharp".
		if(word.Length <=0 ) return ;
		
		BECodeLib.BECode be = new BECodeLib.BECode();
		
		be.AddNode<string>("root", "level");
		
		GameObject.Find("Plane").GetComponent<GroundPlane>().Save(be);
		
		if(word.IndexOf(".besharp")>=0)
		{
			be.Save(path +"\\" + word, false);
		}
		else
		{
			be.Save(path + "\\" + word + ".besharp", false) ;
		}
	}
	
	void OnLoadLevel(string path, string filename, string word)
	{
		// Loads the selected file's full path; with nothing selected FileDlg passes an empty
		// string and nothing loads.
		if(filename.Length <= 0) return ;

		GameObject.Find("Plane").GetComponent<GroundPlane>().Load(filename);
	}
	
	void Update()
	{
		if(Input.GetButtonDown("Menu"))
		{
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu),
				Lang.S(Lang.V.Back_to_Main_Menu));
			
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
		}
	}

	void OnMainMenu()
	{
		Application.LoadLevel("mainmenu");
	}
}
