// Stand-in for the engine's Application: level loading through the host's scene loader, Quit, and the data folder.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static string dataPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); }
		}

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void Quit() { Engine.quitRequested = true; }
	}
}
