// Test helper: starts the game in a fresh working folder as the player does, and drives it with the player's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	// A new working folder and engine, and the game's singletons forgotten, as after a restart.
	public static void Start(string scene)
	{
		Engine.Reset();
		string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		Directory.SetCurrentDirectory(folder);
		Restart(scene);
	}

	// The same working folder, a new engine and new singletons: the game started again.
	public static void Restart(string scene)
	{
		Engine.Reset();
		foreach (Type t in new[] { typeof(GameSave), typeof(Lang), typeof(CrossScene) })
			t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Program.Start(scene);
	}

	public static void Do(string command)
	{
		Assert.True(Program.Run(command), command);
	}

	public static void Click(string control)
	{
		Assert.True(Engine.FindControl(control) != null, "no control " + control + " on\n" + Engine.ScreenText());
		Do("click " + control);
	}

	public static GUIControl Control(string control)
	{
		return Engine.FindControl(control);
	}

	public static string Scene { get { return Application.loadedLevelName; } }

	// The dialog's window or box has a size and holds the controls drawn in it and those named.
	public static void AssertHolds(string frame, params string[] texts)
	{
		Rect f = Engine.Controls.First(c => c.text == frame && (c.kind == "Window" || c.kind == "Box")).rect;
		Assert.True(f.width > 0 && f.height > 0, frame + " has no size");
		foreach (GUIControl c in Engine.Controls.Where(c => c.window == frame || texts.Contains(c.text)))
			Assert.True(c.rect.xMin >= f.xMin && c.rect.yMin >= f.yMin && c.rect.xMax <= f.xMax && c.rect.yMax <= f.yMax, c.Describe() + " outside " + frame);
	}
}
