using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class NetGameTests
{
	// A working folder for a player of that name, with what make puts there through the game (robots, levels).
	internal static string Folder(string name, Action make)
	{
		Play.Start("mainmenu");
		Play.Click("Change Name");
		Play.Do("type Player " + name);
		Play.Click("OK");
		make();
		return Directory.GetCurrentDirectory();
	}

	// Ann's folder: a tank as it comes from the laboratory, and the level lvl1 with a blue and a red birth block.
	internal static string HostFolder()
	{
		return Folder("Ann", () =>
		{
			Play.Restart("mainmenu");
			Play.Click("Robot Laboratory");
			Play.Click("Play");
			RobotLabTests.SaveAs("tank1");
			SingleGameTests.MakeLevel();
		});
	}

	// The number of the text field that shows that value.
	static string Field(string screen, string value)
	{
		Match m = Regex.Match(screen, @"(\d+) TextField """" = " + Regex.Escape(value) + "  @");
		Assert.True(m.Success, "no field " + value + " on\n" + screen);
		return m.Groups[1].Value;
	}

	// The host's way to NetGame: Multiple Game, its robot, the Hall, a room "r1" for 8 on lvl1 chosen in LevelSelect, Play.
	internal static void Host(Peer host)
	{
		host.Do("click Multiple Game");
		host.Do("click Play");
		host.Do("click Start Server");
		host.Do("type noname r1");
		host.Do("type " + Field(host.Do("screen"), "64") + " 8");
		Assert.Contains("== LevelSelect", host.Do("click Change"));
		host.Do("click Load");
		host.Do("click lvl1");
		host.Do("click OK");
		Assert.Contains("== Hall", host.Do("click Back"));
		host.Do("click Start Server");
		Assert.Contains("== NetGame", host.Do("click Play"));
	}

	// A second player finds r1 and connects; both run until its robot is in the game and the host has heard of it.
	static void Join(Peer host, Peer guest)
	{
		guest.Do("click Multiple Game");
		guest.Do("click Play");
		guest.Do("click Refresh Servers");
		Assert.Contains("Label \"r1\"", guest.Do("wait r1"));
		host.Send("wait Bobjoin Room");
		guest.Do("click Connect");
		Assert.Contains("100/100", guest.Do("wait 100/100"));
		Assert.Contains("Bobjoin Room", host.Screen());
		Both(host, "frames 100", guest, "frames 100");
	}

	// Two commands run at once, one by each player; their screens.
	static string[] Both(Peer a, string ca, Peer b, string cb)
	{
		a.Send(ca);
		b.Send(cb);
		return new[] { a.Screen(), b.Screen() };
	}

	static string hostFolder, guestFolder;

	// A session: the master server stand-in, Ann hosting r1 (after 300 frames alone, once her first steps are taken) and
	// Bob, with a walking robot that swings a sword on G, joined. Ann's folder is HostFolder's unless makeHost is given.
	static void Session(Action<Peer, Peer> steps, Func<string> makeHost = null, Action<Peer> hostAlone = null)
	{
		hostFolder = (makeHost ?? HostFolder)();
		guestFolder = Folder("Bob", () => SingleGameTests.MakeRobot("bot2"));
		int port = Peer.FreePort();
		using (Peer master = Peer.MasterServer(port))
		using (Peer host = Peer.Player(hostFolder, port))
		using (Peer guest = Peer.Player(guestFolder, port))
		{
			Host(host);
			if (hostAlone != null)
				hostAlone(host);
			host.Do("frames 300");
			Join(host, guest);
			steps(host, guest);
		}
	}

	static float F(Group g) { return float.Parse(g.Value, CultureInfo.InvariantCulture); }

	// Where the objects list shows the foot of that robot.
	static Vector3 Foot(string objects, string body)
	{
		Match m = Regex.Match(objects, Regex.Escape(body) + @" @[^\n]*\n\s*Foot @\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
		Assert.True(m.Success, "no " + body + " in\n" + objects);
		return new Vector3(F(m.Groups[1]), F(m.Groups[2]), F(m.Groups[3]));
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.2f, expected + " != " + actual);
	}

	// A player's row on the score board: its column's x, ping, deaths, kills, score.
	static string[] Row(string screen, string name)
	{
		Match m = Regex.Match(screen, "Label \"" + name + "\"[^@\\n]*@(\\d+),.*\\n.*Label \"(-?\\d+)\".*\\n.*Label \"(\\d+)\".*\\n.*Label \"(\\d+)\".*\\n.*Label \"(\\d+)\"");
		Assert.True(m.Success, "no row " + name + " on\n" + screen);
		return Enumerable.Range(1, 5).Select(i => m.Groups[i].Value).ToArray();
	}

	[Fact]
	public void AJoiningPlayerGetsTheFilesItLacksTheSmallerTeamBothRobotsMovingAndAKillScoredOnBoth()
	{
		Session((host, guest) =>
		{
			Assert.Contains("Download Map OK", guest.Do("screen"));
			foreach (string[] file in new[] { new[] { "levels", "lvl1_*" }, new[] { "robots", "tank1_*" }, new[] { "robots", "bot2_*" } })
			{
				string[] copies = new[] { hostFolder, guestFolder }.Select(f => Directory.GetFiles(Path.Combine(f, file[0]), file[1]).Single()).ToArray();
				Assert.Equal(Path.GetFileName(copies[0]), Path.GetFileName(copies[1]));
				Assert.Equal(File.ReadAllBytes(copies[0]), File.ReadAllBytes(copies[1]));
			}

			string[] objects = Both(host, "objects", guest, "objects");
			Near(Foot(objects[0], "tankBody(Clone)"), Foot(objects[1], "tankBody(Clone)"));
			Vector3 start = Foot(objects[1], "gundumBody(Clone)");
			Near(start, Foot(objects[0], "gundumBody(Clone)"));
			guest.Do("axis Vertical 1");
			Both(host, "frames 150", guest, "frames 50");
			guest.Do("axis Vertical 0");
			Both(host, "frames 50", guest, "frames 50");
			objects = Both(host, "objects", guest, "objects");
			Vector3 moved = Foot(objects[1], "gundumBody(Clone)");
			Assert.True((moved - start).magnitude > 1, start + " -> " + moved);
			Near(moved, Foot(objects[0], "gundumBody(Clone)"));

			guest.Do("key G");
			guest.Do("collide gundumBody(Clone)/Shoulder/Sword tankBody(Clone)/Shoulder 100");
			Both(host, "frames 50", guest, "frames 50");
			foreach (string board in Both(host, "hold Score", guest, "hold Score"))
			{
				Assert.Contains("Bob kills Ann", board);
				string[] ann = Row(board, "Ann"), bob = Row(board, "Bob");
				Assert.Equal(new[] { "132", "1", "0", "0" }, new[] { ann[0], ann[2], ann[3], ann[4] });
				Assert.Equal(new[] { "522", "0", "1", "1" }, new[] { bob[0], bob[2], bob[3], bob[4] });
				Assert.True(int.Parse(ann[1]) >= 0 && int.Parse(bob[1]) >= 0);
			}
		});
	}

	[Fact]
	public void ChatLinesReachBothPlayersInTheSendersTeamColourAndAJoinIsAnnounced()
	{
		Session((host, guest) =>
		{
			Talk(guest, "hello");
			Talk(host, "hi");
			foreach (string screen in Both(host, "frames 20", guest, "frames 20"))
			{
				Assert.Contains("= Bobjoin Room  @", screen);
				Assert.Contains("= Bob:hello in RGBA(1.000, 0.500, 0.500, 1.000)", screen);
				Assert.Contains("= Ann:hi in RGBA(0.500, 0.500, 1.000, 1.000)", screen);
			}
		});
	}

	[Fact]
	public void APlayerWhoJoinsAfterTheHostWalkedSeesItsShoulderOverItsFoot()
	{
		Session((host, guest) =>
		{
			// Ann's robot (the first) stands away from where it was made, its shoulder 5 over its foot.
			string objects = guest.Do("objects");
			Vector3 foot = Foot(objects, "gundumBody(Clone)");
			Assert.True(Math.Abs(foot.x - F(Regex.Match(objects, @"gundumBody\(Clone\) @\(([-\d.]+),").Groups[1])) > 1, objects);
			Match shoulder = Regex.Match(objects, @"halo\(Clone\)[^\n]*\n\s*Shoulder @\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
			Near(foot + new Vector3(0, 5, 0), new Vector3(F(shoulder.Groups[1]), F(shoulder.Groups[2]), F(shoulder.Groups[3])));
		}, () => Folder("Ann", () => { SingleGameTests.MakeRobot("bot1"); SingleGameTests.MakeLevel(); }), host =>
		{
			host.Do("axis Vertical 1");
			host.Do("frames 100");
			host.Do("axis Vertical 0");
		});
	}

	// Talk, the line typed into the chat's field, Enter.
	static void Talk(Peer peer, string line)
	{
		Match m = Regex.Match(peer.Do("button Talk"), @"(\d+) TextField """" =   @10,560");
		Assert.True(m.Success, "no chat field");
		peer.Do("type " + m.Groups[1].Value + " " + line);
		peer.Do("key Return");
	}

	static int Timer(string screen)
	{
		Match m = Regex.Match(screen, @"Label ""(\d+):(\d+)""  @482,10");
		Assert.True(m.Success, "no timer on\n" + screen);
		return int.Parse(m.Groups[1].Value) * 60 + int.Parse(m.Groups[2].Value);
	}

	[Fact]
	public void LeavingReturnsToTheHallAndTheHostDropsThePlayerWhoseTimerWasTheHosts()
	{
		Session((host, guest) =>
		{
			string[] screens = Both(host, "frames 10", guest, "frames 10");
			Assert.True(Timer(screens[0]) < 115, screens[0]);
			Assert.InRange(Timer(screens[1]) - Timer(screens[0]), -1, 1);

			guest.Do("button Menu");
			host.Send("wait leave room");
			Assert.Contains("== Hall", guest.Do("click Back"));
			Assert.Contains("Button \"Start Server\"", guest.Do("frames 10"));
			Assert.Contains("Bob leave room", host.Screen());
			string board = host.Do("hold Score");
			Assert.DoesNotContain("Label \"Bob\"", board);
			Row(board, "Ann");
			string objects = host.Do("objects");
			Assert.DoesNotContain("gundumBody(Clone)", objects);
			Assert.Single(Regex.Matches(objects, @"NetBirthPoint\(Clone\) @").Cast<Match>());
		});
	}

	// The single game's NetGame, a lone server: Player against an AI robot that has no lives.
	static void LoneGame()
	{
		Play.Start("mainmenu");
		SingleGameTests.MakeRobot("bot1");
		SingleGameTests.MakeLevel();
		SingleGameTests.StartGame("0", "0.5", "100");
	}

	[Fact]
	public void ANewPlayerJoinsTheTeamWithFewerPlayersAndBlueOnATie()
	{
		LoneGame();
		var game = GameObject.Find("/Main Camera").GetComponent<NetGameUI>();
		var score = GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
		Assert.Equal(new[] { 1, 1 }, new[] { score.blueTeam.Count, score.redTeam.Count });
		game.NotifyClientJoinRoom(Network.player);
		Assert.Equal(new[] { 2, 1 }, new[] { score.blueTeam.Count, score.redTeam.Count });
		game.NotifyClientJoinRoom(Network.player);
		Assert.Equal(new[] { 2, 2 }, new[] { score.blueTeam.Count, score.redTeam.Count });
	}

	[Fact]
	public void TransferManagerRefusesAFileOutsideTheGame()
	{
		LoneGame();
		var transfer = GameObject.Find("/Main Camera").GetComponent<TransferManager>();
		string outside = "../outside" + Guid.NewGuid().ToString("N") + ".be5";
		File.WriteAllBytes(outside, new byte[5000]);
		int got = 0;
		transfer.WantFileFromHost(outside, p => got++);
		Assert.Equal(0, got);
		// Asked again while the first request is still open: it waits with it.
		transfer.WantFileFromHost(outside, p => got++);
		Assert.Equal(0, got);
	}
}
