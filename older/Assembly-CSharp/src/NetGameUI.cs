/*
 * Handles a networked match: it answers connection events, assigns each joining player an index
 * and team, spawns the player's birth object over the network, and shows a round countdown.
 * NotifyClientJoinRoom sends a new player the scores, the timer and a NotifyJoinRoom RPC. That
 * client then registers itself with ScoreUI through a buffered RPC and calls InitialGame. The
 * remaining time comes from beginTime and matchTime, which NetSetTimer syncs and NetReset
 * restarts.
 */
using UnityEngine;
using System;

public class NetGameUI : MonoBehaviour
{
    private ScoreUI scoreUI;

    public GameObject birthPrefab;
    public GameObject planePrefab;
    private ushort serverPort = 25002;

    public Rect[] rects = new Rect[1];

    private void InitialGame(Team team)
    {
        // Initial body or that kind of things. 
        this.GetComponent<NetGameUI>().enabled = true;

		GameObject net = (GameObject)Network.Instantiate(this.birthPrefab, Vector3.zero, Quaternion.identity, 0);
		// AllBuffered RPCs are replayed to players who join later, so they also see this body set
		// up with the sender's index, team and chosen robot.
		net.networkView.RPC("NetInitial", RPCMode.AllBuffered, new object[]{ScoreUI.PlayerInfor.myIndex, (int)team, CrossScene.Instance().selectRobot});
	}

    void OnFailedToConnect(NetworkConnectionError info)
    {
        Debug.Log(info);
    }

    void OnConnectedToServer()
    {
        networkView.RPC("NotifyClientFiles", RPCMode.Server, new object[] {"robots/" + CrossScene.Instance().selectRobot});
    }

    void OnDisconnectedFromServer()
    {

        print("OnDisconnectedFromServer");
        CrossScene.Instance().OnHall();
    }

    void OnPlayerDisconnected(NetworkPlayer player)
    {
        // Removes the player's buffered RPCs in groups 0 and 1 and its network objects, then drops
        // the player from the scoreboard and from TransferManager.
        Network.RemoveRPCs(player, 0);
        Network.RemoveRPCs(player, 1);
        Network.DestroyPlayerObjects(player);

        ScoreUI.PlayerInfor playerInfor = scoreUI.GetPlayer(player);
        scoreUI.DelPlayer(playerInfor.playerIndex);
        this.GetComponent<TransferManager>().DelPlayer(player);
    }

    private float beginTime;
    public void NotifyClientJoinRoom(NetworkPlayer p)
    {
        scoreUI.NotifyAllScore(p);

        this.GetComponent<NetGameUI>().NotifyBeginTime(p);

        // A new player joins the smaller team, and ties go to blue; e.g. 3 blue and 2 red send the
        // newcomer to red. The post-increment hands each join the next index.
        if (scoreUI.blueTeam.Count > scoreUI.redTeam.Count)
        {
            networkView.RPC("NotifyJoinRoom", p, new object[] { ScoreUI.PlayerInfor.lastPlayerIndex++, (int)Team.RedTeam });
        }
        else
        {
            networkView.RPC("NotifyJoinRoom", p, new object[] { ScoreUI.PlayerInfor.lastPlayerIndex++, (int)Team.BlueTeam });
        }
    }

    [RPC]
    void NotifyJoinRoom(int myIndex, int team)
    {
        ScoreUI.PlayerInfor.myIndex = myIndex;
        // watch out. here can be a big problem. 
        // scorUI has two many uses here. 
        scoreUI.networkView.RPC("NetAddPlayer", RPCMode.AllBuffered, new object[] { myIndex, CrossScene.Instance().yourName, team });

        this.InitialGame((Team)team);
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        // Seconds left in the round; e.g. matchTime 120 with 30 s since beginTime gives 90, shown
        // as 1:30.
        float timer = this.matchTime - (Time.time - beginTime);

        // 进入下一回合
        if (timer <= 0)
        {
            GroundPlane plane = GameObject.Find("Plane").GetComponent<GroundPlane>();
            
            // Only the owner of the plane's NetworkView clears the plane's buffered RPCs, tells
            // the others to reset the plane and the timer, and resets its own plane; every peer
            // restarts its own clock.
            if (plane.networkView.isMine)
            {
                Network.RemoveRPCs(plane.GetComponents<NetworkView>()[0].viewID);
                plane.GetComponents<NetworkView>()[0].RPC("NetReset", RPCMode.Others);


                plane.Reset();

                this.networkView.RPC("NetReset", RPCMode.Others);
            }
            beginTime = Time.time;
        }

        // Seconds are not zero-padded, so 65 s left shows as 1:5.
        int minute = (int)(timer / 60f);
        int second = (int)(timer % 60f);

        GUI.Label(rects[0], minute.ToString() + ":" + second.ToString());
    }
    // match time
    public void NotifyBeginTime(NetworkPlayer p)
    {
        
        // Elapsed time is sent instead of a start time because Time.time is local to each machine;
        // the receiver subtracts it from its own clock.
        float elapse = Time.time - beginTime;
        networkView.RPC("NetSetTimer", p, new object[]{matchTime, elapse});
    }

    void Awake()
    {
        beginTime = Time.time;
    }
    void Update()
    {
        if (Input.GetButtonDown("Menu"))
        {
            this.GetComponent<NetGameMenu>().enabled = true;
        }

        // The scoreboard shows only while Score is held down.
        if (Input.GetButtonDown("Score"))
        {
            scoreUI.enabled = true;
        }
        if (Input.GetButtonUp("Score"))
        {
            scoreUI.enabled = false;
        }
    }

    private float matchTime = 120f;

    [RPC]
    void NetSetTimer(float matchTime, float elapse)
    {
        this.matchTime = matchTime;
        // e.g. elapse 30 received at local time 500 gives beginTime 470, so this client shows the
        // same 90 s left as the sender.
        beginTime = Time.time - elapse;
    }

    [RPC]
    void NetReset()
    {
        beginTime = Time.time;
    }

}
