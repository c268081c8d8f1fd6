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
		GameObject plane = LevelPlane(false);
		EditorCamera orbit = cam.AddComponent<EditorCamera>();
		orbit.minDistance = 5;
		orbit.maxDistance = 100;
		orbit.distance = 30;
		orbit.speed = 10;
		orbit.rotation = new Vector2(45, -45);
		orbit.focus = plane.transform;
		cam.AddComponent<FileDlg>().enabled = false;
		cam.GetComponent<FileDlg>().windowRect = R(262, 134, 500, 480);
		cam.GetComponent<FileDlg>().rects = FileDlgRects();
		cam.AddComponent<QuestionDlg>().enabled = false;
		IconsObject();
	}

	// FileDlg's places: up, delete, the list, a row (its y is the row pitch), a row's open button, the name, OK, Cancel.
	static Rect[] FileDlgRects()
	{
		return new[]
		{
			R(10, 25, 150, 30), R(170, 25, 40, 30), R(10, 60, 480, 320), R(0, 30, 380, 28),
			R(385, 30, 80, 28), R(10, 390, 480, 30), R(10, 430, 230, 40), R(260, 430, 230, 40),
		};
	}

	// "/Icons": a blank texture in each slot the editors' buttons read (Icons.Index and the icons[n] the scripts use).
	static GameObject IconsObject()
	{
		var go = new GameObject("Icons");
		Icons icons = go.AddComponent<Icons>();
		icons.icons = new System.Collections.Generic.List<Texture>();
		for (int i = 0; i < 12; i++)
			icons.icons.Add(BlankTexture("Icon" + i));
		return go;
	}
}
