/*
 * Drives the level editor scene with the same text commands a player sends, then checks the ground
 * plane's grid of buildings, the orbit camera and the blocks' panels. The static helpers turn a
 * grid cell into a mouse position through the main camera, press buttons and plant pieces, so each
 * test reads as user actions followed by checks on scene objects. Each test begins with
 * Play.Start, which gives it a fresh working folder and engine. The save-and-load test keeps its
 * levels folder across Play.Restart, which starts the game again in the same folder.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelEditorTests
{
	// A new start of the game: the facing last given to a block, kept across scenes, is forgotten.
	public LevelEditorTests()
	{
		// Reflection is needed because the field is private and static; left alone, a block placed
		// in one test would start from the turn left by an earlier test, so checks such as
		// rotation 1 after one Turn would depend on test order.
		typeof(Block).GetField("lastRotation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
	}

	/// <summary>
	/// Looked up on every access, because each Start or Restart builds a new scene and a kept
	/// reference would point into the old one.
	/// </summary>
	internal static GroundPlane Plane { get { return GameObject.Find("/Plane").GetComponent<GroundPlane>(); } }

	static EditorCamera Orbit { get { return GameObject.Find("/Main Camera").GetComponent<EditorCamera>(); } }

	/// <summary>
	/// Searches the plane's children, so the count does not depend on the buildings grid that the
	/// tests also check.
	/// </summary>
	static Block[] Blocks { get { return Plane.GetComponentsInChildren<Block>(); } }

	// The mouse onto a world point, as the main camera sees it.
	internal static void Aim(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		// Fails at once when the point is behind the camera (z <= 0) or outside the window, where
		// no click could land.
		Assert.True(s.x > 0 && s.x < Screen.width && s.y > 0 && s.y < Screen.height && s.z > 0, "off the screen: " + world);
		// Screen y counts up from the bottom, while the mouse command counts down from the top,
		// hence Screen.height - s.y; InvariantCulture keeps the decimal point a dot on any
		// machine.
		Play.Do(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", s.x, Screen.height - s.y));
	}

	internal static void Press(int button)
	{
		Play.Do("down " + button);
		Play.Do("up " + button);
	}

	// Picks a piece in the "Towers" window and plants it on the ground cell (x, z).
	internal static Block PlantOnGround(string piece, int x, int z)
	{
		Play.Click("[" + piece + "]");
		Aim(Plane.GetWorldPos(x, 0, z));
		Press(0);
		// Returns whatever the grid holds at height 0 afterwards, so a refused placement gives
		// null or the block already there.
		return Plane.buildings[x, 0, z];
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(expected == actual, expected + " != " + actual);
	}

	// The number of the n-th control of a kind on the screen.
	static string Nth(string kind, int n)
	{
		var shown = Engine.Controls;
		// Counts from 1 over all controls on the screen, as the type command does, while n counts
		// from 0 within the kind; for example, the first slider behind six other controls gives
		// "7".
		return (shown.IndexOf(shown.Where(c => c.kind == kind).ElementAt(n)) + 1).ToString();
	}

	[Fact]
	public void PendingPieceFollowsTheMouseAndIsPlantedOnTheGroundOrOnTop()
	{
		Play.Start("NetLevelEditor");
		Play.Click("Stone Block,Can break");
		Aim(Plane.GetWorldPos(50, 0, 50));
		// The pending stone already stands on the aimed cell before any click.
		Near(Plane.GetWorldPos(50, 0, 50), Plane.creatingBuilding.transform.position);
		Press(0);
		Block stone = Plane.buildings[50, 0, 50];
		Assert.IsType<StoneBlock>(stone);
		Assert.Equal("Stone", stone.name);
		// Placing also focuses the orbit camera on the new block and enables its panel.
		Assert.Same(stone.transform, Orbit.focus);
		Assert.True(stone.GetComponent<BlockUI>().enabled);

		Play.Click("[Light]");
		// Pointing at the placed stone aims at the cell above it, y 1, so the light stacks on top.
		Play.Do("point /Plane/Stone");
		Near(Plane.GetWorldPos(50, 1, 50), Plane.creatingBuilding.transform.position);
		Press(0);
		Block light = Plane.buildings[50, 1, 50];
		Assert.IsType<LightBlock>(light);
		Assert.Equal(new[] { 50, 1, 50 }, new[] { (int)light.posX, (int)light.posY, (int)light.posZ });
		Near(Plane.GetWorldPos(50, 1, 50), light.transform.position);
	}

	[Fact]
	public void TakenCellsRefuseASecondBlock()
	{
		Play.Start("NetLevelEditor");
		PlantOnGround("Stone", 50, 50);
		Play.Click("[Light]");
		Play.Do("point /Plane/Stone");
		Press(0);
		Play.Click("[Box]");
		Aim(Plane.GetWorldPos(55, 0, 50));
		Near(Plane.GetWorldPos(55, 0, 50), Plane.creatingBuilding.transform.position);
		// For this point the test expects no usable cell: the pending box is parked at (0, 100000,
		// 0), and the click after it adds nothing, which leaves 2 blocks.
		Aim(new Vector3(1, 0.2f, 0.5f));
		Near(new Vector3(0, 100000, 0), Plane.creatingBuilding.transform.position);
		Press(0);
		Assert.Equal(2, Blocks.Length);
		Assert.IsType<LightBlock>(Plane.buildings[50, 1, 50]);

		// The door's leaves take its clicks; the ground of its cell between them is taken too.
		Block door = PlantOnGround("Door", 60, 50);
		Play.Do("point /Plane/Door/Left");
		Assert.Same(door, Block.mouseInBlock);
		Aim(Plane.GetWorldPos(60, 0, 50) + new Vector3(0, 0, 0.4f));
		// On the door's cell, between its leaves, the box is parked at (10000, 10000, 10000)
		// instead, and the grid keeps the door.
		Near(new Vector3(10000, 10000, 10000), Plane.creatingBuilding.transform.position);
		Press(0);
		Assert.Equal(3, Blocks.Length);
		Assert.Same(door, Plane.buildings[60, 0, 50]);
	}

	[Fact]
	public void RightClickDropsThePendingPieceThenDeletesTheBlockAndFreesItsCell()
	{
		Play.Start("NetLevelEditor");
		Block box = PlantOnGround("Box", 40, 50);
		Play.Do("point /Plane/Box");
		Press(1);
		// The first right click only drops the pending piece. A destroyed Unity object tests
		// false, so the asserts on box show whether it still exists.
		Assert.False(Plane.creatingBuilding);
		Assert.True(box);
		Press(1);
		// The second right click, with the mouse over the box, destroys it and empties its cell,
		// so the cell takes a new stone.
		Assert.False(box);
		Assert.Null(Plane.buildings[40, 0, 50]);
		Assert.IsType<StoneBlock>(PlantOnGround("Stone", 40, 50));
	}

	[Fact]
	public void ClickedBlockIsFocusedAndItsPanelTurnsIt()
	{
		Play.Start("NetLevelEditor");
		Block first = PlantOnGround("Stone", 45, 50);
		Block second = PlantOnGround("Stone", 55, 50);
		// Drops the pending second stone, so the next left click selects instead of placing.
		Press(1);
		Aim(first.collider.bounds.center);
		Press(0);
		Assert.Same(first.transform, Orbit.focus);
		Assert.True(first.GetComponent<BlockUI>().enabled);
		Assert.False(second.GetComponent<BlockUI>().enabled);
		Play.Click("Turn");
		Assert.Equal(1, first.rotation);
		// One Turn is a quarter turn: rotation 1, or 90 degrees about y, checked to 3 decimals.
		Assert.Equal(90, first.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void LightPanelSlidersSetColourAndRange()
	{
		Play.Start("NetLevelEditor");
		LightBlock light = (LightBlock)PlantOnGround("Light", 50, 50);
		// Sliders 0 and 1 set red and green and slider 3 the range; blue keeps 1, as the expected
		// colour shows.
		Play.Do("type " + Nth("Slider", 0) + " 0.2");
		Play.Do("type " + Nth("Slider", 1) + " 0.5");
		Play.Do("type " + Nth("Slider", 3) + " 40");
		Assert.Equal(new Color(0.2f, 0.5f, 1), light.pointlight.color);
		Assert.Equal(new Color(0.2f, 0.5f, 1), light.renderer.material.color);
		Assert.Equal(40, light.pointlight.range);
	}

	[Fact]
	public void SavedLevelLoadsIntoAFreshPlaneWithItsKindsCellsTurnsAndLight()
	{
		Play.Start("NetLevelEditor");
		Block stone = PlantOnGround("Stone", 50, 50);
		Play.Click("Turn");
		Assert.Equal(1, stone.rotation);
		Quaternion turned = stone.transform.rotation;
		Play.Click("[Light]");
		Play.Do("point /Plane/Stone");
		Press(0);
		Play.Do("type " + Nth("Slider", 2) + " 0.25");
		Play.Do("type " + Nth("Slider", 3) + " 60");
		PlantOnGround("BlueBirth", 40, 40);
		PlantOnGround("RedBirth", 30, 50);
		// Name, cell and rotation of each block in hierarchy order, compared again after the load.
		var saved = Blocks.Select(b => b.name + b.posX + "," + b.posY + "," + b.posZ + "/" + b.rotation).ToArray();
		Assert.Equal(4, saved.Length);

		Play.Click("Save");
		Play.Click("OK");
		// OK with an empty name writes no file.
		Assert.Empty(Directory.GetFiles("levels"));
		Play.Click("Save");
		Play.Do("type " + Nth("TextField", 0) + " lvl1");
		Play.Click("OK");
		string file = Directory.GetFiles("levels").Single();
		Assert.Matches("^lvl1_[0-9A-F]{32}\\.be5$", Path.GetFileName(file));
		// The name holds the typed name, an underscore and 32 upper-case hex digits, which must
		// equal the MD5 of the file.
		Assert.Equal(Regex.Match(file, "_(\\w+)\\.be5").Groups[1].Value, MD5Helper.Instance().GetMD5(file));

		Play.Restart("NetLevelEditor");
		Block box = PlantOnGround("Box", 30, 30);
		Play.Click("Load");
		// Opening Load drops the pending piece.
		Assert.False(Plane.creatingBuilding);
		Play.Click("lvl1");
		Play.Click("OK");
		// Loading replaces the plane's blocks, so the box placed before it is destroyed.
		Assert.False(box);
		Assert.Equal(saved, Blocks.Select(b => b.name + b.posX + "," + b.posY + "," + b.posZ + "/" + b.rotation).ToArray());
		Assert.True(turned == Plane.buildings[50, 0, 50].transform.rotation);
		Assert.Equal(Team.Blue, ((BirthBlock)Plane.buildings[40, 0, 40]).team);
		Assert.Equal(Team.Red, ((BirthBlock)Plane.buildings[30, 0, 50]).team);
		LightBlock loaded = (LightBlock)Plane.buildings[50, 1, 50];
		// Slider 2 set blue to 0.25, and red and green kept 1.
		Assert.Equal(new Color(1, 1, 0.25f), loaded.pointlight.color);
		Assert.Equal(60, loaded.pointlight.range);
		Near(Plane.GetWorldPos(50, 1, 50), loaded.transform.position);
	}

	[Fact]
	public void ArrowsMiddleDragAndTheRotateButtonOrbitTheCameraAndTheWheelZooms()
	{
		Play.Start("NetLevelEditor");
		Assert.Equal(new Vector2(45, -45), Orbit.rotation);
		Play.Do("axis Horizontal 1");
		Play.Do("axis Horizontal 0");
		// Horizontal at 1 and then 0 moves rotation.x from 45 to 43.
		Assert.Equal(43, Orbit.rotation.x, 3);
		Play.Do("axis Vertical -1");
		Play.Do("axis Vertical 0");
		Assert.Equal(-43, Orbit.rotation.y, 3);
		Play.Do("hold Mouse2");
		Play.Do("axis Mouse X 1");
		Play.Do("release Mouse2");
		// A middle drag moves x 2 back, to 45; Mouse X after the release moves nothing.
		Assert.Equal(45, Orbit.rotation.x, 3);
		Play.Do("axis Mouse X 1");
		Assert.Equal(45, Orbit.rotation.x, 3);

		Play.Do("axis Horizontal 1");
		Play.Do("axis Horizontal 0");
		Play.Click("Rotate");
		Assert.Equal(new Vector2(45, -45), Orbit.rotation);
		GUIControl rotate = Play.Control("Rotate");
		// A left drag that starts 5 px inside the Rotate button turns the camera, as the middle
		// button does.
		Play.Do("mouse " + (rotate.rect.x + 5) + " " + (rotate.rect.y + 5));
		Play.Do("down 0");
		Play.Do("axis Mouse Y 1");
		Play.Do("up 0");
		Assert.Equal(-43, Orbit.rotation.y, 3);
		Play.Do("axis Mouse Y 1");
		Assert.Equal(-43, Orbit.rotation.y, 3);

		Play.Do("axis Mouse ScrollWheel 1");
		// One wheel step sets the distance to 20, and the camera stands 20 from its focus.
		Assert.Equal(20, Orbit.distance);
		Assert.Equal(20, Vector3.Distance(Orbit.transform.position, Orbit.focus.position), 3);
	}

	[Fact]
	public void MenuAsksThenReturnsToTheMainMenu()
	{
		Play.Start("NetLevelEditor");
		Play.Do("button Menu");
		Play.AssertHolds("Menu");
		Play.Click("Cancel");
		Assert.Equal("NetLevelEditor", Play.Scene);
		Play.Do("button Menu");
		Play.Click("OK");
		Assert.Equal("mainmenu", Play.Scene);
	}
}
