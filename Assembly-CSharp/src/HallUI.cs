/*
 * Drives the network lobby window. Awake points the master server, the NAT facilitator and the
 * connection tester at one host, starts a connection test and loads the saved level name. Update
 * then polls TestConnection each frame until doneTesting is set. While disconnected, the window
 * lists hosts from the master server with name, player count, map and area. Connect stores the
 * chosen host in CrossScene and loads the NetGame scene, Start Server hands over to RoomInforUI,
 * and Back calls cbOnPre, which must be assigned.
 */
using System;
using UnityEngine;

public class HallUI : MonoBehaviour {
    public delegate void CBOnPre();
    public CBOnPre cbOnPre;

    public GUISkin globalSkin;
    public string masterIP = "203.0.113.10";
    public int masterPort = 12345;
    public Rect windowRect = new Rect(0, 0, 900, 500);
    ushort serverPort = 23466;

    public Rect[] rects = new Rect[16];
    Vector2 scrollPosition;


    public HostData[] data;

    bool doneTesting = false;
    ConnectionTesterStatus natCapable = ConnectionTesterStatus.Undetermined;
    bool filterNATHosts = false;
    bool probingPublicIP = false;
    string testMessage = "Undetermined NAT capabilities";
    float timer;

    void Awake()
	{
        CrossScene.Instance().state = CrossScene.State.Unknow;

	   CrossScene.Instance().Call();
       MasterServer.ipAddress = masterIP;
       MasterServer.port = masterPort;
       Network.natFacilitatorIP = masterIP;
       Network.natFacilitatorPort = 50000;
       Network.connectionTesterIP = masterIP;
       Network.connectionTesterPort = 10735;
       Network.useNat = true;
       natCapable = Network.TestConnection();


        var be = GameSave.Instance().be;
        be.FindNode("/level");
        // The saved level is the chosen level's file name, read as a string into selectLevel.
        be.Read<string>(out CrossScene.Instance().selectLevel);
        CrossScene.Instance().isServer = false;
	}

	void OnGUI ()
	{
        GUIHelper.SetMatrix();
        windowRect=GUI.Window((int)WindowID.Net, windowRect, WindowFunction, Lang.S(Lang.V.NetWork));

	}

    void WindowFunction(int windowID)
    {
        GUI.Label(rects[0], testMessage);
        // The server controls and the host list appear only while disconnected, but Back is always
        // drawn.
        if (Network.peerType == NetworkPeerType.Disconnected)
        {

            if (GUI.Button(rects[1], Lang.S(Lang.V.Start_Server)))
            {
                enabled = false;
                GetComponent<RoomInforUI>().enabled = true;

            }
            if (GUI.Button(rects[2], Lang.S(Lang.V.Refresh_available_Servers)))
            {
                MasterServer.RequestHostList(CrossScene.Instance().gameTypeName);
            }

            GUI.Label(rects[3], Lang.S(Lang.V.Name));
            GUI.Label(rects[4], Lang.S(Lang.V.Players));
            GUI.Label(rects[5], Lang.S(Lang.V.Map));
            GUI.Label(rects[6], Lang.S(Lang.V.NetArea));

            // PollHostList returns the hosts received so far, so the rows update after Refresh
            // requests a new list.
            data = MasterServer.PollHostList();

            scrollPosition = GUI.BeginScrollView(rects[7], scrollPosition,
new Rect(0, 0, 1, data.Length * rects[8].yMin));

            for (int i = 0; i < data.Length; i++)
            {
                HostData dat = data[i];
                // When NAT punchthrough is unavailable, hosts that need NAT are skipped. Row
                // position still uses i, so a skipped host leaves its slot empty.
                if (!filterNATHosts || !dat.useNat)
                {
                    var r = new Rect(rects[8].xMin, rects[8].yMin * i, rects[8].width, rects[8].height);
                    GUI.Label(r, dat.gameName);
                    var r2 = new Rect(rects[9].xMin, rects[9].yMin * i, rects[9].width, rects[9].height);
                    GUI.Label(r2, dat.connectedPlayers + " / " + dat.playerLimit);
                    // The host comment holds the map name, a '?', then an area number: "arena?7"
                    // shows map "arena" and the area text for Lang.V 7. Without a '?', the whole
                    // comment is the map and the area stays blank, as it also does when the tail
                    // is not a number.
                    int sep = dat.comment.IndexOf('?');
                    String mapName = sep >= 0 ? dat.comment.Substring(0, sep) : dat.comment;
                    var r3 = new Rect(rects[10].xMin, rects[10].yMin * i, rects[10].width, rects[10].height);
                    GUI.Label(r3, mapName);
                    string areaName = "";
                    int areaValue;
                    if (sep >= 0 && int.TryParse(dat.comment.Substring(sep + 1), out areaValue))
                        areaName = Lang.S((Lang.V)areaValue);
                    var r5 = new Rect(rects[12].xMin, rects[12].yMin * i, rects[12].width, rects[12].height);
                    GUI.Label(r5, areaName);

                    var r4 = new Rect(rects[11].xMin, rects[11].yMin * i, rects[11].width, rects[11].height);

                    if (GUI.Button(r4, Lang.S(Lang.V.Connect)))
                    {
                        // Copies the host's NAT setting into Network.useNat before the scene
                        // changes.
                        Network.useNat = dat.useNat;
                        foreach (String ip in dat.ip)
                            print("connect to ip=" + ip);
                        CrossScene.Instance().hostData = dat;

                        Application.LoadLevel("NetGame");
                    }

                }

            }

            GUI.EndScrollView();
        }

 

        if (GUI.Button(rects[11],Lang.S(Lang.V.Back)))
        {
            cbOnPre();
        }
        GUI.DragWindow();
    }

