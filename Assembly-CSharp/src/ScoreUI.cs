/*
 * Keeps the blue and red score lists for a networked match and draws them as columns for name,
 * ping, deaths, kills and score. Entries are added, changed and removed through RPCs. The server
 * sends a late joiner every score and every body's HP, and every five seconds it pushes the ping
 * table to each remote player. Players are found by playerIndex or NetworkPlayer with linear
 * scans, blue first and then red; index 0 is the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreUI : MonoBehaviour {
	/// <summary>
	/// One scoreboard row; the two statics are shared by all rows, and Clear resets both to zero.
	/// </summary>
	public class PlayerInfor{
		public static int lastPlayerIndex=0;
		public static int myIndex=0;
		
	    public int      playerIndex;
	    public NetworkPlayer player;
	    public Team 	team;
		public string   name;
		public int      score;
		public int 		kills;
		public int 		death;
		public int		ping;
		public static void Clear(){
			lastPlayerIndex=0;
			myIndex=0;
		}
	}
	public List<PlayerInfor>	blueTeam=new List<PlayerInfor>();
	public List<PlayerInfor>	redTeam=new List<PlayerInfor>();
	float timer;
	public Rect[]			rects=new Rect[8];
	public Rect[] 			topRects=new Rect[2];
	Vector2 blueScrollPosition=Vector2.zero;
	Vector2 redScrollPosition=Vector2.zero;
	
	/// <summary>
	/// Returns the first match in blueTeam, then in redTeam; an unknown index logs an error and
	/// returns null.
	/// </summary>
	public PlayerInfor GetPlayer(int playerIndex){
		for(int i=0;i<blueTeam.Count;i++){
			if(blueTeam[i].playerIndex==playerIndex){
				return blueTeam[i];
			}
		}
		for(int i=0;i<redTeam.Count;i++){
			if(redTeam[i].playerIndex==playerIndex){
				return redTeam[i];
			}
		}
		Debug.LogError("cant find player index="+playerIndex);
		return null;
	}
	
	public PlayerInfor GetPlayer(NetworkPlayer p){
		for(int i=0;i<blueTeam.Count;i++){
			if(blueTeam[i].player==p){
				return blueTeam[i];
			}
		}
		for(int i=0;i<redTeam.Count;i++){
			if(redTeam[i].player==p){
				return redTeam[i];
			}
		}
		Debug.LogError("cant find player="+p);
		return null;
	}
	
	/// <summary>
	/// Removes at most one matching entry from each list. On the server it then tells all other
	/// peers to remove the entry too; clients reach this through RPCDelPlayer, and there
	/// Network.isServer is false, so the RPC is not sent again.
	/// </summary>
	public void DelPlayer(int playerIndex){
		for(int i=0;i<blueTeam.Count;i++){
			if(blueTeam[i].playerIndex==playerIndex){
				blueTeam.RemoveAt(i);
				break;
			}
		}
		for(int i=0;i<redTeam.Count;i++){
			if(redTeam[i].playerIndex==playerIndex){
				redTeam.RemoveAt(i);
				break;
			}
		}
		if(Network.isServer){
			networkView.RPC("RPCDelPlayer",RPCMode.Others,playerIndex);
		}
	}
	
	/// <summary>
	/// Sends one RPCChangeScore per player to p alone, then one RPCChangeHP for each object tagged
	/// Body, through that RobotMember's own networkView.
	/// </summary>
	public void NotifyAllScore(NetworkPlayer p){
		foreach(PlayerInfor pi in blueTeam){
			networkView.RPC("RPCChangeScore",p,pi.playerIndex,pi.death,pi.kills, pi.score);
		}
		foreach(PlayerInfor pi in redTeam){
			networkView.RPC("RPCChangeScore",p,pi.playerIndex,pi.death,pi.kills, pi.score);
		}
		GameObject[] Robots= GameObject.FindGameObjectsWithTag("Body");
        foreach (GameObject Robot in Robots)
        {
            RobotMember rm = Robot.GetComponent<RobotMember>();
            rm.networkView.RPC("RPCChangeHP", p, new object[] { rm.health });
        }	
	}
	
	/// <summary>
	/// Index 0 is the server, whose ping is sent as 0 rather than measured.
	/// </summary>
	public void NotifyAllPing(NetworkPlayer p){
		foreach(PlayerInfor pi in blueTeam){
			if(pi.playerIndex==0){
				networkView.RPC("RPCChangePing",p,pi.playerIndex,0);
			}else{
				networkView.RPC("RPCChangePing",p,pi.playerIndex,Network.GetLastPing(pi.player));
			}
		}
		foreach(PlayerInfor pi in redTeam){
			if(pi.playerIndex==0){
				networkView.RPC("RPCChangePing",p,pi.playerIndex,0);
			}else{
				networkView.RPC("RPCChangePing",p,pi.playerIndex,Network.GetLastPing(pi.player));
			}
		}
	}
	
	void Update(){
		if(!Network.isServer) return;
		// Runs at most once per five seconds of Time.time; timer starts at 0, so the first round
		// fires once time reaches 5. The server's own entry is skipped, as is any player with an
		// empty IP.
		if(Time.time-timer>=5){
			foreach(PlayerInfor pi in blueTeam){
				if(pi.playerIndex!=0&&pi.player.ipAddress.Length>0)
					NotifyAllPing(pi.player);
			}
			foreach(PlayerInfor pi in redTeam){
				if(pi.playerIndex!=0&&pi.player.ipAddress.Length>0)
					NotifyAllPing(pi.player);
			}
			timer=Time.time;
		}
	}
	
	void OnGUI(){
		GUIHelper.SetMatrix();
		GUI.Box(rects[0],"");
        GUI.contentColor = Color.blue;
        DrawList(rects[1],topRects[0],blueTeam,ref blueScrollPosition);
        GUI.contentColor = Color.red;
		DrawList(rects[2],topRects[1],redTeam,ref redScrollPosition);
	}
	/// <summary>
	/// Header labels use column rects 3 to 7 shifted by the team's top offset. Rows inside the
	/// scroll view use the same column rects, with each yMin as the row step, so row i sits at
	/// yMin*i.
	/// </summary>
	void DrawList(Rect rect, Rect top, List<PlayerInfor> list, ref Vector2 scrollPosition){
		Rect nameTop=new Rect(rects[3].xMin+top.xMin,rects[3].yMin+top.yMin,rects[3].width,rects[3].height);
		GUI.Label(nameTop,Lang.S(Lang.V.Name));
		Rect pingTop=new Rect(rects[4].xMin+top.xMin,rects[4].yMin+top.yMin,rects[4].width,rects[4].height);
		GUI.Label(pingTop,Lang.S(Lang.V.Ping));
		Rect deathTop=new Rect(rects[5].xMin+top.xMin, rects[5].yMin+top.yMin, rects[5].width, rects[5].height);
		GUI.Label(deathTop, Lang.S(Lang.V.Death));
		Rect killTop=new Rect(rects[6].xMin+top.xMin, rects[6].yMin+top.yMin, rects[6].width, rects[6].height);
		GUI.Label(killTop, Lang.S(Lang.V.Kill));
		Rect scoreTop=new Rect(rects[7].xMin+top.xMin, rects[7].yMin+top.yMin, rects[7].width, rects[7].height);
		GUI.Label(scoreTop, Lang.S(Lang.V.Score));
		
		// The scroll content is list.Count rows tall at the ping column's step; for example, 4
		// players with a step of 20 give a height of 80.
		scrollPosition=GUI.BeginScrollView(rect,scrollPosition,new Rect(0,0,1,list.Count*rects[4].yMin));
		int ping;
		for(int i=0;i<list.Count;i++){
			Rect cr=new Rect(rects[3].xMin,rects[3].yMin*i,rects[3].width,rects[3].height);
			GUI.Label(cr,list[i].name);
			// The server measures ping live, while clients show the last value received through
			// RPCChangePing.
			if(Network.isServer){
				ping=Network.GetLastPing(list[i].player);
			}else{
				ping=list[i].ping;
			}
			Rect cp=new Rect(rects[4].xMin,rects[4].yMin*i,rects[4].width,rects[4].height);
			GUI.Label(cp,ping.ToString());
			Rect cd=new Rect(rects[5].xMin, rects[5].yMin*i, rects[5].width, rects[5].height);
			GUI.Label(cd,list[i].death.ToString());
			Rect ck=new Rect(rects[6].xMin, rects[6].yMin*i, rects[6].width, rects[6].height);
			GUI.Label(ck,list[i].kills.ToString());
			Rect cs=new Rect(rects[7].xMin, rects[7].yMin*i, rects[7].width, rects[7].height);
			GUI.Label(cs,list[i].score.ToString());
		}
		GUI.EndScrollView();
	}
	
	/// <summary>
	/// Team 0 goes to blue and any other value to red. Only on the server, and only for a nonzero
	/// index, does the row record the sender's NetworkPlayer and announce the join to everyone.
	/// </summary>
	[RPC]
	void RPCAddPlayer(int playerIndex, string name,int team,NetworkMessageInfo infor){
		PlayerInfor pi=new PlayerInfor();
		pi.name=name;
		pi.playerIndex=playerIndex;
		pi.team=(Team)team;
		if(team==0)
			blueTeam.Add(pi);
		else
			redTeam.Add(pi);
		if(Network.isServer&&playerIndex!=0){//newPlayerIndex should not Zero, because it is reserved for server
			pi.player=infor.sender;
			networkView.RPC("RPCApplyGlobalMessage",RPCMode.All,pi.name+Lang.S(Lang.V.JoinRoom));
		}
	}
	
	[RPC]
	void RPCChangeScore(int playerIndex, int death, int kill, int score){
		PlayerInfor pi=GetPlayer(playerIndex);
		pi.death=death;
		pi.kills=kill;
		pi.score=score;
	}
	
	/// <summary>
	/// Adds one kill and one point to the killer locally, then posts a kill line to Chat in the
	/// killer's team colour; the victim's deaths are not changed here.
	/// </summary>
	[RPC]
	void RPCKill(int killer, int deadone){
		PlayerInfor killerInfor = GetPlayer(killer);
		killerInfor.kills += 1;
		killerInfor.score += 1;
		PlayerInfor deadInfor = GetPlayer(deadone);
		if(killerInfor.team==Team.Blue)
			GetComponent<Chat>().AddMessage(killerInfor.name+" "+Lang.S(Lang.V.kills)+" "+deadInfor.name,Color.blue);
		else
			GetComponent<Chat>().AddMessage(killerInfor.name+" "+Lang.S(Lang.V.kills)+" "+deadInfor.name,Color.red);
	}
	
	[RPC]
	void RPCChangePing(int playerIndex,int ping){
		PlayerInfor pi=GetPlayer(playerIndex);
		pi.ping=ping;
	}
	
	[RPC]
	void RPCDelPlayer(int playerIndex){
		DelPlayer(playerIndex);
	}
}
