// The player's NetLevelEditor scene: the Main Camera with NetEditorUI, EditorCamera orbiting the plane, FileDlg and
// QuestionDlg (off until asked), the level's "/Plane" with its palette, and "/Icons" for the file dialog.
using UnityEngine;

public static partial class Scenes
{
	static void NetLevelEditorScene()
	{
		GameObject cam = MainCamera(new Vector3(15, 21.2f, 15), Vector3.zero);
		NetEditorUI ui = cam.AddComponent<NetEditorUI>();
		ui.rects = new[] { R(10, 10, 100, 30), R(120, 10, 100, 30) };
		GameObject plane = LevelPlane(false, true);
		OrbitPlane(cam, plane);
		FileBrowser(cam);
		QuestionDlg question = cam.AddComponent<QuestionDlg>();
		question.windowRect = R(262, 274, 500, 220);
		question.enabled = false;
		IconsObject();
	}
}
