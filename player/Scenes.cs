// The player's scenes, in the plainest form: one entry per scene name that Application.LoadLevel uses, plus the
// import tool's scene. Each gives its scripts just what they look up (objects by name or path, components on
// the same object, prefab templates) and the values only the engine's inspector would set. Art is blank.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly Dictionary<string, Action> table = new Dictionary<string, Action>
	{
		{ "mainmenu", MainMenuScene },
		{ "RobotType", RobotTypeScene },
		{ "ManEditor", ManEditorScene },
	};

	public static void Load(string name)
	{
		Action build;
		if (table.TryGetValue(name, out build))
			build();
		else
			Console.WriteLine("(scene " + name + " is empty)");
	}

	// The "Main Camera" with the scene's scripts on it.
	static GameObject MainCamera(Vector3 position, Vector3 lookAt)
	{
		var go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		go.AddComponent<Camera>();
		go.transform.position = position;
		go.transform.LookAt(lookAt);
		return go;
	}

	static Rect R(float x, float y, float width, float height) { return new Rect(x, y, width, height); }

	// A column of rects, each below the last.
	static Rect[] Column(float x, float y, float width, float height, int count)
	{
		var rects = new Rect[count];
		for (int i = 0; i < count; i++)
			rects[i] = R(x, y + i * (height + 6), width, height);
		return rects;
	}

	static Texture2D BlankTexture(string name) { return new Texture2D(1, 1) { name = name }; }

	static AudioClip SilentClip(string name) { return new AudioClip { name = name }; }
}
