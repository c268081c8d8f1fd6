/*
 * Drives the robot laboratory: choosing a body in RobotType, then, in ManEditor, moving parts from
 * the weapon rack onto the body for points, joints, weapon keys, key-frame animations, saving,
 * loading and a test drive. Objects are clicked by hierarchy path through point, down and up, and
 * rack parts by their path under the clone of the current type. Text fields and the time bar are
 * found by their position in Engine.Controls, which is the number the type and click commands
 * take. The tank starts with 100 points, as the Delete test shows. NetGameTests reuses SaveAs.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine;
using Xunit;

public class RobotLabTests
{
	internal static GameObject Go(string path) { return GameObject.Find(path); }

	static int Points { get { return Go("/Main Camera").GetComponent<MainUI>().points; } }

	/// <summary>
	/// For the tank, Rack("Sword") gives Building/Weapon Racks/tank(Clone)/Sword.
	/// </summary>
	internal static string Rack(string part) { return "Building/Weapon Racks/" + CrossScene.Instance().robotType + "(Clone)/" + part; }

	// A click on an object: the mouse onto it, the left button pressed and let go.
	internal static void Pick(string path)
	{
		// A press with the mouse over a scene object, unlike Play.Click, which presses a GUI
		// control.
		Play.Do("point " + path);
		Play.Do("down 0");
		Play.Do("up 0");
	}

	internal static void Attach(string part, string onto)
	{
		// The first pick takes the part from the rack as pending, and the second places it on the
		// target.
		Pick(Rack(part));
		Pick(onto);
	}

	// The mouse onto a point of the world, as the main camera sees it.
	internal static void MouseAt(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		Play.Do(FormattableString.Invariant($"mouse {s.x} {Screen.height - s.y}"));
	}

	internal static void TypeIn(string window, string text)
	{
		// FindIndex gives -1 when the window has no text field, which becomes 0.
		int n = Engine.Controls.ToList().FindIndex(c => c.window == window && c.kind == "TextField") + 1;
		Play.Do("type " + n + " " + text);
	}

	// From the main menu to the laboratory with a robot of that type.
	internal static void OpenLab(string type)
	{
		Play.Start("mainmenu");
		Play.Click("Robot Laboratory");
		// The tank needs no pick: Play with nothing picked opens the lab with the tank.
		if (type != "tank")
			Pick(type);
		Play.Click("Play");
	}

	internal static void SaveAs(string name)
	{
		Play.Click("Save");
		TypeIn("File Browser", name);
		Play.Click("OK");
	}

	static void LoadFile(string shortName)
	{
		Play.Click("Load");
		Play.Click(shortName);
		Play.Click("OK");
		Play.Do("frames 2");
	}

	// A click on the animation editor's time bar (800 px for 5 s from x 100), which adds a key frame there.
	internal static void ClickTimeBar(float seconds)
	{
		// x = 100 + 160 per second (800 px over 5 s), so 1 s is x 260 and 1.5 s is x 340; y 710
		// lies on the bar.
		Play.Do(FormattableString.Invariant($"mouse {100 + 160 * seconds} 710"));
		// The bar is the Animation Editor control that is 800 px wide, numbered from 1.
		Play.Do("click " + (Engine.Controls.ToList().FindIndex(c => c.window == "Animation Editor" && c.rect.width == 800) + 1));
	}

	// An animation whose frame at 1 s turns the sword's joint with the X ring, bound to G.
	internal static void RecordSwing()
	{
		Play.Click("Edit Animation");
		Play.Do("frames 30");
		Play.Click("Add Animation");
		Play.Click("TimeAnim");
		ClickTimeBar(1);
		Pick("Body/Shoulder/Sword");
		// Dragging the X ring by Mouse X 5 turns the selected sword's joint, and the change is
		// written into the key frame at 1 s.
		Play.Do("point RotateBall/X");
		Play.Do("down 0");
		Play.Do("axis Mouse X 5");
		Play.Do("up 0");
		// The button waits for a key, and G binds the animation to it.
		Play.Click("Button to Play this anim in game");
		Play.Do("key G");
	}

	static AnimSet Anims { get { return Go("/Body").GetComponent<AnimSet>(); } }

	[Fact]
	public void ChoosingATypeOpensTheLaboratoryWithItsBodyAndRack()
	{
		Play.Start("mainmenu");
		Play.Click("Robot Laboratory");
		Play.Click("Back");
		Assert.Equal("mainmenu", Play.Scene);

		Play.Click("Robot Laboratory");
		Pick("gundum");
		Assert.Equal("gundum", CrossScene.Instance().robotType);
		// Only the chosen type's spotlight is lit.
		Assert.True(Go("gundum").transform.Find("Spotlight").gameObject.activeSelf);
		Pick("tank");
		Assert.False(Go("gundum").transform.Find("Spotlight").gameObject.activeSelf);
		Pick("gundum");
		Play.Click("Play");
		Assert.Equal("ManEditor", Play.Scene);
		Assert.NotNull(Go("/Body/Foot").GetComponent<RobotMove>());
		Assert.NotNull(Go(Rack("Dagger")));
		Assert.Null(Go("Building/Weapon Racks/tank(Clone)"));
	}

	[Fact]
	public void APartIsPlacedForItsPointsAndRightClickDropsThePendingOne()
	{
		OpenLab("tank");
		Attach("Sword", "Body/Shoulder");
		// The sword costs 20: 100 - 20 = 80.
		Assert.Equal(80, Points);
		Assert.NotNull(Play.Control("Points:80"));
		Assert.Equal(Go("Body/Shoulder").transform, Go("Body/Shoulder/Sword").GetComponent<AttachObj>().parent);

		// Taking a shield from the rack already charges its 15 points (80 to 65); the right click
		// drops it and refunds them, and no loose Shield is left at the root.
		Pick(Rack("Shield"));
		Assert.Equal(65, Points);
		Play.Do("down 1");
		Play.Do("up 1");
		Assert.Equal(80, Points);
		Assert.Null(Go("/Shield"));

		// A part still pending when the animation editor opens is placed there; back in the structure editor it is
		// picked by its mesh collider, as the parts placed before.
		Pick(Rack("Shield"));
		Play.Click("Edit Animation");
		Play.Do("frames 30");
		Pick("Body/Shoulder");
		Play.Click("Edit Physics Part");
		Play.Do("frames 30");
		Assert.NotNull(Go("Body/Shoulder/Sword").GetComponent<MeshCollider>());
		Assert.NotNull(Go("Body/Shoulder/Shield").GetComponent<MeshCollider>());
	}

	[Fact]
	public void ASelectedPartIsDraggedAndDeletedForItsPointsBack()
	{
		OpenLab("tank");
		Attach("Sword", "Body/Shoulder");
		AttachObj sword = Go("Body/Shoulder/Sword").GetComponent<AttachObj>();
		Vector3 bound = sword.bindPosInParent;
		Play.Do("point Body/Shoulder/Sword");
		Play.Do("down 0");
		Assert.True(sword.GetComponent<ObjUI>().enabled);
		// With the button held, the sword is dragged to a point 0.8 left and 0.5 up in the
		// shoulder's space; it stays a child of the shoulder with a new bind position.
		MouseAt(Go("Body/Shoulder").transform.TransformPoint(new Vector3(-0.8f, 0.5f, 0)));
		Play.Do("up 0");
		Assert.Equal(Go("Body/Shoulder").transform, sword.transform.parent);
		Assert.True(Vector3.Distance(bound, sword.bindPosInParent) > 0.5f);

		Play.Click("Delete");
		Assert.Null(Go("Body/Shoulder/Sword"));
		Assert.Equal(100, Points);
		Pick("Body/Shoulder");
		// With the sword gone, picking the shoulder shows the selection cube.
		Assert.True(Go("SelectCube").activeSelf);
	}

	[Fact]
	public void AJointIsAddedAndRemovedAndAWeaponKeyRecorded()
	{
		OpenLab("tank");
		Attach("Sword", "Body/Shoulder");
		Play.Click("Add Joint,joint can ajust in Animation Editor Model");
		Play.Do("frames 1");
		GameObject sword = Go("Body/Shoulder/Sword");
		ConfigurableJoint joint = sword.GetComponent<ConfigurableJoint>();
		Assert.Equal(Go("Body/Shoulder").rigidbody, joint.connectedBody);
		// The joint holds its pose with a slerp drive of spring 10000.
		Assert.Equal(10000, joint.slerpDrive.positionSpring);
		Play.Click("Remove Joint");
		Assert.Null(sword.GetComponent<SphereJoint>());
		Assert.Null(sword.GetComponent<ConfigurableJoint>());

		Attach("Cannon", "Body/Shoulder");
		// None is the cannon's key label until one is set; clicking it opens KeyCode Record, and
		// the next key pressed becomes the weapon's key.
		Play.Click("None");
		Assert.Contains(Engine.Controls, c => c.window == "KeyCode Record");
		Play.Do("key F");
		Assert.Equal(KeyCode.F, Go("Body/Shoulder/Cannon").GetComponent<Weapon>().keyCode);
		Assert.NotNull(Play.Control("F"));
	}

	[Fact]
	public void ASavedRobotLoadsBackWithItsPartsJointKeysAndAnimation()
	{
		OpenLab("tank");
		Attach("Sword", "Body/Shoulder");
		Attach("Shield", "Body/Shoulder");
		Attach("Cannon", "Body/Shoulder");
		Play.Click("None");
		Play.Do("key F");
		Pick("Body/Shoulder/Sword");
		Play.Click("Add Joint,joint can ajust in Animation Editor Model");
		SphereJoint joint = Go("Body/Shoulder/Sword").GetComponent<SphereJoint>();
		RecordSwing();
		TimeAnim anim = Anims.timeAnims[0];
		Vector3 turned = joint.angle;
		Assert.NotEqual(Vector3.zero, turned);
		// frames[1] is the key frame at 1 s; index 1 of its joints holds the sword's joint in this
		// robot.
		Assert.Equal(turned, anim.frames[1].allJoints[1].angle);
		Play.Click("Edit Physics Part");
		Play.Do("frames 30");
		SaveAs("bot1");

		string file = Directory.GetFiles("robots").Single();
		// Upper-case hex without dashes, 32 digits.
		string md5 = BitConverter.ToString(MD5.Create().ComputeHash(File.ReadAllBytes(file))).Replace("-", "");
		Assert.Equal("bot1_" + md5 + ".be5", Path.GetFileName(file));

		Play.Restart("mainmenu");
		Play.Click("Robot Laboratory");
		// Gundum is picked first, so the tank after the load shows that the file sets the robot
		// type.
		Pick("gundum");
		Play.Click("Play");
		LoadFile("bot1");
		Assert.Equal("tank", CrossScene.Instance().robotType);
		Assert.NotNull(Go("/Body/Foot").GetComponent<CarMove>());
		Assert.Equal(new[] { "Sword", "Shield", "Cannon" }, Go("/Body/Shoulder").GetComponent<AttachObj>().sons.Select(s => s.name));
		// 100 - 20 (Sword) - 15 (Shield) - 30 (Cannon) = 35.
		Assert.Equal(35, Points);
		Assert.Equal(KeyCode.F, Go("/Body/Shoulder/Cannon").GetComponent<Weapon>().keyCode);
		Assert.True((Go("/Body/Shoulder/Sword").GetComponent<SphereJoint>().angle - turned).magnitude < 0.01f);
		TimeAnim back = Anims.timeAnims.Single();
		Assert.Equal(KeyCode.G, back.keyCode);
		Assert.Equal(new[] { 0f, 1f }, back.frames.Select(f => f.time));
		Assert.True((back.frames[1].allJoints[1].angle - turned).magnitude < 0.01f);
		// The first frame at 0 s keeps the unturned pose.
		Assert.Equal(Vector3.zero, back.frames[0].allJoints[1].angle);
	}

	[Fact]
	public void SavingIsRefusedWhilePointsAreBelowZero()
	{
		OpenLab("tank");
		foreach (string part in new[] { "Cannon", "Flamethrower", "Axe", "Sword" })
			Attach(part, "Body/Shoulder");
		// Cannon 30, Flamethrower and Axe 55 together, Sword 20: 100 - 105 = -5.
		Assert.Equal(-5, Points);
		Play.Click("Save");
		Assert.Contains(Engine.Controls, c => c.text == "not enough points,you should delete some weapons and try again");
		Play.AssertHolds("Not enough points", "not enough points,you should delete some weapons and try again", "Close");
		Assert.Null(Play.Control("File Browser"));
		Play.Click("Close");
		Pick("Body/Shoulder/Sword");
		Play.Click("Delete");
		// Deleting the sword returns 20, up to 15 points, so this save goes through.
		SaveAs("bot2");
		Assert.Single(Directory.GetFiles("robots"));
	}

	[Fact]
	public void AnimationsAndTheirKeyFramesAreEditedAndPlayed()
	{
		OpenLab("tank");
		Attach("Sword", "Body/Shoulder");
		Play.Click("Add Joint,joint can ajust in Animation Editor Model");
		SphereJoint joint = Go("Body/Shoulder/Sword").GetComponent<SphereJoint>();
		Play.Click("Edit Animation");
		Play.Do("frames 30");
		Play.Click("Add Animation");
		Play.Click("Add Animation");
		Assert.Equal(2, Anims.timeAnims.Count);
		Play.Click("TimeAnim");
		Play.Click("Change Name");
		TypeIn("Change Name", "swing");
		Play.Click("OK");
		// The second animation, index 1, was renamed; after Delete one animation remains.
		Assert.Equal("swing", Anims.timeAnims[1].name);
		Play.Click("Delete");
		TimeAnim anim = Anims.timeAnims.Single();
		Play.Click("TimeAnim");

		// A frame at 1 s on the time bar, moved to 1.5 s, a turn of the joint recorded in it, then dropped.
		ClickTimeBar(1);
		// Clicking the bar adds a frame next to the one at 0 s.
		Assert.Equal(2, anim.frames.Count);
		// Dragging from x 260 (1 s) to x 340 moves the frame to 1.5 s.
		Play.Do("mouse 260 680");
		Play.Do("down 0");
		Play.Do("mouse 340 680");
		Play.Do("up 0");
		Assert.Equal(1.5f, anim.frames[1].time, 3);
		Pick("Body/Shoulder/Sword");
		Play.Do("point RotateBall/Z");
		Play.Do("down 0");
		Play.Do("axis Mouse X -5");
		Play.Do("up 0");
		Vector3 turned = joint.angle;
		Assert.NotEqual(Vector3.zero, turned);
		Assert.Equal(turned, anim.frames[1].allJoints[1].angle);

		Play.Click("Play Animation");
		Play.Do("frames 2");
		// Two frames after Play Animation the joint is at the 0 s pose; after 80 more it has
		// reached the 1.5 s pose.
		Assert.Equal(Vector3.zero, joint.angle);
		Play.Do("frames 80");
		Assert.True((joint.angle - turned).magnitude < 0.01f);

		// A right click on the frame at x 340 removes it, leaving the frame at 0 s.
		Play.Do("mouse 340 680");
		Play.Do("down 1");
		Play.Do("up 1");
		Assert.Single(anim.frames);
	}

	[Fact]
	public void AJointUnknownToAnAnimationLeavesItsFrames()
	{
		OpenLab("tank");
		Play.Click("Edit Animation");
		Play.Do("frames 30");
		Play.Click("Add Animation");
		TimeAnim anim = Anims.timeAnims[0];
		// A joint on the camera belongs to no animation, so reporting its deletion leaves the
		// joint and frame lists alone.
		anim.NotifyDelJoint(Go("Main Camera").AddComponent<SphereJoint>());
		Assert.Single(anim.allJoints);
		Assert.Single(anim.frames[0].allJoints);
	}

	[Fact]
	public void TheTestedRobotWalksPlaysItsKeysAndComesBackToTheEditorOnThePlatform()
	{
		OpenLab("gundum");
		Play.Click("Edit Animation");
		Play.Do("frames 30");
		Play.Click("Add Animation");
		Play.Click("TimeAnim");
		ClickTimeBar(1);
		Play.Click("Button to Play this anim in game");
		Play.Do("key G");
		Play.Click("Test your design");
		Play.Do("frames 30");
		Assert.False(Go("/Main Camera").GetComponent<MainUI>().enabled);
		Vector3 from = Go("/Body/Foot").transform.position;
		Play.Do("axis Vertical 1");
		Play.Do("frames 20");
		Play.Do("axis Vertical 0");
		Assert.True(Vector3.Distance(from, Go("/Body/Foot").transform.position) > 0.5f);
		Play.Do("key G");
		Assert.Same(Anims.timeAnims[0], Anims.playingAnim);

		// The first trigger, made while the foot is still inside, keeps the test drive going;
		// leaving and entering again returns to the editor in its Anim state, with the body's
		// movement off.
		Play.Do("trigger PlatformTrigger Body/Foot");
		Assert.False(Go("/Main Camera").GetComponent<MainUI>().enabled);
		Play.Do("untrigger PlatformTrigger Body/Foot");
		Play.Do("trigger PlatformTrigger Body/Foot");
		Play.Do("frames 30");
		Assert.Equal(MainUI.State.Anim, Go("/Main Camera").GetComponent<MainUI>().state);
		Assert.False(Go("/Body/Foot").GetComponent<BodyMove>().enabled);
	}

	[Fact]
	public void TheTestedTankTurnsItsShoulderAfterTheMouseAndHeatsUp()
	{
		OpenLab("tank");
		Play.Click("Test your design");
		Play.Do("frames 30");
		// A mouse move turns the shoulder joint about y, and driving raises the body's heat.
		Play.Do("axis Mouse X 100");
		Assert.NotEqual(0, Go("/Body/Shoulder").GetComponent<SphereJoint>().angle.y);
		Assert.True(Go("/Body").GetComponent<RobotMember>().heat > 0);
	}

	[Fact]
	public void TheMenuButtonAsksThenGoesBackToTheRobotTypes()
	{
		OpenLab("tank");
		Play.Do("button Menu");
		Play.Click("Cancel");
		Assert.Equal("ManEditor", Play.Scene);
		Play.Do("button Menu");
		Play.Click("OK");
		Assert.Equal("RobotType", Play.Scene);
	}

	[Fact]
	public void TheChecksumIsAddedAndDroppedWithinTheFileNameOnly()
	{
		// GetShortName drops the "_checksum.be5" ending and keeps the folder part; a name without
		// .be5, or a .be5 name without an underscore in the file part, comes back unchanged.
		Assert.Equal("robots\\bot1", MD5Helper.Instance().GetShortName("robots\\bot1_ABC123.be5"));
		Assert.Equal("my_bot", MD5Helper.Instance().GetShortName("my_bot"));
		Assert.Equal("my_games/robots/bot.be5", MD5Helper.Instance().GetShortName("my_games/robots/bot.be5"));

		// The game in a folder named with '_': a robot saved, then saved again unchanged over its own file.
		Play.Start("mainmenu");
		// The working folder becomes my_games, so the full file paths contain an underscore
		// outside the file name.
		Directory.SetCurrentDirectory(Directory.CreateDirectory("my_games").FullName);
		Play.Restart("mainmenu");
		Play.Click("Robot Laboratory");
		Play.Click("Play");
		SaveAs("bot");
		string file = Directory.GetFiles("robots").Single();
		Assert.Matches("^bot_[0-9A-F]{32}\\.be5$", Path.GetFileName(file));
		// Saving again under the same name with unchanged content leaves the one file in place.
		Play.Click("Save");
		Play.Click("bot");
		Play.Click("OK");
		Assert.Equal(new[] { file }, Directory.GetFiles("robots"));
	}
}
