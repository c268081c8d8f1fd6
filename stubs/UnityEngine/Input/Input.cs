// Stand-in for the engine's Input: keys, named buttons, axes and the mouse, as the host sets them; "Down" and "Up" last one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>(), buttonsUp = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		// Mouse movement and the wheel are changes within one frame.
		static readonly string[] frameAxes = { "Mouse X", "Mouse Y", "Mouse ScrollWheel" };
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0; } }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// A name the host never pressed gives false here; the engine throws an ArgumentException
		/// for a button missing from its input settings.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static bool GetButtonUp(string name) { return buttonsUp.Contains(name); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// An axis the host never set, or a mouse axis cleared by EndFrame, gives 0 here; the
		/// engine throws an ArgumentException for an axis missing from its input settings.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0;
		}

		internal static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && keys.Add(key))
				keysDown.Add(key);
			else if (!pressed && keys.Remove(key))
				keysUp.Add(key);
		}

		internal static void SetButton(string name, bool pressed)
		{
			if (pressed && buttons.Add(name))
				buttonsDown.Add(name);
			else if (!pressed && buttons.Remove(name))
				buttonsUp.Add(name);
		}

		internal static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void SetMouse(Vector3 position) { mouse = position; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			buttonsDown.Clear();
			buttonsUp.Clear();
			foreach (string axis in frameAxes)
				axes.Remove(axis);
		}

		internal static void Reset()
		{
			EndFrame();
			keys.Clear();
			buttons.Clear();
			axes.Clear();
			mouse = Vector3.zero;
		}
	}
}
