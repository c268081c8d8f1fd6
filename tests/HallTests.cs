/*
 * Exercises the multiplayer Hall through the Play harness: hosting a room, the limits on its
 * fields, the way back, and a hosted room seen from a second process. Each test begins at the main
 * menu and reaches the Hall through ToHall. It reads the screen through Engine.Controls and the
 * shared state through CrossScene.Instance(). Type relies on the room form's text fields appearing
 * in Engine.Controls in form order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests
{
	// The Hall as Multiple Game reaches it: the main menu's button, then RobotSelect's Next ("Play").
	static void ToHall()
	{
		Play.Click("Multiple Game");
		Assert.Equal("RobotSelect", Play.Scene);
		Play.Click("Play");
		Assert.Equal("Hall", Play.Scene);
	}

	static bool Shown(string kind, string text)
	{
		return Engine.Controls.Any(c => c.kind == kind && (c.text == text || c.value == text));
	}

	// Types into the room's field: 0 the name, 1 the max players.
	static void Type(int field, string text)
	{
		var shown = Engine.Controls;
		// The harness numbers controls from 1 across all kinds, so the field-th TextField is
		// turned into its place in the full list. For example, a name field listed third becomes
		// "type 3 r1".
		Play.Do("type " + (shown.IndexOf(shown.Where(c => c.kind == "TextField").ElementAt(field)) + 1) + " " + text);
	}

	[Fact]
	public void HostNamesTheRoomChangesTheMapAndPlaysAsServer()
	{
		Play.Start("mainmenu");
		SingleGameTests.MakeLevel();
		Play.Restart("mainmenu");
		ToHall();
		Play.Click("Start Server");
		Assert.False(Shown("Button", "Start Server"));
		Type(0, "r1");
		Type(1, "8");

		Play.Click("Change");
		Assert.Equal("LevelSelect", Play.Scene);
		Play.Click("Load");
		Play.Click("lvl1");
		Play.Click("OK");
		Play.Click("Back");
		Assert.Equal("Hall", Play.Scene);
		// Reopening the form after the round trip through LevelSelect checks that the name and
		// player count were kept and the chosen map filled in.
		Play.Click("Start Server");
		Assert.True(Shown("TextField", "r1") && Shown("TextField", "8") && Shown("TextField", "lvl1"));

		Play.Click("Play");
		Assert.Equal("NetGame", Play.Scene);
		Assert.True(CrossScene.Instance().isServer && CrossScene.Instance().boolOnline);
		Assert.Equal("r1", CrossScene.Instance().roomName);
		// maxPlayer is unsigned, hence 8u.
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
		// A count below the floor is raised to 2 as soon as it is typed.
		Assert.Equal(2u, CrossScene.Instance().maxPlayer);
		Type(1, "5");
		Type(1, "five");
		// Text that is not a number ends with maxPlayer at 64, and the field shows 64 as well.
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
		// Going back hands RobotSelect the network variant's init callback, while boolOnline is
		// cleared.
		Assert.Equal("InitRobotSelectNet", CrossScene.Instance().cbOnCall.Method.Name);
		Assert.False(CrossScene.Instance().boolOnline);
	}

	// Ann hosts r1 for 8 on lvl1 in one player process; Bob, in another, finds it in the Hall.
	[Fact]
	public void ASecondPlayerFindsTheHostedRoomWithItsNamePlayersMapAndArea()
	{
		string hostFolder = NetGameTests.HostFolder();
		string guestFolder = NetGameTests.Folder("Bob", () => { });
		int port = Peer.FreePort();
		using (Peer master = Peer.MasterServer(port))
		using (Peer host = Peer.Player(hostFolder, port))
		using (Peer guest = Peer.Player(guestFolder, port))
		{
			NetGameTests.Host(host);
			// Waiting for the master's log line keeps the guest from searching before the room is
			// listed.
			master.WaitFor("registered r1");
			guest.Do("click Multiple Game");
			string hall = guest.Do("click Play");
			Assert.Contains("Label \"Directly connectable public IP address.\"", hall);
			// The server list stays empty until Refresh Servers is clicked.
			Assert.DoesNotContain("r1", hall);
			guest.Do("click Refresh Servers");
			string found = guest.Do("wait r1");
			foreach (string shown in new[] { "Label \"r1\"", "Label \"1 / 8\"", "Label \"lvl1\"", "Label \"China Telecom\"", "Button \"Connect\"" })
				Assert.Contains(shown, found);
		}
	}
}
