/*
 * A lazily created singleton that holds the save data in one BECode tree. On first access it loads
 * savegame.besharp, or writes a file of default settings if none exists. Save writes the tree back
 * to the same path.
 */
using UnityEngine;
using BECodeLib;

public class GameSave {
	public BECode be;
	static GameSave instance;
	string file="savegame.besharp";
	
	public static GameSave Instance(){
		if(instance==null){
			instance=new GameSave();
			instance.be=new BECode();
			instance.OpenFile();
		}
		return instance;
	}
	private void OpenFile(){
		if(!System.IO.File.Exists(file)){
			be.AddNode<string>("root", "save");
			be.AddNode<int>("lang", 0);
			be.AddNode<string>("level", "");
			be.AddNode<string>("robot", "");
			be.AddNode<string>("name", "Player");
			be.AddNode<string>("password", "");
			be.AddNode<uint>("levelnum", 0);
			be.AddNode<uint>("maxlevel", 0);
			be.Save(file, false);
		}else{
			be.Load(file, false);
		}
	}
	public void Save(){
		be.Save(file, false); 
	}
}
