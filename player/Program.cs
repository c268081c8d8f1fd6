// The start: stands in for the engine's player. It loads the first scene (mainmenu unless one is named), runs
// the frame loop and reads commands from standard input, one a line; after each it prints the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Console.OutputEncoding = new System.Text.UTF8Encoding(false);
		Start(args.Length > 0 ? args[0] : "mainmenu");
		PrintScreen();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			try
			{
				if (!Run(line))
					break;
			}
			catch (Exception e)
			{
				Console.WriteLine("(" + e.Message + ")");
			}
			if (!Engine.QuitRequested)
				PrintScreen();
		}
		return 0;
	}

	// The folders the game reads and writes in its working folder, the scene loader, and the first scene.
	public static void Start(string scene)
	{
		foreach (string folder in new[] { "robots", "levels", "MeshSuit" })
			Directory.CreateDirectory(folder);
		Engine.SceneLoader = Scenes.Load;
		Engine.SetLayerName(8, "Player");
		Engine.LoadScene(scene);
		Engine.Frames(2);
	}

	// One command; false ends the player.
	public static bool Run(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		string[] args = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "click":
				if (!Engine.Click(arg))
					Console.WriteLine("(no control " + arg + ")");
				Engine.Frames(2);
				break;
			case "type":
				string[] field = arg.Split(new[] { ' ' }, 2);
				if (!Engine.Type(field[0], field.Length > 1 ? field[1] : ""))
					Console.WriteLine("(no control " + field[0] + ")");
				Engine.Frames(2);
				break;
			case "key":
				Engine.Key(Key(arg), true);
				Engine.Frame();
				Engine.Key(Key(arg), false);
				Engine.Frame();
				break;
			case "button":
				Engine.Button(arg, true);
				Engine.Frame();
				Engine.Button(arg, false);
				Engine.Frame();
				break;
			case "hold":
			case "release":
				bool pressed = words[0] == "hold";
				KeyCode key;
				if (Enum.TryParse(arg, true, out key))
					Engine.Key(key, pressed);
				else
					Engine.Button(arg, pressed);
				Engine.Frames(2);
				break;
			case "axis":
				Engine.Axis(arg.Substring(0, arg.LastIndexOf(' ')), Number(arg.Substring(arg.LastIndexOf(' ') + 1)));
				Engine.Frame();
				break;
			case "mouse":
				Engine.MouseTo(Number(args[0]), Number(args[1]));
				Engine.Frame();
				break;
			case "point":
				Point(arg);
				Engine.Frame();
				break;
			case "down":
			case "up":
				Engine.Key(KeyCode.Mouse0 + (int)Number(arg), words[0] == "down");
				Engine.Frames(2);
				break;
			case "collide":
			case "trigger":
			case "untrigger":
				GameObject a = Find(args[0]), b = Find(args[1]);
				if (words[0] == "collide")
					Engine.Collide(a, b, args.Length > 2 ? Number(args[2]) : 10);
				else if (words[0] == "trigger")
					Engine.Trigger(a, b);
				else
					Engine.Untrigger(a, b);
				Engine.Frame();
				break;
			case "frames":
				Engine.Frames((int)Number(arg));
				break;
			case "wait":
				for (int i = 0; i < 3000 && !Engine.QuitRequested && !Engine.ScreenText().Contains(arg); i++)
					Engine.Frame();
				if (!Engine.ScreenText().Contains(arg))
					Console.WriteLine("(not shown after 3000 frames: " + arg + ")");
				break;
			case "screen":
				break;
			case "objects":
				Console.Write(Engine.Hierarchy());
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("(commands: click N|TEXT, type N TEXT, key K, button B, hold X, release X, axis NAME V, mouse X Y, point PATH, down N, up N, collide PATH PATH [SPEED], trigger PATH PATH, untrigger PATH PATH, frames N, wait TEXT, screen, objects, quit)");
				break;
		}
		return true;
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// An object by its path; PATH#N is the N-th object of that path, where several share it.
	static GameObject Find(string path)
	{
		int hash = path.LastIndexOf('#');
		GameObject go = hash < 0 ? GameObject.Find(path) : Engine.FindAll(path.Substring(0, hash)).ElementAtOrDefault(int.Parse(path.Substring(hash + 1)) - 1);
		if (go == null)
			throw new ArgumentException("no object " + path);
		return go;
	}

	// The mouse onto an object, as the main camera sees it: its collider's centre, or where another object stands in
	// front of that, the point of its collider nearest the centre that the mouse's ray meets first; else its position.
	static void Point(string path)
	{
		GameObject go = Find(path);
		Collider c = go.collider;
		Vector3 screen = Camera.main.WorldToScreenPoint(c != null ? c.bounds.center : go.transform.position);
		if (c != null && !Seen(screen, c))
		{
			Vector3 centre = screen;
			float nearest = float.MaxValue;
			Bounds b = c.bounds;
			for (int i = 0; i < 9 * 9 * 9; i++)
			{
				Vector3 s = Camera.main.WorldToScreenPoint(b.center + Vector3.Scale(b.extents, new Vector3(i % 9 - 4, i / 9 % 9 - 4, i / 81 - 4) / 4.5f));
				if ((s - centre).sqrMagnitude < nearest && Seen(s, c))
				{
					nearest = (s - centre).sqrMagnitude;
					screen = s;
				}
			}
		}
		Engine.MouseTo(screen.x, Screen.height - screen.y);
	}

	static bool Seen(Vector3 screen, Collider c)
	{
		RaycastHit hit;
		return Physics.Raycast(Camera.main.ScreenPointToRay(screen), out hit) && hit.collider == c;
	}

	static void PrintScreen()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}  t={1:0.00}", Application.loadedLevelName, Time.time));
		Console.Write(Engine.ScreenText());
	}
}
