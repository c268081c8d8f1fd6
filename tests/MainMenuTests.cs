/*
 * Checks the main menu's buttons and the choices it stores, reading each choice back in two ways:
 * from savegame.besharp through Saved, and after Play.Restart, which keeps the working folder but
 * clears the GameSave, Lang and CrossScene singletons, so anything seen then came from disk.
 */
using BECodeLib;
using Xunit;

public class MainMenuTests
{
	/// <summary>
	/// Reads the node at the path as T: int for /lang and /netarea, string for /name in these
	/// tests.
	/// </summary>
	internal static T Saved<T>(string path)
	{
		var be = new BECode();
		be.Load("savegame.besharp", false);
		be.FindNode(path);
		T value;
		be.Read(out value);
		return value;
	}

	[Fact]
	public void EachButtonLoadsItsScene()
	{
		Play.Start("mainmenu");
		Play.Click("Single Game");
		Assert.Equal("RobotSelect", Play.Scene);
		Assert.True(CrossScene.Instance().isServer);
		// The callback's method name tells which robot-select setup the next scene runs, single or
		// networked.
		Assert.Equal("InitRobotSelect", CrossScene.Instance().cbOnCall.Method.Name);

		Play.Restart("mainmenu");
		Play.Click("Multiple Game");
		Assert.Equal("RobotSelect", Play.Scene);
		Assert.Equal("InitRobotSelectNet", CrossScene.Instance().cbOnCall.Method.Name);

		Play.Restart("mainmenu");
		Play.Click("Robot Laboratory");
		Assert.Equal("RobotType", Play.Scene);

		Play.Restart("mainmenu");
		Play.Click("Level Design");
		Assert.Equal("NetLevelEditor", Play.Scene);

		Play.Restart("mainmenu");
		Play.Click("Quit");
		Assert.True(UnityEngine.Engine.QuitRequested);
	}

	[Fact]
	public void LanguageSwitchesAtOnceAndAfterRestart()
	{
		Play.Start("mainmenu");
		// The button names the other language: clicking "English" here switches to simplified
		// Chinese at once and stores that.
		Play.Click("English");
		Assert.NotNull(Play.Control("单人游戏"));
		Assert.Equal((int)Lang.LanguageType.Chinese_Simplified, Saved<int>("/lang"));

		Play.Restart("mainmenu");
		Assert.NotNull(Play.Control("单人游戏"));
		Play.Click("中文");
		Assert.NotNull(Play.Control("Single Game"));
	}

	[Fact]
	public void NameIsSavedAndReadBackAfterRestart()
	{
		Play.Start("mainmenu");
		Play.Click("Change Name");
		Play.AssertHolds("Change Name");
		Play.Do("type Player Ann");
		Play.Click("OK");
		Assert.Equal("Ann", Saved<string>("/name"));

		Play.Restart("mainmenu");
		Assert.Equal("Ann", CrossScene.Instance().yourName);
		Assert.NotNull(Play.Control("Ann"));
	}

	[Fact]
	public void EmptyNameBecomesPlayer()
	{
		Play.Start("mainmenu");
		Play.Click("Change Name");
		// Nothing follows the field name, so the field is empty; the stored name falls back to
		// "Player".
		Play.Do("type Player ");
		Play.Click("OK");
		Assert.Equal("Player", Saved<string>("/name"));
	}

	[Fact]
	public void AreaIsSavedAndReadBackAfterRestart()
	{
		Play.Start("mainmenu");
		// China Telecom is the area shown before any choice.
		Assert.NotNull(Play.Control("China Telecom"));
		Play.Click("Change Area");
		Assert.NotNull(Play.Control("US"));
		Assert.NotNull(Play.Control("China"));
		Play.Click("EU");
		Assert.Equal((int)Lang.V.EU, Saved<int>("/netarea"));

		Play.Restart("mainmenu");
		Assert.Equal(Lang.V.EU, CrossScene.Instance().area);
		Assert.NotNull(Play.Control("EU"));
	}
}
