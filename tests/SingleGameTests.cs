/*
 * Drives the game through its scenes as a player would: it builds and saves a robot in the
 * laboratory and a level in the editor, walks the menus to a NetGame against that level, and then
 * feeds keys, axes, collisions and triggers to the running scene. Saved reads one string back from
 * savegame.besharp, so tests can check what the menus wrote to disk. PathOf turns a component into
 * the path-and-index form that the collide and trigger commands take, and Hit uses it to swing the
 * player's sword into a target. Each test builds its own robot and level before playing.
 */
using System.IO;
using System.Linq;
using BECodeLib;
using UnityEngine;
using Xunit;

public class SingleGameTests
{
	// A walking robot with a sword on a joint, and an animation bound to G that swings it.
	internal static void MakeRobot(string name)
	{
		Play.Restart("mainmenu");
		Play.Click("Robot Laboratory");
		RobotLabTests.Pick("gundum");
		Play.Click("Play");
		RobotLabTests.Attach("Sword", "Body/Shoulder");
		Play.Click("Add Joint,joint can ajust in Animation Editor Model");
		RobotLabTests.RecordSwing();
		Play.Click("Edit Physics Part");
		Play.Do("frames 30");
		RobotLabTests.SaveAs(name);
	}

	// A level with a blue and a red birth block and the given pieces on the cells after them; saved as "lvl1".
	internal static void MakeLevel(params string[] pieces)
	{
		Play.Restart("NetLevelEditor");
		LevelEditorTests.PlantOnGround("BlueBirth", 45, 50);
		LevelEditorTests.PlantOnGround("RedBirth", 55, 50);
		// Pieces go on row 50 starting at cell 47, between the blue birth at 45 and the red at 55;
		// four pieces take cells 47 to 50.
		for (int i = 0; i < pieces.Length; i++)
			LevelEditorTests.PlantOnGround(pieces[i], 47 + i, 50);
		Play.Click("Save");
		RobotLabTests.TypeIn("File Browser", "lvl1");
		Play.Click("OK");
	}

	static string Saved(string path)
	{
		// A fresh BECode loads the file on each call, so every read sees what the menus last
		// wrote.
		var be = new BECode();
		be.Load("savegame.besharp", false);
		be.FindNode(path);
		string value;
		be.Read(out value);
		return value;
	}


	// The n-th text field of the difficulty dialog.
	static void Difficulty(int n, string text)
	{
		// The type command counts all controls from 1, not just this dialog's, so each field keeps
		// its global index: if the dialog's text fields sit at indices 4, 5 and 6, Difficulty(1,
		// ...) sends type 6.
		var fields = Engine.Controls.Select((c, i) => new { c, i }).Where(x => x.c.window == "Difficult Setup" && x.c.kind == "TextField").ToList();
		Play.Do("type " + (fields[n].i + 1) + " " + text);
	}

	static string DifficultyShown(int n)
	{
		// Tests use this to see the value the dialog put back after OK.
		return Engine.Controls.Where(c => c.window == "Difficult Setup" && c.kind == "TextField").ElementAt(n).value;
	}

	// From the main menu through the saved robot to LevelSelect, where lvl1 is loaded.
	static void ChooseLevel()
	{
		Play.Restart("mainmenu");
		Play.Click("Single Game");
		Play.Click("Play");
		Play.Click("Load");
		Play.Click("lvl1");
		Play.Click("OK");
	}

	// On to NetGame against lvl1, with the given enemies, damage rate and health.
	internal static void StartGame(string enemies, string damage, string health)
	{
		ChooseLevel();
		Play.Click("Play");
		Difficulty(0, enemies);
		Difficulty(1, damage);
		Difficulty(2, health);
		Play.Click("OK");
		// A hundred frames pass after OK so callers find the robots already placed in NetGame.
		Play.Do("frames 100");
	}

	/// <summary>
	/// After a death and respawn this returns the new body, so tests keep the old one in a local
	/// when they need it.
	/// </summary>
	static RobotMember Mine { get { return NetBirthPoint.focusBody.GetComponent<RobotMember>(); } }

