/*
 * Runs a networked match. Awake clears static match state and either starts a server or connects
 * to the chosen host. A host registers with the master server when online, adds itself to the
 * scoreboard, spawns the level plane and then its robot. A client asks the server about its robot
 * file; the server's NotifyClientJoinRoom sends it the scores, the timer and an index and team,
 * after which the client adds itself and spawns its robot. OnGUI counts down the match; when time
 * runs out, the plane's owner resets the level and each peer restarts its clock.
 */
using UnityEngine;
using BECodeLib;

public class NetGameUI : MonoBehaviour {

	//ui
	public Rect[] rects=new Rect[1];
	private ScoreUI scoreUI;
	
	//netgame
	public GameObject birthPrefab;
	public GameObject planePrefab;
	private float matchTime = 120;
	private float beginTime;
	private ushort serverPort = 25002;

	// The game's start: the single game and a room's host serve, a player who joins a room connects.
	void Awake()
	{
		scoreUI = GetComponent<ScoreUI>();
		// Static state outlives scene loads, so it is cleared before each match.
		ScoreUI.PlayerInfor.Clear();
		BirthBlock.Clear();
		PiecePool.Clear();
		if (CrossScene.Instance().isServer)
			Network.InitializeServer((int)CrossScene.Instance().maxPlayer, serverPort, false);
		else
			Network.Connect(CrossScene.Instance().hostData);
	}

	void OnServerInitialized()
	{
		CrossScene cs = CrossScene.Instance();
		if (cs.boolOnline)
			MasterServer.RegisterHost(cs.gameTypeName, cs.roomName, MD5Helper.Instance().GetShortName(cs.selectLevel) + "?" + (int)cs.area);
		// The host takes player index 0 before the level's robots take theirs.
		ScoreUI.PlayerInfor.myIndex = ScoreUI.PlayerInfor.lastPlayerIndex++;
		// AllBuffered means players who join later also receive this add.
		scoreUI.networkView.RPC("RPCAddPlayer", RPCMode.AllBuffered, ScoreUI.PlayerInfor.myIndex, cs.yourName, (int)Team.Blue);
		GameObject plane = (GameObject)Network.Instantiate(planePrefab, Vector3.zero, Quaternion.identity, (int)NetworkGroup.GroundPlane);
		plane.networkView.RPC("RPCLoad", RPCMode.AllBuffered, "levels/" + cs.selectLevel);
		InitialGame(Team.Blue);
	}

	void InitialGame(Team team)
	{
        // If the component was disabled, enabling it runs OnEnable, which restarts the match
        // clock.
        enabled=true;
		//create our robot

		//create body,This has to be created for all clients and the server by using the static Network.Instantiate function.
		
		GameObject birth = (GameObject)Network.Instantiate(birthPrefab,Vector3.zero,Quaternion.identity,(int)NetworkGroup.Basic);
		
		BECode be = new BECode();
		// The robot file is opened only to read its type; the file name itself travels in the RPC.
		be.Load("robots/"+CrossScene.Instance().selectRobot,false);
		be.GetSon("type");
		string robotType;
		be.Read(out robotType);
		be.ToParent("root");
		// Buffered to all, so every peer, including later joiners, runs the spawn for this player.
		birth.networkView.RPC("RPCBirth",RPCMode.AllBuffered,
		                                   ScoreUI.PlayerInfor.myIndex,
		                                   (int)team,robotType,CrossScene.Instance().selectRobot);
	}
	void OnFailedToConnect(NetworkConnectionError info)
	{
		Debug.Log(info);
		GetComponent<Chat>().AddMessage(info.ToString(),Color.red);
	}
	void OnConnectedToServer()
	{
		GetComponent<Chat>().AddMessage(Lang.S(Lang.V.ConnectedtoHost),Color.white);
		networkView.RPC("RPCNotifyClientFiles",RPCMode.Server,"robots/"+CrossScene.Instance().selectRobot);
	}
	void OnDisconnectedFromServer()
	{
        if(!CrossScene.Instance().boolOnline)
            return;
        CrossScene.Instance().OnHall();
	}
	
