using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class HallTests
{
	// The Hall as Multiple Game reaches it: the main menu's button, then RobotSelect's Next (CrossScene.OnHall, which
	// InitRobotSelectNet gives it; the RobotSelect scene is being built).
	static void ToHall()
	{
		Play.Click("Multiple Game");
		Assert.Equal("RobotSelect", Play.Scene);
		CrossScene.Instance().OnHall();
		Play.Do("frames 2");
		Assert.Equal("Hall", Play.Scene);
	}

	// A map chosen as LevelSelect's Load chooses it: kept in the save and in CrossScene.
	static void ChooseLevel(string file)
	{
		var be = GameSave.Instance().be;
		be.FindNode("/level");
		be.focusNode.SetObj<string>(file);
		GameSave.Instance().Save();
		CrossScene.Instance().selectLevel = file;
	}

	static bool Shown(string kind, string text)
	{
		return Engine.Controls.Any(c => c.kind == kind && (c.text == text || c.value == text));
	}

	// Types into the room's field: 0 the name, 1 the max players.
	static void Type(int field, string text)
	{
		var shown = Engine.Controls;
		Play.Do("type " + (shown.IndexOf(shown.Where(c => c.kind == "TextField").ElementAt(field)) + 1) + " " + text);
	}

	[Fact]
	public void HostNamesTheRoomChangesTheMapAndPlaysAsServer()
	{
		Play.Start("mainmenu");
		ChooseLevel("arena_0123456789ABCDEF.be5");
		ToHall();
		Play.Click("Start Server");
		Assert.False(Shown("Button", "Start Server"));
		Type(0, "r1");
		Type(1, "8");
		Assert.True(Shown("TextField", "arena"));

		Play.Click("Change");
		Assert.Equal("LevelSelect", Play.Scene);
		// LevelSelect (being built) loads another map, and its Back, online, is CrossScene.OnHall.
		ChooseLevel("dunes_FEDCBA9876543210.be5");
		CrossScene.Instance().OnHall();
		Play.Do("frames 2");
		Play.Click("Start Server");
		Assert.True(Shown("TextField", "r1") && Shown("TextField", "8") && Shown("TextField", "dunes"));

		Play.Click("Play");
		Assert.Equal("NetGame", Play.Scene);
		Assert.True(CrossScene.Instance().isServer && CrossScene.Instance().boolOnline);
		Assert.Equal("r1", CrossScene.Instance().roomName);
		Assert.Equal(8u, CrossScene.Instance().maxPlayer);
	}

	[Fact]
	public void MaxPlayersAreClampedAndARoomWithoutAMapCannotPlay()
	{
		Play.Start("mainmenu");
		ToHall();
		Play.Click("Start Server");
		Assert.False(Shown("Button", "Play"));
		Type(1, "1");
		Assert.Equal(2u, CrossScene.Instance().maxPlayer);
		Type(1, "65");
		Assert.Equal(64u, CrossScene.Instance().maxPlayer);
		Type(1, "5");
		Type(1, "five");
		Assert.Equal(64u, CrossScene.Instance().maxPlayer);
		Assert.True(Shown("TextField", "64"));

		Play.Click("Cancel");
		Assert.True(Shown("Button", "Start Server"));
	}

	[Fact]
	public void BackFromTheHallLeadsToTheOnlineRobotSelect()
	{
		Play.Start("mainmenu");
		ToHall();
		Play.Click("Back");
		Assert.Equal("RobotSelect", Play.Scene);
		Assert.Equal("InitRobotSelectNet", CrossScene.Instance().cbOnCall.Method.Name);
		Assert.False(CrossScene.Instance().boolOnline);
	}

	// A room registered with the master server stand-in as a host in NetGame registers it (the line that
	// MasterServer.RegisterHost sends; the NetGame scene is being built).
	static void Register(TcpClient host, string name, string comment, int players, int limit)
	{
		var writer = new StreamWriter(host.GetStream()) { AutoFlush = true, NewLine = "\n" };
		writer.WriteLine(string.Join("\t", new[] { "REGISTER", "patch30", name, comment, players.ToString(), limit.ToString(), "25002", "0" }.Select(Uri.EscapeDataString)));
	}

	[Fact]
	public void RefreshListsTheRoomsWithNamePlayersMapAndArea()
	{
		int port = Peer.FreePort();
		using (Peer master = Peer.MasterServer(port))
		using (var host = new TcpClient("127.0.0.1", port))
		{
			Register(host, "r1", "arena?" + (int)Lang.V.EU, 1, 8);
			master.WaitFor("registered r1");
			Environment.SetEnvironmentVariable("MASTER_SERVER_PORT", port.ToString());
			try
			{
				Play.Start("mainmenu");
				ToHall();
			}
			finally
			{
				Environment.SetEnvironmentVariable("MASTER_SERVER_PORT", null);
			}
			Assert.True(Shown("Label", "Directly connectable public IP address."));
			Assert.False(Shown("Label", "r1"));
			Play.Click("Refresh Servers");
			Play.Do("wait r1");
			Assert.True(Shown("Label", "r1") && Shown("Label", "1 / 8") && Shown("Label", "arena") && Shown("Label", "EU") && Shown("Button", "Connect"));
		}
	}
}
