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
		{ "MeshImporter", MeshImporterScene },
		{ "NetLevelEditor", NetLevelEditorScene },
		{ "RobotType", RobotTypeScene },
		{ "ManEditor", ManEditorScene },
		{ "RobotSelect", RobotSelectScene },
		{ "LevelSelect", LevelSelectScene },
		{ "NetGame", NetGameScene },
		{ "Hall", HallScene },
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

	// EditorCamera on the Main Camera, orbiting the level's plane.
	static void OrbitPlane(GameObject cam, GameObject plane)
	{
		EditorCamera orbit = cam.AddComponent<EditorCamera>();
		orbit.minDistance = 5;
		orbit.maxDistance = 100;
		orbit.distance = 30;
		orbit.speed = 10;
		orbit.rotation = new Vector2(45, -45);
		orbit.focus = plane.transform;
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

	// The file browser, off until asked: its window and places (up, delete, the list, a row whose y is the row
	// pitch, a row's open button, the name, OK, Cancel).
	static FileDlg FileBrowser(GameObject cam)
	{
		FileDlg files = cam.AddComponent<FileDlg>();
		files.enabled = false;
		files.windowRect = R(262, 134, 500, 480);
		files.rects = new[]
		{
			R(10, 25, 150, 30), R(170, 25, 40, 30), R(10, 60, 480, 320), R(0, 30, 380, 28),
			R(385, 30, 80, 28), R(10, 390, 480, 30), R(10, 430, 230, 40), R(260, 430, 230, 40),
		};
		return files;
	}

	// "/Icons", where the file browser and the editors find their icons: a blank texture in each slot of Icons.Index.
	static void IconsObject()
	{
		Icons icons = new GameObject("Icons").AddComponent<Icons>();
		icons.icons = new List<Texture>();
		for (int i = 0; i <= (int)Icons.Index.Load; i++)
			icons.icons.Add(BlankTexture(Enum.IsDefined(typeof(Icons.Index), i) ? ((Icons.Index)i).ToString() : "icon" + i));
	}

	static Texture2D BlankTexture(string name) { return new Texture2D(1, 1) { name = name }; }

	static AudioClip SilentClip(string name) { return new AudioClip { name = name }; }
}
