/*
 * Packs a folder of textures and meshes into one BECode file. A button opens FileDlg, and
 * OnSelectFolder collects each .png in the chosen folder and each file in its "mesh" subfolder.
 * Textures are stored as raw bytes under a "texs" node, meshes are read by objReaderCSharpV4 and
 * serialized under a "mesh" node, and the result is saved in MeshSuit under the folder's name.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using BECodeLib;

public class MeshImporterUI : MonoBehaviour {


	public List<GameObject> physicObjs;	//store mesh_phy type object order of head,body,shoulder,hand

	
	void Start()
	{
		CrossScene.Instance();
	}
	void OnGUI () {
		GUIHelper.SetMatrix();
		FileDlg dlg;
		Rect rectHelpWindow = new Rect(10,200,500,160);
		GUI.Box(rectHelpWindow,"MeshImporter");
		Rect rectText = new Rect(30,220,150,20);
		if(GUI.Button(rectText,"Import Directory"))
		{
			dlg = GetComponent<FileDlg>();
			dlg.cbOnOK = OnSelectFolder;
			GetComponent<FileDlg>().SetPath(Application.dataPath+"\\..",false);
		}
		GUIHelper.ShowToolTip();
	}
	void OnSelectFolder(string path,string filename,string word)
	{
		if(filename.Length <= 0)
			return;
		
		DirectoryInfo dirInfo = new DirectoryInfo(filename);
		FileInfo[] files = dirInfo.GetFiles();
		List<FileInfo> texures = new List<FileInfo>();
		foreach(FileInfo file in files)
		{
			if(file.Extension.ToLower()==".png")
			{
				texures.Add(file);
				Debug.Log("find texure:"+file.Name);
			}
		}
		// The "mesh" subfolder has to exist, and every file in it is treated as a mesh, whatever
		// its extension.
		DirectoryInfo dirInfoMesh = new DirectoryInfo(filename+"\\mesh");
		files = dirInfoMesh.GetFiles();
		List<FileInfo> meshes = new List<FileInfo>();
		foreach(FileInfo file in files)
		{
			Debug.Log("find obj:"+file.Name);
			meshes.Add(file);
		}
		
		BECode be = new BECode();
		be.AddNode("root","meshsuit");
		
		be.AddNode("texs","");
		// GetLastSon moves the cursor into the node just added, so the AddNode calls that follow
		// become its children; ToParent("root") steps back out before the next group.
		be.GetLastSon();
		foreach(FileInfo file in texures){
			FileStream fs = new FileStream(file.FullName,FileMode.Open,FileAccess.Read);
			byte[] data = new byte[fs.Length];
			fs.Read(data,0,(int)fs.Length);
			fs.Close();
			// The node name is the file name up to its first dot, e.g. "metal.old.png" gives
			// "metal"; mesh names at 283 follow the same rule.
			string name = file.Name.Remove(file.Name.IndexOf("."));
			be.AddNode(name,data);
		}
		be.ToParent("root");
		//export the mesh
		be.AddNode("mesh","");
		be.GetLastSon();
		foreach(FileInfo file in meshes)
		{	
			string name = file.Name.Split('.')[0];
			Debug.Log("mainName="+name);
			SaveMesh(name,file.FullName,be);
		}
		be.ToParent("root");
		
		// A folder named "Tank" produces MeshSuit\Tank.besharp beside the Assets folder.
		be.Save(Application.dataPath+"\\..\\MeshSuit\\"+dirInfo.Name+".besharp",false);
	}

	public void SaveMesh(string name,string filename,BECode be)
	{
		Mesh mesh = objReaderCSharpV4.Instance().ReadFile(filename);
		byte[] data = MeshSerialize2.WriteMesh(mesh,true);
		be.AddNode(name,data);
	}
}