	static RobotMember[] Enemies
	{
		// Only live AI robots count, so a killed enemy drops out of this list before its
		// replacement appears.
		get { return Object.FindObjectsOfType(typeof(RobotAI)).Cast<RobotAI>().Select(ai => ai.GetComponent<RobotMember>()).Where(m => !m.boolDie).ToArray(); }
	}

	static string PathOf(Component c)
	{
		// Builds the slash path from the root down, then appends the 1-based position among all
		// objects at that path, so the second of two objects at the same path gets #2; an object
		// missing from FindAll gives #0.
		string path = c.name;
		for (Transform t = c.transform.parent; t != null; t = t.parent)
			path = t.name + "/" + path;
		int n = Engine.FindAll(path).ToList().IndexOf(c.gameObject) + 1;
		return path + "#" + n;
	}

	// The player swings the sword (G) and it meets a part of the robot at that speed.
	static void Hit(Component target, float speed)
	{
		Play.Do("key G");
		// The sword is looked up on the focus body on each call, so after a respawn the hit comes
		// from the new robot.
		Play.Do("collide " + PathOf(NetBirthPoint.focusBody.transform.Find("Shoulder/Sword")) + " " + PathOf(target) + " " + speed);
	}

	static ScoreUI Score { get { return GameObject.Find("/Main Camera").GetComponent<ScoreUI>(); } }

	[Fact]
	public void RobotSelectShowsTheSavedRobotsAndTurnsToTheNext()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeRobot("bot2");
		Play.Restart("mainmenu");
		Play.Click("Single Game");
		// Entering Single Game already stores a robot in the save, the same one that CrossScene
		// holds and that the window shows under its short name.
		string first = Saved("/robot");
		Assert.Equal(first, CrossScene.Instance().selectRobot);
		Assert.NotNull(Engine.Controls.FirstOrDefault(c => c.kind == "Window" && c.text == "robots/" + MD5Helper.Instance().GetShortName(first)));

		// Clicking 3 turns to the next robot; a press and release on the second board turns back
		// to the first.
		Play.Click("3");
		string second = Saved("/robot");
		Assert.NotEqual(first, second);
		Assert.Equal(second, CrossScene.Instance().selectRobot);
		Play.Do("point Boards/Board2");
		Play.Do("down 0");
		Play.Do("up 0");
		Assert.Equal(first, Saved("/robot"));

