/*
 * Lazily creates one shared save store that loads savegame.besharp, or writes a new one with
 * default entries when the file is missing. Save writes the current values back.
 */
using UnityEngine;
using System.IO;

public class GameSave {
  static GameSave instance;
  string file="savegame.besharp";
  public BECodeLib.BECode be;
  
  public static GameSave Instance(){
    if(instance==null){
      instance=new GameSave();
      instance.be=new BECodeLib.BECode();
      instance.OpenFile();
    }
    return instance;
  }
  #region 文件相关
  void OpenFile(){
    // Fresh saves start with language 0, player name Player, netarea 125 and both level counters
    // at 0.
    if(File.Exists(file)==false){//如果存档文件不存在，则创建它
      be.AddNode<string>("root","");
      be.AddNode<int>("lang",0);
      be.AddNode<string>("level","");
      be.AddNode<string>("robot","");
      be.AddNode<string>("name","Player");
      be.AddNode<string>("password","");
      be.AddNode<int>("netarea",125);
      be.AddNode<uint>("levelnum",0);
      be.AddNode<uint>("maxlevel",0);
      be.Save(file,false);
    }
    else{
      be.Load(file,false);
    }
  }
  public void Save(){
    be.Save(file,false);
  }

  #endregion
}