    /// <summary>
    /// Unity calls this when the master server cannot be reached, and the failure is only logged.
    /// </summary>
    void OnFailedToConnectToMasterServer(NetworkConnectionError info)
    {
        Debug.Log(info);
	}

	void Update()
	{
		// doneTesting stays false for Undetermined, PublicIPNoServerStarted and unknown results,
		// and while a NAT probe waits for its timeout, so polling continues.
		if (!doneTesting)
			TestConnection();
	}

	// Test the network connection
	void TestConnection()
	{
		// Start/Poll the connection test, report the results in a label and react to the results accordingly
		natCapable = Network.TestConnection();
		// Network.TestConnection is polled every frame and reports Undetermined until its test
		// completes.
		switch (natCapable)
		{
			case ConnectionTesterStatus.Error:
				testMessage = "Problem determining NAT capabilities";
				// An error stops polling without changing Network.useNat.
				doneTesting = true;
				break;
			case ConnectionTesterStatus.Undetermined:
				testMessage = "Undetermined NAT capabilities";
				doneTesting = false;
				break;
			case ConnectionTesterStatus.PublicIPIsConnectable:
				testMessage = "Directly connectable public IP address.";
				Network.useNat = false;
				doneTesting = true;
				break;
			case ConnectionTesterStatus.PublicIPPortBlocked:
				testMessage = "Non-connectble public IP address (port " +
					serverPort + " blocked), running a server is impossible.";
				Network.useNat = false;
                // If noat is available, try to probe the public IP
                // address to check wether the blocking isions an In/Out
                // in the router and that the public IP address is reachable
                // on the port the server uses
				if (!probingPublicIP)
				{
					Debug.Log("Testing if firewall can be circumnvented");
					natCapable = Network.TestConnectionNAT();
                    probingPublicIP = true;
					timer = Time.time + 10;
				}
				// Client connectivity to server can't be verified until
				// we're sure the NAT connectivity is working.
				else if (Time.time > timer)
				{
					probingPublicIP = false; // Probing the public IP timeout
					Network.useNat = true;
					doneTesting = true;
				}
				break;
			case ConnectionTesterStatus.PublicIPNoServerStarted:
				testMessage = "Public IP address but server not initialized, "
					+ "it must be started to check server accessibility. Restart "
					+ "connection test when ready.";
				break;
			case ConnectionTesterStatus.PrivateIPNoNATPunchthrough:
				testMessage = "Cannot do NAT punchthrough, filtering NAT enabled hosts for client connections, local LAN games only.";
				// filterNATHosts makes the host list skip servers that need NAT.
				filterNATHosts = true;
				Network.useNat = true;
				doneTesting = true;
				break;
			case ConnectionTesterStatus.PrivateIPHasNATPunchThrough:
				// probingPublicIP is still true here when the NAT probe started for a blocked port
				// succeeded.
				if (probingPublicIP)
				{
					testMessage = "Non-connectable public IP address (port " +
						serverPort + " blocked), NAT punchthrough can circumvent the firewall.";
				}
				else
				{
					testMessage = "NAT punchthrough capable. Enabling NAT punchthrough functionality.";
				}
				Network.useNat = true;
				doneTesting = true;
				break;
			default:
				testMessage = "Error in test routine, got " + natCapable;
				break;
		}
	}




}
