// The player's MeshImporter scene, the import tool's own: the Main Camera with MeshImporterUI and its folder
// browser FileDlg (shown when Import Directory is clicked), and "/Icons", where FileDlg finds its icons.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void MeshImporterScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 1, -10), Vector3.zero);
		cam.AddComponent<MeshImporterUI>();
		FileDlg dlg = cam.AddComponent<FileDlg>();
		dlg.windowRect = R(262, 134, 500, 500);
		dlg.rects = new[]
		{
			R(10, 25, 120, 30), R(140, 25, 40, 30), R(10, 65, 480, 330), R(0, 32, 300, 30),
			R(310, 32, 150, 30), R(10, 405, 480, 30), R(10, 450, 230, 36), R(260, 450, 230, 36),
		};
		dlg.enabled = false;
		Icons icons = new GameObject("Icons").AddComponent<Icons>();
		icons.icons = new List<Texture>();
		for (int i = 0; i <= (int)Icons.Index.Load; i++)
			icons.icons.Add(BlankTexture("icon" + i));
	}
}