	void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Drops the leaver's buffered RPCs in the Basic and Body groups so they are not replayed
		// to later joiners, then removes its network objects.
		Network.RemoveRPCs(player,(int)NetworkGroup.Basic);
		Network.RemoveRPCs(player,(int)NetworkGroup.Body);
		Network.DestroyPlayerObjects(player);
		
		//send message to client to update ScoreUI
		ScoreUI.PlayerInfor info = scoreUI.GetPlayer(player);
		networkView.RPC("RPCApplyGlobalMessage",RPCMode.All,info.name+Lang.S(Lang.V.leaves_room));
		scoreUI.DelPlayer(info.playerIndex);
		GetComponent<TransferManager>().DelPlayer(player);
	}

	//called when one client connects to us
	public void NotifyClientJoinRoom(NetworkPlayer p)
	{
		scoreUI.NotifyAllScore(p);
		GetComponent<NetGameUI>().NotifyBeginTime(p);
		// Team balance: with 2 blue and 1 red the newcomer goes red, and with 1 and 1 it goes
		// blue; the post-increment gives each join the next free index.
		if(scoreUI.blueTeam.Count>scoreUI.redTeam.Count)
			networkView.RPC("RPCNotifyJoinRoom",p,ScoreUI.PlayerInfor.lastPlayerIndex++,(int)Team.Red);
		else
			networkView.RPC("RPCNotifyJoinRoom",p,ScoreUI.PlayerInfor.lastPlayerIndex++,(int)Team.Blue);
	}
	[RPC]
	void RPCNotifyJoinRoom(int myIndex,int team)
	{
		//client recieve server init state
		//create your player
		GetComponent<Chat>().AddMessage(Lang.S(Lang.V.JoinRoom),Color.white);
		ScoreUI.PlayerInfor.myIndex = myIndex;
		scoreUI.networkView.RPC("RPCAddPlayer",RPCMode.AllBuffered,
		                        myIndex,CrossScene.Instance().yourName,team);
        
		InitialGame((Team)team);
			
	}
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		// E.g. Time.time 50 with beginTime 10 leaves 80 seconds, shown as "1:20"; seconds are not
		// zero-padded, so 65 shows as "1:5".
		float remainTime = matchTime-(Time.time-beginTime);
		if(remainTime<=0)
		{
			GroundPlane plane = GameObject.Find("Plane").GetComponent<GroundPlane>();
			// Only the plane's owner clears its buffered RPCs, resets the level on the other peers
			// and locally, and restarts their clocks; every peer restarts its own clock below.
			if(plane.networkView.isMine)
			{
				Network.RemoveRPCs(plane.GetComponents<NetworkView>()[0].viewID);
				plane.GetComponents<NetworkView>()[0].RPC("RPCReset",RPCMode.Others);
				plane.Reset();
				networkView.RPC("RPCSetBeginTime",RPCMode.Others);
			}
			beginTime = Time.time;
		}
		int min = (int)(remainTime/60);
		int sec = (int)(remainTime%60);
		GUI.Label(rects[0],min.ToString()+":"+sec.ToString());
	}
	public void NotifyBeginTime(NetworkPlayer p)
	{
		// Elapsed time is sent instead of a timestamp because Time.time differs per machine; the
		// receiver sets beginTime to its own Time.time minus elapse.
		float elapse = Time.time-beginTime;
		networkView.RPC("RPCSetTimer",p,matchTime,elapse);
	}
	void OnEnable()
	{
		beginTime = Time.time;
	}
	void Update()
	{
		if(Input.GetButtonDown("Menu"))
		{
			GetComponent<NetGameMenu>().enabled=true;
		}
		// The scoreboard shows only while Score is held down.
		if(Input.GetButtonDown("Score"))
		{
			scoreUI.enabled = true;
		}
		if(Input.GetButtonUp("Score"))
		{
			scoreUI.enabled=false;
		}
	}
	[RPC]
	void RPCSetTimer(float matchTime,float elapse)
	{
		this.matchTime=matchTime;
		beginTime = Time.time-elapse;
	}
	[RPC]
	void RPCSetBeginTime()
	{
		beginTime = Time.time;
	}
}
