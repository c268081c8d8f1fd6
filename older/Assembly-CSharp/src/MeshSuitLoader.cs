/*
 * Loads a named suit of textures, meshes and sub-meshes from a BECode file in the MeshSuit folder.
 * Suits are cached by file name in one shared loader, so a second request for the same name
 * returns the same object. Load reads the file's three groups in turn, texs, mesh and submesh. It
 * enters each child, reads its bytes and builds an asset named after the node.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshSuitLoader : ScriptableObject {
    static MeshSuitLoader instance;
    List<MeshSuit> suits = new List<MeshSuit>();

    public static MeshSuitLoader Instance() {
        if (!instance)
            instance = new MeshSuitLoader();
        return instance;
    }

    public MeshSuit Load(string filename)
    {
        // Keeps only the part after the last backslash, so a path and its bare file name share one
        // cache entry.
        filename = filename.Substring(filename.LastIndexOf("\\")+1);

        foreach (MeshSuit m in suits)
        {
            if (m.name == filename)
                return m;
        }

        MeshSuit ret = new MeshSuit();
        ret.name = filename;
        ret.textures = new List<Texture2D>();
        ret.meshes = new List<Mesh>();
        ret.subMeshes = new List<Mesh>();

        byte[] bs = null;
        BECodeLib.BECode be = new BECodeLib.BECode();
        be.Load("MeshSuit\\"+filename);

        be.FindNode("/texs");

        for (int i = 0; i < be.GetSonNum(); i++)
        {
            be.GetSon(i);
            string name = be.GetName();
            be.Read(ref bs);
            Texture2D t = new Texture2D(1, 1,TextureFormat.DXT5,true);
            t.LoadImage(bs);
            t.name = name;

            ret.textures.Add(t);
            // Each child is entered with GetSon and left with ToParent back to its group node, so
            // the next index is counted from the group again.
            be.ToParent("texs");
        }
        be.ToParent("root");
        be.FindNode("mesh");
        for (int i = 0; i < be.GetSonNum(); i++)
        {
            be.GetSon(i);
            be.Read(ref bs);
            Mesh m = MeshSerialize2.ReadMesh(bs);
            m.name = be.GetName();
            ret.meshes.Add(m);

            be.ToParent("mesh");
        }
        be.ToParent("root");
        be.FindNode("submesh");
        for (int i = 0; i < be.GetSonNum(); i++)
        {
            be.GetSon(i);
            be.Read(ref bs);
            Mesh m = MeshSerialize2.ReadMesh(bs);
            m.name = be.GetName();
            ret.subMeshes.Add(m);

            be.ToParent("submesh");
        } 
        // Cached only once filled, so a load that throws is tried again next time.
        suits.Add(ret);
        
        return ret;
    }

}
