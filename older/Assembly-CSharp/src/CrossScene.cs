/*
 * Lazily created singleton, independent of scenes, that carries the chosen robot, level, room and
 * editor state across scene loads. The first Instance call also registers byte arrays and Unity
 * vector, quaternion and matrix types with BECode. Navigation methods store an init callback in
 * cbOnCall before Application.LoadLevel. Call runs that callback, so it must be invoked once the
 * new scene's objects exist, when the callback wires that scene's UI buttons.
 */
using UnityEngine;
using BECodeLib;
public class CrossScene  
{
	public delegate void CBOnCall();
	
	public enum State
	{
		Unknow,MainMenu,ManEditor,LevelEditor,SelectLevel,SelectRobot,Game
	}
	
	public string selectRobot;
	public string selectLevel;
	
	public string roomName=Lang.S(Lang.V.noname);
	public uint maxPlayer=64;
	public bool isServer;
	public string yourName="Player";
	public HostData hostData;
	public CBOnCall cbOnCall;
	
	static CrossScene instance=null;
	public State state;
	

	public static CrossScene Instance()
	{
		if(instance==null)
		{
			instance=new CrossScene();
			#region BECode custom type
			BECode.Node.AddCustomType(typeof(byte[]));
			BECode.Node.AddCustomType(typeof(Vector2));
			BECode.Node.AddCustomType(typeof(Vector3));
			BECode.Node.AddCustomType(typeof(Vector4));
			BECode.Node.AddCustomType(typeof(Quaternion));
			BECode.Node.AddCustomType(typeof(Matrix4x4));
			#endregion
		}
		return instance;
	}
	
	public void Call()
	{
		// cbOnCall must have been set by a navigation method first.
		cbOnCall();
	}
	
	//RobotSelect
	public void InitRobotSelect()
	{
		// Also used as the callback OnRobotSelect stores.
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnPre=OnMainMenu;
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnNext=OnHall;
	}
	
	void OnMainMenu()
	{
		Application.LoadLevel("mainmenu");
	}
	
	
	public void OnHall()
	{
		cbOnCall=Instance().InitHall;
		Application.LoadLevel("Hall");
	}
	
	void InitHall()
	{		
		GameObject.Find("/Main Camera").GetComponent<HallUI>().cbOnPre=OnRobotSelect;
	}
	
	//Hall
	public void OnSelectLevel()
	{
		cbOnCall=Instance().InitSelectLevel;
		Application.LoadLevel("LevelSelect");
	}
	void InitSelectLevel()
	{
		GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnPre=OnHall;
		GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnNext=OnGame;
	}
	
	
	//Select level
	void OnRobotSelect()
	{
		Instance().cbOnCall=Instance().InitRobotSelect;
		Application.LoadLevel("RobotSelect");
	}
	void OnGame()
	{
		Application.LoadLevel("NetGame");
	}
	
	public void BackToSelectLevel()
	{
		cbOnCall=Instance().InitBackToSelectLevel;
		Application.LoadLevel("LevelSelect");
	}
	void InitBackToSelectLevel()
	{
		InitSelectLevel();
		
		// Runs the usual level-select wiring, then makes GroundPlane load the edited level.
		GameObject.Find("/Plane").GetComponent<GroundPlane>().boolLoadEditLevel=true;
	}
}
