// Part of the engine stand-in, not an engine class: what the host sets before a frame (keys, buttons, axes, the
// mouse, clicks and typed text for the GUI) and what it reads after (the screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly Queue<Event> events = new Queue<Event>();

		// The mouse in GUI pixels, y counted down from the top.
		internal static Vector2 GuiMouse
		{
			get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }
		}

		internal static Event NextEvent()
		{
			Event e = events.Count > 0 ? events.Dequeue() : new Event();
			e.screenMouse = GuiMouse;
			return e;
		}

		/// <summary>Holds a key down (a mouse button is Mouse0..Mouse6), or lets it go.</summary>
		public static void Key(KeyCode key, bool pressed)
		{
			Input.SetKey(key, pressed);
			int mouseButton = key - KeyCode.Mouse0;
			if (mouseButton >= 0 && mouseButton <= 6)
				events.Enqueue(new Event { type = pressed ? EventType.MouseDown : EventType.MouseUp, button = mouseButton });
			else if (pressed)
				events.Enqueue(new Event { type = EventType.KeyDown, character = Character(key) });
		}

		static char Character(KeyCode key)
		{
			if (key == KeyCode.Return || key == KeyCode.KeypadEnter)
				return '\n';
			if ((int)key >= 32 && (int)key < 127)
				return (char)key;
			return '\0';
		}

		/// <summary>Holds a named button (Menu, Score, Talk, Jump, ...) down, or lets it go.</summary>
		public static void Button(string name, bool pressed)
		{
			Input.SetButton(name, pressed);
		}

		/// <summary>Sets an axis; Mouse X, Mouse Y and Mouse ScrollWheel last one frame.</summary>
		public static void Axis(string name, float value)
		{
			Input.SetAxis(name, value);
		}

		/// <summary>Moves the mouse to a point in GUI pixels (y counted down from the top, as the screen prints rects).</summary>
		public static void MouseTo(float x, float y)
		{
			Input.SetMouse(new Vector3(x, Screen.height - y, 0));
			if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2))
				events.Enqueue(new Event { type = EventType.MouseDrag });
		}

		/// <summary>The controls of the last OnGUI pass, numbered from 1 as the screen prints them.</summary>
		public static IList<GUIControl> Controls { get { return GUI.Shown; } }

		/// <summary>Finds a control of the last pass by its number, or by its text, tooltip or value.</summary>
		public static GUIControl FindControl(string numberOrText) { return FindControl(numberOrText, false); }

		// By text, a clickable control (button, toggle) only when asked for one.
		static GUIControl FindControl(string numberOrText, bool clickable)
		{
			int n;
			IList<GUIControl> shown = GUI.Shown;
			if (int.TryParse(numberOrText, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
				return n >= 1 && n <= shown.Count ? shown[n - 1] : null;
			// The last drawn first: it lies on top, as a dialog's window does.
			for (int i = shown.Count - 1; i >= 0; i--)
			{
				GUIControl c = shown[i];
				if (c.kind != "Label" && c.kind != "Window" && (!clickable || c.kind == "Button" || c.kind == "Toggle") && (c.text == numberOrText || c.tooltip == numberOrText || c.value == numberOrText))
					return c;
			}
			return null;
		}

		/// <summary>Clicks a control of the last pass in the next one (a button, a toggle); false when there is none.</summary>
		public static bool Click(string numberOrText)
		{
			GUIControl c = FindControl(numberOrText, true);
			if (c == null || (c.kind != "Button" && c.kind != "Toggle"))
				return false;
			GUI.Queue(c, null);
			return true;
		}

		/// <summary>Types text into a field (or sets a slider's value) of the last pass in the next one.</summary>
		public static bool Type(string numberOrText, string text)
		{
			GUIControl c = FindControl(numberOrText);
			if (c == null || (c.kind != "TextField" && c.kind != "TextArea" && c.kind != "Slider"))
				return false;
			GUI.Queue(c, text);
			return true;
		}

		/// <summary>The last pass as text: each window and control with its number.</summary>
		public static string ScreenText()
		{
			var sb = new StringBuilder();
			string window = null;
			IList<GUIControl> shown = GUI.Shown;
			for (int i = 0; i < shown.Count; i++)
			{
				GUIControl c = shown[i];
				if (c.window != window)
				{
					window = c.window;
					if (window.Length > 0)
						sb.AppendLine("  [" + window + "]");
				}
				sb.AppendFormat(CultureInfo.InvariantCulture, "{0}{1,3} {2}  @{3:0},{4:0} {5:0}x{6:0}\n",
					window.Length > 0 ? "    " : "  ", i + 1, c.Describe(), c.rect.x, c.rect.y, c.rect.width, c.rect.height);
			}
			return sb.ToString();
		}
	}
}
