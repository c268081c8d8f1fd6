/*
 * Builds a mesh suit file from a chosen folder, using the PNG textures in the folder itself, every
 * file in its mesh subfolder, and the OBJ files in its submesh subfolder. A button opens the
 * FileDlg, and OnSelectFolder, run as its callback, gathers these files into one BECode tree under
 * root with texs, mesh and submesh groups. Meshes are parsed and serialized by SaveMesh. The tree
 * is saved as the folder name plus .besharp in a MeshSuit folder next to the data path.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using BECodeLib;

public class MeshImporterUI : MonoBehaviour
{
    public List<GameObject> physicObjs;

    void Start()
    {
        CrossScene.Instance();
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        Rect rect = new Rect(10, 200, 500, 160);
        GUI.Box(rect, "MeshImporter");

        Rect buttonRect = new Rect(30, 220, 150, 20);

        if (GUI.Button(buttonRect, "Import Directory"))
        {
            FileDlg fileDlg = this.GetComponent<FileDlg>();
            fileDlg.cbOnOK = OnSelectFolder;
            this.GetComponent<FileDlg>().SetPath("d:", false);
        }

        GUIHelper.ShowToolTip();
    }

    private void OnSelectFolder(string path, string filename, string word)
    {
        if (filename.Length <= 0)
            return;

        // The selected entry is used as the directory to scan.
        DirectoryInfo folder = new DirectoryInfo(filename);
        FileInfo[] files = folder.GetFiles();
        List<FileInfo> texFiles = new List<FileInfo>();
        foreach (FileInfo texfile in files)
        {
            if (texfile.Extension.ToLower() == ".png")
            {
                texFiles.Add(texfile);
                Debug.Log("find texure:" + texfile.Name);
            }
        }

        DirectoryInfo objFolder = new DirectoryInfo(filename + "\\mesh");
        files = objFolder.GetFiles();
        // Unlike the other two lists, the mesh subfolder is not filtered by extension, so every
        // file in it is handed to SaveMesh.
        List<FileInfo> objFiles = new List<FileInfo>();
        foreach (FileInfo objfile in files)
        {
            Debug.Log("find obj:" + objfile.Name);
            objFiles.Add(objfile);
        }

        objFolder = new DirectoryInfo(filename + "\\submesh");
        files = objFolder.GetFiles();
        List<FileInfo> submeshFiles = new List<FileInfo>();
        foreach (FileInfo objfile in files)
        {
            if (objfile.Extension.ToLower() == ".obj")
            {
                submeshFiles.Add(objfile);
                Debug.Log("find submesh:" + objfile.Name);
            }
        }

        BECode be = new BECode();
        be.AddNode<string>("root", ("meshsuit"));
        be.AddNode<string>("texs", "");

        // GetLastSon steps into the node just added, so the following AddNode calls become
        // children of texs; ToParent("root") climbs back before the next group is added.
        be.GetLastSon();
        foreach (FileInfo texFile in texFiles)
        {
            FileStream fs = new FileStream(texFile.FullName, FileMode.Open, FileAccess.Read);
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, (int)fs.Length);
            fs.Close();

            // A node name is the file name up to its first dot, e.g. "arm.diffuse.png" becomes
            // "arm", so two files with the same prefix give duplicate node names.
            string mainName = texFile.Name.Remove(texFile.Name.IndexOf("."));
            be.AddNode<byte[]>(mainName, buffer);
        }

        

        be.ToParent("root");
        
        be.AddNode<string>("mesh", "");

        be.GetLastSon();
        foreach (FileInfo objFile in objFiles)
        {
            // Split('.')[0] yields the same prefix as the Remove/IndexOf form used for textures
            // and submeshes.
            string mainName = objFile.Name.Split('.')[0];
            Debug.Log("mainName=" + mainName);
            SaveMesh(mainName, objFile.FullName, be);
        }

        be.ToParent("root");


        be.AddNode<string>("submesh", "");

        be.GetLastSon();
        foreach (FileInfo objFile in submeshFiles)
        {
            string mainName = objFile.Name.Remove(objFile.Name.IndexOf("."));
            Debug.Log("mainName=" + mainName);
            SaveMesh(mainName, objFile.FullName, be);
        }

        be.ToParent("root");

        // Save to besharp file. 
        be.Save(Application.dataPath + "\\..\\MeshSuit\\" + folder.Name + ".besharp");

        
    }

    /// <summary>
    /// Parses an OBJ file into a Mesh, serializes it to bytes and adds it as a node at the tree's
    /// current position, so the caller must position the tree first.
    /// </summary>
    public void SaveMesh(string name, string filename, BECode be)
    {
        Mesh mesh = objReaderCSharpV4.Instance().ReadFile(filename);
        byte[] buffer = MeshSerialize2.WriteMesh(mesh, true);
        be.AddNode<byte[]>(name, buffer);
    }
}
