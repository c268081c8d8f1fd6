/*
 * Keeps the blue and red team rosters for a networked match and draws them as two scrolling score
 * tables. Entries are added, updated and removed through RPCs, and are looked up by player index
 * or by NetworkPlayer. On the server, DelPlayer relays removals to the other peers, NotifyAllScore
 * and NotifyAllPing push the whole table to one client, and Update resends pings to each client
 * every five seconds. Clients show the ping they last received, while the server reads it live.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreUI : MonoBehaviour
{
	public List<PlayerInfor> blueTeam = new List<PlayerInfor>();
	public List<PlayerInfor> redTeam = new List<PlayerInfor>();
	/// <summary>
	/// Time.time of the last ping broadcast; it starts at 0, so the first broadcast comes once
	/// Time.time reaches 5.
	/// </summary>
	float timer;
	
	public Rect[] rects = new Rect[8];
	public Rect[] topRects = new Rect[2];
	Vector2 blueScrollPosition = Vector2.zero;
	Vector2 redScrollPosition = Vector2.zero;
	
	/// <summary>
	/// Searches blue then red; logs an error and returns null if no entry has the index.
	/// </summary>
	public PlayerInfor GetPlayer(int playerIndex)
	{
		for(int i = 0;i < blueTeam.Count;i ++)
		{
			if(blueTeam[i].playerIndex == playerIndex)
				return blueTeam[i];
		}
		
		for(int i = 0;i < redTeam.Count;i ++)
		{
			if(redTeam[i].playerIndex == playerIndex)
				return redTeam[i];
		}
		
		Debug.LogError("cant find player index="+playerIndex);
		
		return null;
	}
	
	public PlayerInfor GetPlayer(NetworkPlayer p)
	{
		for(int i = 0;i < blueTeam.Count;i ++)
		{
			if(blueTeam[i].player == p)
				return blueTeam[i];
		}
		
		for(int i = 0;i < redTeam.Count;i ++)
		{
			if(redTeam[i].player == p)
				return redTeam[i];
		}
		
		Debug.LogError("cant find player="+p);
		
		return null;
	}
	
	/// <summary>
	/// Removes the first match in each team. On the server the removal is relayed to the others;
	/// peers that receive NetDelPlayer run this again, but as non-servers they do not relay it
	/// further.
	/// </summary>
	public void DelPlayer(int playerIndex)
	{
		for(int i = 0;i < blueTeam.Count;i ++)
		{
			if(blueTeam[i].playerIndex == playerIndex)
			{
				blueTeam.RemoveAt(i);
				break;
			}
		}
		
		for(int i = 0;i < redTeam.Count;i ++)
		{
			if(redTeam[i].playerIndex == playerIndex)
			{
				redTeam.RemoveAt(i);
				break;
			}
		}
		
		if(Network.isServer)
		{
			networkView.RPC("NetDelPlayer",RPCMode.Others,playerIndex);
		}
	}
	
	public void NotifyAllScore(NetworkPlayer p)
	{
		foreach(PlayerInfor player in blueTeam)
		{
			// Arguments follow NetChangeScore's order: index, deaths, kills, score.
			networkView.RPC("NetChangeScore",p,player.playerIndex,player.death,player.kills,player.score);
		}
		
		foreach(PlayerInfor player in redTeam)
		{
			networkView.RPC("NetChangeScore",p,player.playerIndex,player.death,player.kills,player.score);
		}
	}
	
	public void NotifyAllPing(NetworkPlayer p)
	{
		foreach(PlayerInfor player in blueTeam)
		{
			// Index 0 is sent a ping of 0 instead of one read from Network, and NetAddPlayer never
			// records a NetworkPlayer for it.
			if(player.playerIndex == 0)
			{
				networkView.RPC("NetChangePing",p,player.playerIndex,0);
				continue;
			}
			
			networkView.RPC("NetChangePing",p,player.playerIndex,Network.GetLastPing(player.player));
		}
		
		foreach(PlayerInfor player in redTeam)
		{
			if(player.playerIndex == 0)
			{
				networkView.RPC("NetChangePing",p,player.playerIndex,0);
				continue;
			}
			
			networkView.RPC("NetChangePing",p,player.playerIndex,Network.GetLastPing(player.player));
		}
	}
	
	void Update()
	{
		if(!Network.isServer)
			return;
		//change ping
		if(Time.time - timer >= 5)
		{
			foreach(PlayerInfor player in blueTeam)
			{
				// Entry 0 is skipped as a recipient; every other player receives the pings of
				// everyone.
				if(player.playerIndex == 0)
					continue;
				
				NotifyAllPing(player.player);
			}
			
			foreach(PlayerInfor player in redTeam)
			{
				if(player.playerIndex == 0)
					continue;
				
				NotifyAllPing(player.player);
			}
			
			timer = Time.time;
		}
	}

	void OnGUI()
	{
		GUIHelper.SetMatrix();
		GUI.Box(rects[0],"");
		GUI.contentColor = Color.blue;
		DrawList(rects[1],topRects[0],blueTeam,ref blueScrollPosition);

		GUI.contentColor = Color.red;
		DrawList(rects[2],topRects[1],redTeam,ref redScrollPosition);
	}
	
	void DrawList(Rect rect,Rect top,List<PlayerInfor> list,ref Vector2 scrollPosition)
	{
		// Header cells are the column rects shifted by this team's top offset; row cells inside
		// the scroll view use the column's x and yMin*i, so row 0 sits at y 0.
		Rect nameTop = new Rect(rects[3].xMin+top.xMin,rects[3].yMin+top.yMin,
		                      		rects[3].width,rects[3].height);
		GUI.Label(nameTop,Lang.S(Lang.V.Name));

		Rect pingT = new Rect(rects[4].xMin+top.xMin,rects[4].yMin+top.yMin,
		                      rects[4].width,rects[4].height);
		GUI.Label(pingT,Lang.S(Lang.V.Ping));

		Rect deathT = new Rect(rects[5].xMin+top.xMin,rects[5].yMin+top.yMin,
		                      rects[5].width,rects[5].height);
		GUI.Label(deathT,Lang.S(Lang.V.Death));

		Rect killT = new Rect(rects[6].xMin+top.xMin,rects[6].yMin+top.yMin,
		                      rects[6].width,rects[6].height);
		GUI.Label(killT,Lang.S(Lang.V.Kill));

		Rect scoreT = new Rect(rects[7].xMin+top.xMin,rects[7].yMin+top.yMin,
		                       rects[7].width,rects[7].height);
		GUI.Label(scoreT,Lang.S(Lang.V.Score));

		scrollPosition = GUI.BeginScrollView(rect,scrollPosition,
		                                     new Rect(0,0,1,list.Count*rects[4].yMin));
		for(int i = 0;i < list.Count;++ i)
		{
			Rect r = new Rect(rects[3].xMin,rects[3].yMin*i,rects[3].width,rects[3].height);
			GUI.Label(r,list[i].name);
			
			int ping = 0;
			if(Network.isServer)
				ping = Network.GetLastPing(list[i].player);
			else
				ping = list[i].ping;
			Rect pr = new Rect(rects[4].xMin,rects[4].yMin*i,rects[4].width,rects[4].height);
			GUI.Label(pr,ping.ToString());
			
			Rect dr = new Rect(rects[5].xMin,rects[5].yMin*i,rects[5].width,rects[5].height);
			GUI.Label(dr,list[i].death.ToString());
			Rect kr = new Rect(rects[6].xMin,rects[6].yMin*i,rects[6].width,rects[6].height);
			GUI.Label(kr,list[i].kills.ToString());
			Rect sr = new Rect(rects[7].xMin,rects[7].yMin*i,rects[7].width,rects[7].height);
			GUI.Label(sr,list[i].score.ToString());
		}
		GUI.EndScrollView();
	}
	
	[RPC]
	void NetAddPlayer(int playerIndex,string name,int team,NetworkMessageInfo infor)
	{
		PlayerInfor player = new PlayerInfor();
		player.name = name;
		player.playerIndex = playerIndex;
		// Team 0 joins blue; any other value joins red.
		if(team == 0)
		{
			blueTeam.Add(player);
		}
		else
		{
			redTeam.Add(player);
		}
		
		// Only the server records the sender, which ping lookups and targeted RPCs need; entry 0
		// keeps the default NetworkPlayer.
		if(Network.isServer && playerIndex != 0)
			player.player = infor.sender;
	}
	
	[RPC]
	void NetChangeScore(int playerIndex,int death,int kill,int score)
	{
		PlayerInfor player = GetPlayer(playerIndex);
		player.death = death;
		player.kills = kill;
		player.score = score;
	}
	
	[RPC]
	void NetChangePing(int playerIndex,int ping)
	{
		PlayerInfor player = GetPlayer(playerIndex);
		player.ping = ping;
	}
	
	[RPC]
	void NetDelPlayer(int playerIndex)
	{
		DelPlayer(playerIndex);
	}

	/// <summary>
	/// One roster row; its ping field is read only on clients, where NetChangePing fills it.
	/// </summary>
	public class PlayerInfor
	{
		public static int lastPlayerIndex;
		
		public static int myIndex;
		public int playerIndex;
		public NetworkPlayer player;
			
		public string name;
		public int score;
		public int kills;
		public int death;
		public int ping;
	}
}
