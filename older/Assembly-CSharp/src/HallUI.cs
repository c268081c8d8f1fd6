/*
 * Runs the network lobby. Awake sets the scene state, points the master server, NAT facilitator
 * and connection tester at masterIP, starts a connection test and reads the selected level from
 * the save. Update polls the test until it settles, storing a message and the NAT setting; the
 * window lists hosts registered under gameName, hiding NAT hosts when punchthrough is impossible.
 * Start Server hands over to RoomInforUI, Connect stores the chosen host in CrossScene and loads
 * NetGame, and Back calls cbOnPre.
 */
using UnityEngine;

public class HallUI : MonoBehaviour {

	/// <summary>
	/// Back invokes this callback, so it must be assigned before the window is used.
	/// </summary>
	public delegate void CBOnPre(); 
	
	public CBOnPre cbOnPre;
	
	public GUISkin globalSkin;
	
	private string masterIP = "127.0.0.1";
	
	public Rect windowRect;
	
	private string gameName = "BattleEngine1.0";
	
	private ushort serverPort = 11110;
	
	public Rect[] rects;

	private Vector2 scrollPosition;

	public HostData[] data;
	
	private bool doneTesting;
	
	ConnectionTesterStatus natCapable;
	
	private bool filterNATHosts;
	
	private bool probingPublicIP;
	
	private string testMessage;
	
	private float timer;
	
	void Awake()
	{
		CrossScene.Instance().state = CrossScene.State.Unknow;
		
		CrossScene.Instance().Call();
		

		MasterServer.ipAddress = masterIP;
		MasterServer.port = 12345;

		Network.natFacilitatorIP = masterIP;
		Network.natFacilitatorPort = 50000;

		Network.connectionTesterIP = masterIP;
		Network.connectionTesterPort = 10735;
		
		Network.useNat = true;
		
		// This call starts the test; Update keeps calling TestConnection until doneTesting is set.
		natCapable = Network.TestConnection();
		
		BECodeLib.BECode be = GameSave.Instance().be;
		
		be.FindNode("/level");
				
		be.Read(ref CrossScene.Instance().selectLevel );
		
		CrossScene.Instance().isServer = false;
	}
	
	void OnGUI ()
	{
		GUIHelper.SetMatrix();
		
		windowRect = GUI.Window(16, windowRect, WindowFunction, Lang.S(Lang.V.NetWork));
	}
	
	void WindowFunction (int windowID) 
	{
		GUI.Label(rects[0], testMessage);
		
		// Server and host-list controls appear only while disconnected.
		if(Network.peerType == NetworkPeerType.Disconnected)
		{
			if(GUI.Button(rects[1], Lang.S(Lang.V.Start_Server)))
			{
				enabled = false;
				
				GetComponent<RoomInforUI>().enabled = true;
			}
			
			if(GUI.Button(rects[2], Lang.S(Lang.V.Refresh_available_Servers)))
			{
				MasterServer.RequestHostList(gameName);
			}
			
			GUI.Label(rects[3], Lang.S(Lang.V.Name));
			
			GUI.Label(rects[4], Lang.S(Lang.V.Players));
			
			GUI.Label(rects[5], Lang.S(Lang.V.Map));
			
			
			
			// Polled on every pass, so hosts show up as soon as a reply to RequestHostList
			// arrives.
			data = MasterServer.PollHostList();
			
			// Content height counts every host and rows keep their index position, so a host
			// skipped by the NAT filter leaves a blank row.
			scrollPosition = GUI.BeginScrollView(rects[6], scrollPosition, new Rect(0, 0, 1, data.Length*rects[7].yMin));
			
			for(int i=0; i<data.Length; i++)
			{
				HostData hostData = data[i];
				
				if (filterNATHosts &&  hostData.useNat ) { continue; }
				
				Rect r = new Rect(rects[7].xMin, rects[7].yMin *i ,rects[7].width, rects[7].height);
				
				GUI.Label(r, hostData.gameName);
				
				Rect r2 = new Rect(rects[8].xMin, rects[8].yMin *i ,rects[8].width, rects[8].height);
				
				GUI.Label(r2, hostData.connectedPlayers.ToString() + " / "+hostData.playerLimit);
				
				Rect r3 = new Rect(rects[9].xMin, rects[9].yMin *i ,rects[9].width, rects[9].height);
				
				GUI.Label(r3, hostData.comment);
				
				Rect r4 = new Rect(rects[10].xMin, rects[10].yMin *i ,rects[10].width, rects[10].height);
				
				if(GUI.Button(r4, Lang.S(Lang.V.Connect)))
				{
					// NAT use follows the chosen host's setting, and the host is stored in
					// CrossScene before the NetGame scene loads.
					Network.useNat = hostData.useNat;
					
					foreach(string s in hostData.ip)
					{
					print("connect to ip=" + s);
					}
					
					CrossScene.Instance().hostData = hostData;
					
					Application.LoadLevel("NetGame");
				}
			}
			
			GUI.EndScrollView();
		}

		if(GUI.Button(rects[11], Lang.S(Lang.V.Back)))
		{
			cbOnPre();
		}
		
		GUI.DragWindow();
	}
	
