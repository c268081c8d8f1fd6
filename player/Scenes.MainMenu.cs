// The player's mainmenu scene: the Main Camera with MainMenu and its two dialogs, shown when their buttons are clicked.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenuScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 1, -10), Vector3.zero);
		MainMenu menu = cam.AddComponent<MainMenu>();
		menu.rects = new[]
		{
			R(392, 250, 240, 40), R(392, 346, 240, 40), R(392, 394, 240, 40), R(392, 490, 240, 40),
			R(392, 442, 240, 40), R(10, 740, 300, 20), R(700, 20, 200, 30), R(910, 20, 100, 30),
			R(700, 60, 200, 30), R(910, 60, 100, 30), R(392, 298, 240, 40),
		};
		RenameDlg rename = cam.AddComponent<RenameDlg>();
		rename.windowRect = R(362, 314, 300, 140);
		rename.rects = new[] { R(20, 40, 260, 30), R(20, 90, 120, 30), R(160, 90, 120, 30) };
		rename.enabled = false;
		AreaDlg area = cam.AddComponent<AreaDlg>();
		area.windowRect = R(362, 234, 300, 300);
		area.rects = new[] { R(10, 30, 280, 260), R(10, 40, 260, 34) };
		area.enabled = false;
	}
}
