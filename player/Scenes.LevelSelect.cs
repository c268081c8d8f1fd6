// The player's LevelSelect scene: the Main Camera with SelectLevelUI, the file browser, DifficultDlg (off until
// Play), and EditorCamera orbiting the level's "/Plane", which shows the chosen level.
using UnityEngine;

public static partial class Scenes
{
	static void LevelSelectScene()
	{
		GameObject cam = MainCamera(new Vector3(15, 21.2f, 15), Vector3.zero);
		cam.AddComponent<SelectLevelUI>().rects = new[] { R(10, 10, 120, 40), R(874, 688, 120, 60), R(30, 688, 120, 60) };
		FileBrowser(cam);
		DifficultDlg difficulty = cam.AddComponent<DifficultDlg>();
		difficulty.enabled = false;
		difficulty.windowRect = R(312, 234, 400, 300);
		difficulty.rects = new[]
		{
			R(10, 40, 220, 30), R(240, 40, 140, 30), R(10, 90, 220, 30), R(240, 90, 140, 30),
			R(10, 140, 220, 30), R(240, 140, 140, 30), R(40, 230, 140, 40), R(220, 230, 140, 40),
		};
		GameObject plane = LevelPlane(false, false);
		OrbitPlane(cam, plane);
		IconsObject();
	}
}