		Play.Click("Play");
		Assert.Equal("LevelSelect", Play.Scene);
		Play.Click("Back");
		Assert.Equal("RobotSelect", Play.Scene);
		Play.Click("Back");
		Assert.Equal("mainmenu", Play.Scene);
	}

	[Fact]
	public void LevelSelectShowsTheChosenLevelAndPlayStartsTheGameWithTheDifficulty()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel("Stone");
		ChooseLevel();
		// Blocks come back in the order they were planted, and the saved level name is the single
		// file in the levels folder.
		Assert.Equal(new[] { "BlueBirth", "RedBirth", "Stone" }, GameObject.Find("/Plane").GetComponentsInChildren<Block>().Select(b => b.name));
		Assert.Equal(Path.GetFileName(Directory.GetFiles("levels").Single()), Saved("/level"));

		Play.Click("Play");
		// These are the values shown before any typing: 5 enemies, a damage rate of 0.5 and 100
		// health.
		Assert.Equal(new[] { "5", "0.5", "100" }, Enumerable.Range(0, 3).Select(DifficultyShown));
		Difficulty(0, "2");
		Difficulty(1, "0.7");
		Difficulty(2, "60");
		Play.Click("OK");
		Assert.Equal("NetGame", Play.Scene);
		Assert.Equal(2u, CrossScene.Instance().enemyNum);
		Assert.Equal(0.7f, CrossScene.Instance().enemyDamage);
		Assert.Equal(60f, CrossScene.Instance().enemyHP);
	}

	[Fact]
	public void DifficultyValuesThatAreNotNumbersFallBack()
	{
		Play.Start("mainmenu");
		MakeLevel();
		// Skips the robot menus: the level is set directly on CrossScene, and one frame passes
		// before Play.
		Play.Restart("LevelSelect");
		CrossScene.Instance().selectLevel = "lvl1";
		Play.Do("frames 1");
		Play.Click("Play");
		// Each value that is not a number is replaced by its default and the dialog stays open, so
		// the scene never leaves LevelSelect.
		Difficulty(0, "many");
		Play.Click("OK");
		Assert.Equal("5", DifficultyShown(0));
		Difficulty(1, "hard");
		Play.Click("OK");
		Assert.Equal("0.5", DifficultyShown(1));
		Difficulty(2, "lots");
		Play.Click("OK");
		Assert.Equal("100", DifficultyShown(2));
		Assert.Equal("LevelSelect", Play.Scene);
	}

	[Fact]
	public void TheGameBuildsTheLevelWithThePlayersRobotAtTheBlueBirthAndAIRobotsAtTheRed()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel("Stone");
		StartGame("2", "0.7", "60");
		Assert.Equal(3, GameObject.Find("/Plane").GetComponentsInChildren<Block>().Length);
		Vector3 blue = GameObject.Find("/Plane/BlueBirth").transform.position, red = GameObject.Find("/Plane/RedBirth").transform.position;
		Assert.Equal(Team.Blue, Mine.team);
		// Only the player's foot takes input.
		Assert.True(NetBirthPoint.focusBody.transform.Find("Foot").GetComponent<BodyMove>().boolControl);
		Assert.Equal(blue.x, Mine.transform.position.x, 3);
		RobotMember enemy = Enemies.Single();
		Assert.Equal(Team.Red, enemy.team);
		Assert.Equal(60, enemy.maxHealth);
		Assert.Equal(0.7f, enemy.damageRate);
		Assert.Equal(red.x, enemy.transform.position.x, 3);
		Assert.Equal(new[] { "Player" }, Score.blueTeam.Select(p => p.name));
		Assert.Equal(Team.Red, Score.redTeam.Single().team);

		Play.Do("axis Vertical 1");
		Play.Do("frames 20");
		// Twenty frames of forward input must move the foot off the blue birth's x, compared to
		// one decimal place.
		Assert.NotEqual(blue.x, NetBirthPoint.focusBody.transform.Find("Foot").position.x, 1);

		// The same body driven as a vehicle (a value only the inspector sets): Horizontal turns it.
		Transform foot = NetBirthPoint.focusBody.transform.Find("Foot");
		foot.GetComponent<RobotMove>().boolVehicleMode = true;
		float heading = foot.eulerAngles.y;
		Play.Do("axis Vertical 0");
		Play.Do("axis Horizontal 1");
		Play.Do("frames 2");
		// Mathf.Repeat keeps the heading change between 0 and 360 even across the wrap: a turn
		// from 359 to 3 degrees gives 4, which is in range, while a turn the other way gives about
		// 356 and fails.
		Assert.InRange(Mathf.Repeat(foot.eulerAngles.y - heading, 360), 1f, 90f);
	}

	[Fact]
	public void ASwordHitDealsDamageBySpeedAndAKillScoresAndTheAIRespawnsWhileItHasLives()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel();
		StartGame("1", "0.5", "60");
		RobotMember enemy = Enemies.Single();
		// At speed 20 with a damage rate of 0.5, the enemy's 60 health drops to 40.
		Hit(enemy.transform.Find("Shoulder"), 20);
		Assert.Equal(40, enemy.health, 3);
		// Sixty frames separate the first hit from the harder one that kills.
		Play.Do("frames 60");
		Hit(enemy.transform.Find("Shoulder"), 50);
		Assert.True(enemy.boolDie);
		ScoreUI.PlayerInfor me = Score.blueTeam.Single();
		Assert.Equal(1, me.kills);
		Assert.Equal(1, me.score);
		Assert.Equal(1, Score.redTeam.Single().death);
		Assert.Contains(Engine.Controls, c => c.value == "Player kills 机器人");

		// After 100 frames a new AI robot stands in for the dead one, and killing it too leaves
		// none.
		Play.Do("frames 100");
		RobotMember second = Enemies.Single();
		Assert.NotSame(enemy, second);
		Hit(second.transform.Find("Shoulder"), 100);
		Play.Do("frames 100");
		Assert.Empty(Enemies);
	}

	[Fact]
	public void AStoneInTheTopLayerBreaksUnderASwordHit()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel("Stone");
		StartGame("0", "0.5", "100");
		GroundPlane plane = LevelEditorTests.Plane;
		StoneBlock stone = plane.GetComponentInChildren<StoneBlock>();
		// The same stone, as if it stood in the plane's top layer.
		plane.buildings[stone.posX, stone.posY, stone.posZ] = null;
		// Clearing the old cell before filling the new one keeps buildings holding the stone in
		// exactly one cell, matching its posY.
		stone.posY = (byte)(plane.blockNumY - 1);
		plane.buildings[stone.posX, stone.posY, stone.posZ] = stone;
		// The stone must end up inactive and a hit effect must appear.
		Hit(stone, 60);
		Assert.False(stone.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("hit effect(Clone)"));
	}

	[Fact]
	public void BlocksPickupsAndTheDeadZoneActOnARobotThatTouchesThem()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel("DeadZone", "Landmine", "HealthGenerator", "EnergyGenerator");
		StartGame("0", "0.5", "100");
		string foot = PathOf(NetBirthPoint.focusBody.transform.Find("Foot"));
		string shoulder = PathOf(NetBirthPoint.focusBody.transform.Find("Shoulder"));
		Play.Do("trigger Plane/DeadZone " + foot);
		// The dead zone on the plane halves health from 100 to 50, and then the landmine takes the
		// rest and removes itself.
		Assert.Equal(50, Mine.health, 3);
		Play.Do("trigger Plane/Landmine " + foot);
		Assert.Equal(0, Mine.health, 3);
		Assert.Null(GameObject.Find("Plane/Landmine"));
		Play.Do("frames 150");

		// The 150 frames respawn the robot as a new body, so the paths are built again.
		Play.Do("trigger Plane/DeadZone " + PathOf(NetBirthPoint.focusBody.transform.Find("Foot")));
		Play.Do("trigger HealthPack(Clone)/pickup " + PathOf(NetBirthPoint.focusBody.transform.Find("Shoulder")));
		Assert.Equal(100, Mine.health, 3);
		Play.Do("frames 1");
		Assert.Null(GameObject.Find("HealthPack(Clone)"));
		float energy = Mine.energy;
		Play.Do("trigger EnergyPack(Clone)/pickup " + PathOf(NetBirthPoint.focusBody.transform.Find("Shoulder")));
		// The pickup's 50, and what the robot makes in the frame.
		Assert.InRange(Mine.energy, energy + 50, energy + 50.05f);

		RobotMember mine = Mine;
		// The DeadZone at the root kills outright, unlike the one on the plane.
		Play.Do("trigger /DeadZone " + PathOf(NetBirthPoint.focusBody.transform.Find("Foot")));
		Assert.True(mine.boolDie);
	}

	[Fact]
	public void TheScoreBoardShowsWhileScoreIsHeldAndTheTimerResetsTheLevel()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel("Landmine");
		StartGame("0", "0.5", "100");
		// The board's Player label shows only while Score is held.
		Play.Do("hold Score");
		Assert.Contains(Engine.Controls, c => c.kind == "Label" && c.text == "Player");
		Play.Do("release Score");
		Assert.DoesNotContain(Engine.Controls, c => c.kind == "Label" && c.text == "Player");
		Assert.Contains(Engine.Controls, c => c.text == "1:57");

		Play.Do("trigger Plane/Landmine " + PathOf(NetBirthPoint.focusBody.transform.Find("Foot")));
		Assert.Null(GameObject.Find("Plane/Landmine"));
		// The timer counts down to 0:1; 100 frames later it restarts at 1:59, with the used
		// landmine back in the plane.
		Play.Do("frames 5800");
		Assert.Contains(Engine.Controls, c => c.text == "0:1");
		Play.Do("frames 100");
		Assert.Contains(Engine.Controls, c => c.text == "1:59");
		Assert.NotNull(GameObject.Find("Plane/Landmine"));
	}

	[Fact]
	public void MenuBackReturnsToLevelSelectAndSuicideKillsThePlayersRobot()
	{
		Play.Start("mainmenu");
		MakeRobot("bot1");
		MakeLevel();
		StartGame("0", "0.5", "100");
		RobotMember mine = Mine;
		Play.Do("button Menu");
		// Suicide from the menu kills the current body, and 150 frames later Mine returns a
		// different one.
		Play.Click("Suicide");
		Assert.True(mine.boolDie);
		Play.Do("frames 150");
		Assert.NotSame(mine, Mine);

		Play.Do("button Menu");
		Play.Click("Back");
		Assert.Equal("LevelSelect", Play.Scene);
		// OK goes through without typing, and the player is placed at the blue birth again as the
		// only blue entry, with player index 0.
		Play.Click("Play");
		Play.Click("OK");
		Play.Do("frames 100");
		Assert.Equal(GameObject.Find("/Plane/BlueBirth").transform.position.x, Mine.transform.position.x, 3);
		Assert.Equal(0, Score.blueTeam.Single().playerIndex);

		Play.Do("button Menu");
		Play.Click("Back");
		// From NetGame, Back twice reaches RobotSelect.
		Play.Click("Back");
		Assert.Equal("RobotSelect", Play.Scene);
	}

	[Fact]
	public void AThrusterHeatedPastItsBurnPointBurnsItsRobot()
	{
		RobotLabTests.OpenLab("gundum");
		RobotLabTests.Attach("Thrust", "Body/Shoulder");
		RobotLabTests.SaveAs("jet");
		MakeLevel();
		StartGame("0", "0.5", "100");
		// Heat of 90 passes the thruster's burn point, and over 60 frames its robot drops from 100
		// to 97 health.
		NetBirthPoint.focusBody.GetComponentInChildren<Thrust>().Heat(90);
		Play.Do("frames 60");
		Assert.Equal(97, Mine.health, 3);
	}

	[Fact]
	public void AMagnetHoldsAnArrowWhoseArchersBodyIsGone()
	{
		RobotLabTests.OpenLab("gundum");
		RobotLabTests.Attach("Bow", "Body/Shoulder");
		// None and then F tie the bow to the F key, as in the cannon test.
		Play.Click("None");
		Play.Do("key F");
		RobotLabTests.Attach("Magnet", "Body/Shoulder");
		RobotLabTests.SaveAs("archer");
		MakeLevel();
		StartGame("0", "0.5", "100");
		Play.Do("frames 600");
		Play.Do("key F");
		RobotMember archer = Mine;
		Arrow arrow = Object.FindObjectsOfType(typeof(Arrow)).Cast<Arrow>().Single(a => a.teamMember == archer);
		// The archer dies by suicide, and after 520 frames the arrow no longer finds its body.
		Play.Do("button Menu");
		Play.Click("Suicide");
		Play.Do("frames 520");
		Assert.Null(arrow.FindBody());
		Rigidbody held = arrow.rigidbody;

		var printed = new StringWriter();
		// Console output is captured around the collision and restored in finally, so an exception
		// the engine prints fails the test and the console is never left redirected.
		TextWriter console = System.Console.Out;
		System.Console.SetOut(printed);
		try { Play.Do("collide " + PathOf(NetBirthPoint.focusBody.GetComponentInChildren<Magnet>()) + " " + PathOf(arrow)); }
		finally { System.Console.SetOut(console); }
		Assert.DoesNotContain("Exception", printed.ToString());
		// The respawned robot's magnet must hold the arrow through a fixed joint.
		Assert.Contains(NetBirthPoint.focusBody.GetComponentsInChildren<FixedJoint>(), j => ReferenceEquals(j.connectedBody, held));
	}

	[Fact]
	public void ATanksCannonFiresOnItsKey()
	{
		Play.Start("mainmenu");
		Play.Click("Robot Laboratory");
		// Unlike the other laboratory setups, no robot is picked before Play.
		Play.Click("Play");
		RobotLabTests.Attach("Cannon", "Body/Shoulder");
		Play.Click("None");
		Play.Do("key F");
		RobotLabTests.SaveAs("tank1");
		MakeLevel();
		StartGame("0", "0.5", "100");
		Play.Do("frames 500");
		Play.Do("key F");
		// A cannonball clone must exist after F is pressed, 500 frames into the game.
		Assert.NotNull(GameObject.Find("CannonBall(Clone)"));
	}
}