	// client callback
	void OnFailedToConnectToMasterServer(NetworkConnectionError info) {
		Debug.Log(info);
	}
	
	void Update()
	{
		if(!doneTesting)
			TestConnection();
	}
	
	void TestConnection() {
		// Start/Poll the connection test, report the results in a label and react to the results accordingly
		natCapable = Network.TestConnection();
		// Each result sets the message; Error and settled results end testing, while Undetermined
		// leaves it open to poll again next frame.
		switch (natCapable) {
			case ConnectionTesterStatus.Error:
				testMessage = "Problem determining NAT capabilities";
				doneTesting = true;
				break;
				
			case ConnectionTesterStatus.Undetermined:
				testMessage = "Undetermined NAT capabilities";
				doneTesting = false;
				break;
				
			// Private address without punchthrough: NAT hosts are hidden from the list.
			case ConnectionTesterStatus.PrivateIPNoNATPunchthrough:
				testMessage = "Cannot do NAT punchthrough, filtering NAT enabled hosts for client connections, local LAN games only.";
				filterNATHosts = true;
				Network.useNat = true;
				doneTesting = true;
				break;
				
			case ConnectionTesterStatus.PrivateIPHasNATPunchThrough:
				if (probingPublicIP)
				{
					testMessage = "Non-connectable public IP address (port "+serverPort+" blocked), NAT punchthrough can circumvent the firewall.";
				}
				else
				{
					testMessage = "NAT punchthrough capable. Enabling NAT punchthrough functionality.";
				}
				Network.useNat = true;
				doneTesting = true;
				break;
				
			case ConnectionTesterStatus.PublicIPIsConnectable:
				testMessage = "Directly connectable public IP address.";
				Network.useNat = false;
				doneTesting = true;
				break;
				
			// Blocked public port: the first time, a NAT test starts with a 10-second deadline;
			// later frames test again, and once the deadline passes NAT is enabled and testing
			// ends.
			case ConnectionTesterStatus.PublicIPPortBlocked:
				testMessage = "Non-connectble public IP address (port "+serverPort+" blocked), running a server is impossible.";
				Network.useNat = false;
				// Test NAT functionality, because this client might sit behind a firewall
				if (!probingPublicIP)
				{
					Debug.Log("Testing if firewall can be circumnvented");
					natCapable = Network.TestConnectionNAT();
					probingPublicIP = true;
					timer = Time.time + 10;
				}
				// more than 10 seconds have passed
				else if (Time.time > timer)
				{
					probingPublicIP = false;
					// We turn on NAT anyways
					// If it works or not, we cannot figure out, 
					// but it might help the connection
					Network.useNat = true;
					doneTesting = true;
				}
				break;
				
			// This case and the default leave doneTesting unset, so the test is polled again next
			// frame.
			case ConnectionTesterStatus.PublicIPNoServerStarted:
				testMessage = "Public IP address but server not initialized, it must be started to check server accessibility. Restart connection test when ready.";
				break;
			default:
				testMessage = "Error in test routine, got "+natCapable;
				break;
		}
	}
}
