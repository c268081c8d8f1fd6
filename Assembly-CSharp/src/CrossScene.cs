/*
 * A lazily created singleton that is not tied to any scene, so it carries menu choices and player
 * settings between scene loads. The constructor reads saved settings from GameSave. Each
 * transition stores the next scene's setup in cbOnCall and loads that scene. Call then runs the
 * setup, which wires the scene's Back and Next callbacks to further transitions.
 */
using UnityEngine;

public class CrossScene{

	public string selectRobot, selectLevel;
	public bool isServer;
	public bool boolOnline;
	public Lang.V area;
	public HostData hostData;
	public delegate void CBOnCall();
	public CBOnCall cbOnCall;
	private static CrossScene instance;
	public string roomName = Lang.S(Lang.V.noname);
	public uint maxPlayer = 64;
	public string yourName = "Player";
	public string gameTypeName = "patch30";
	public string robotType = "tank";
	public uint enemyNum = 5;
	public float enemyDamage = 0.5f;
	public float enemyHP = 100;
	
	public enum State{
		Unknow,
		MainMenu,
		ManEditor,
		LevelEditor,
		SelectLevel,
		SelectRobot,
		Game,
	}
	
	
	public State state;

	CrossScene(){
		// The saved name, net area and level, read as Lang reads the saved language.
		BECodeLib.BECode be = GameSave.Instance().be;
		be.FindNode("/name");
		be.Read(out yourName);
		be.FindNode("/netarea");
		int netarea;
		be.Read(out netarea);
		area = (Lang.V)netarea;
		be.FindNode("/level");
		be.Read(out selectLevel);
	}

	/// <summary>
	/// On the first call, registers byte arrays and the Unity vector, quaternion and matrix types
	/// with BECode, then builds the instance.
	/// </summary>
	public static CrossScene Instance(){
		if (instance == null){
		
			BECodeLib.BECode.Node.AddCustomType(typeof(byte[]));
			BECodeLib.BECode.Node.AddCustomType(typeof(Vector2));
			BECodeLib.BECode.Node.AddCustomType(typeof(Vector3));
			BECodeLib.BECode.Node.AddCustomType(typeof(Vector4));
			BECodeLib.BECode.Node.AddCustomType(typeof(Quaternion));
			BECodeLib.BECode.Node.AddCustomType(typeof(Matrix4x4));
			instance = new CrossScene();
		}
		return instance;
	}
	
	/// <summary>
	/// cbOnCall must already be set by a transition. It is not cleared, so a second call repeats
	/// the same setup.
	/// </summary>
	public void Call(){
		 cbOnCall();
	}
	
	
	public void InitRobotSelect(){
		
			GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnPre  = OnMainMenu;
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnNext = OnSelectLevel;
	}
	
	public void InitRobotSelectNet(){
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnPre  = OnMainMenu;
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnNext = OnHall;
	}
	
	private void OnMainMenu(){
		if (Network.peerType != NetworkPeerType.Disconnected)
			Network.Disconnect();
		Application.LoadLevel("mainmenu");
	}
	
	public void OnHall(){
		boolOnline = true;
		cbOnCall = Instance().InitHall;
		Application.LoadLevel("Hall");
	}
	private void InitHall(){
		GameObject.Find("/Main Camera").GetComponent<HallUI>().cbOnPre = OnRobotSelect;
	}
	
	public void OnSelectLevel(){
		cbOnCall = Instance().InitSelectLevel;
		Application.LoadLevel("LevelSelect");
	}
	
	/// <summary>
	/// Back goes to the hall when online and to robot select otherwise. Next always loads NetGame.
	/// </summary>
	private void InitSelectLevel(){
		if (boolOnline)
			GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnPre = OnHall;
		else
			GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnPre = OnRobotSelect;
		GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnNext = OnGame;
	}
	
	/// <summary>
	/// The setup is chosen before boolOnline is cleared: online returns to the networked robot
	/// select, whose Next leads to OnHall and sets the flag again.
	/// </summary>
	private void OnRobotSelect(){
		Instance().cbOnCall = boolOnline ? (CBOnCall)Instance().InitRobotSelectNet : Instance().InitRobotSelect;
		boolOnline = false;
		Application.LoadLevel("RobotSelect");
	}
	
	private void OnGame(){
		Application.LoadLevel("NetGame");
	}
	
	public void BackToSelectLevel(){
		cbOnCall = Instance().InitBackToSelectLevel;
		Application.LoadLevel("LevelSelect");
	}
	
	/// <summary>
	/// Wires level select as usual, then tells the GroundPlane to load the edited level.
	/// </summary>
	private void InitBackToSelectLevel(){
		InitSelectLevel();
		GameObject.Find("/Plane").GetComponent<GroundPlane>().boolLoadEditLevel = true;
	}
	
}
