// Stand-in for the engine's Debug: writes to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace ?? "";
			int nl = at.IndexOf('\n');
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " " + (nl > 0 ? at.Substring(0, nl) : at).Trim());
		}

		/// <summary>
		/// Draws nothing here; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
