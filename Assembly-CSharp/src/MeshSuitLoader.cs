/*
 * Loads a named mesh suit from a BECode file under MeshSuit, decoding each texture and mesh child
 * into a new MeshSuit. Every loaded suit is kept in a per-instance list, so a repeated request for
 * the same name returns the same object. The shared instance is created on the first call to
 * Instance().
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class MeshSuitLoader:ScriptableObject {
	static MeshSuitLoader instance;
	
	List<MeshSuit> suits=new List<MeshSuit>();

	public static MeshSuitLoader Instance(){
		if (!instance){
			instance=new MeshSuitLoader();
		}
		return instance;
	}
	
	public MeshSuit Load(string filename){
		// Only the part after the last backslash is used as the key and file name; with no
		// backslash LastIndexOf gives -1 and the whole string stays.
		filename=filename.Substring(filename.LastIndexOf("\\")+1);
		
		foreach (MeshSuit msuit in suits){
			if (msuit.name==filename){
				return msuit;
			}
		}
		
		MeshSuit ret=new MeshSuit();
		ret.name=filename;
		ret.textures=new List<Texture2D>();
		ret.meshes=new List<Mesh>();
		ret.subMeshes=new List<Mesh>();

		
		byte[] data;
		BECode bec=new BECode();
		bec.Load("MeshSuit\\"+filename,false);
		
		bec.FindNode("/texs");
		for (int i=0;i<bec.GetSonNum();i++){
			bec.GetSon(i);
			string tex_name=bec.GetName();
			bec.Read(out data);
			Texture2D texture=new Texture2D(1,1,TextureFormat.DXT5,true);
			texture.LoadImage(data);
			texture.name=tex_name;
			ret.textures.Add(texture);
			bec.ToParent("texs");
		}
		bec.ToParent("root");
		
		bec.FindNode("mesh");
		for (int i=0;i<bec.GetSonNum();i++){
			bec.GetSon(i);
			bec.Read(out data);
			Mesh mesh=MeshSerialize2.ReadMesh(data);
			mesh.name=bec.GetName();
			ret.meshes.Add(mesh);
			bec.ToParent("mesh");
		}
		bec.ToParent("root");
		// Cached only once filled, so a load that throws is tried again next time.
		suits.Add(ret);
		
		return ret;
	}
}
