// The player's MeshImporter scene, the import tool's own: the Main Camera with MeshImporterUI and its folder
// browser FileDlg (shown when Import Directory is clicked), and "/Icons", where FileDlg finds its icons.
using UnityEngine;

public static partial class Scenes
{
	static void MeshImporterScene()
	{
		GameObject cam = MainCamera(new Vector3(0, 1, -10), Vector3.zero);
		cam.AddComponent<MeshImporterUI>();
		FileBrowser(cam);
		IconsObject();
	}
}
