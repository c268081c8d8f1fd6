// Stand-in for the engine's immediate-mode GUI, as text: each control an OnGUI pass draws is recorded with its
// kind, text, tooltip, window and place; a click or typed text that the host queued reaches the same control in
// the next pass, where Button returns true and TextField returns the new text.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static int depth;
		public static bool enabled = true;
		static string hoverTooltip = "";
		static readonly Stack<Vector2> origins = new Stack<Vector2>();
		static string window = "";

		// The controls of the pass being drawn and of the last whole pass.
		static List<GUIControl> drawing = new List<GUIControl>();
		static List<GUIControl> shown = new List<GUIControl>();
		static readonly Dictionary<string, int> seen = new Dictionary<string, int>();
		static GUIControl pending;
		static string pendingText;
		static bool pendingMatched;

		// Controls are drawn as text, so a skin is taken and not kept.
		public static GUISkin skin
		{
			set { }
		}

		public static string tooltip
		{
			get { return hoverTooltip; }
			set { hoverTooltip = value ?? ""; }
		}

		internal static IList<GUIControl> Shown { get { return shown; } }

		internal static void ResetState()
		{
			drawing.Clear();
			shown.Clear();
			pending = null;
		}

		internal static void BeginPass()
		{
			drawing = new List<GUIControl>();
			seen.Clear();
			pendingMatched = false;
			Event.current = Engine.NextEvent();
		}

		internal static void BeginScript()
		{
			matrix = Matrix4x4.identity;
			color = contentColor = backgroundColor = Color.white;
			depth = 0;
			enabled = true;
			hoverTooltip = "";
			origins.Clear();
			window = "";
		}

		internal static void EndPass()
		{
			shown = drawing;
			if (pending != null && !pendingMatched)
				Debug.Log("(nothing to click: " + pending.Describe() + " is not drawn any more)");
			pending = null;
		}

		// The host's click or typed text for a control of the last pass; it reaches that control in the next pass.
		internal static void Queue(GUIControl control, string text)
		{
			pending = control;
			pendingText = text;
		}

		static Vector2 Origin { get { return origins.Count > 0 ? origins.Peek() : Vector2.zero; } }

		// A point on the screen (GUI pixels, y down) in the coordinates of the current matrix, window and group.
		internal static Vector2 ToLocal(Vector2 screen)
		{
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0));
			return new Vector2(p.x, p.y) - Origin;
		}

		static Rect ToScreen(Rect r)
		{
			Vector2 o = Origin;
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + o.x, r.y + o.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(r.xMax + o.x, r.yMax + o.y, 0));
			return Rect.MinMaxRect(a.x, a.y, b.x, b.y);
		}

		// Records the control; true when it is the one the host queued an action for.
		static bool Record(string kind, Rect rect, GUIContent content, out GUIControl control)
		{
			string text = content == null ? "" : content.text ?? "";
			if (text.Length == 0 && content != null && content.image != null)
				text = "[" + content.image.name + "]";
			control = new GUIControl { kind = kind, text = text, tooltip = content == null ? "" : content.tooltip ?? "", window = window, rect = ToScreen(rect), color = contentColor };
			string key = control.Key;
			int n;
			seen.TryGetValue(key, out n);
			seen[key] = n + 1;
			control.occurrence = n;
			drawing.Add(control);
			Vector2 mouse = Engine.GuiMouse;
			if (control.tooltip.Length > 0 && control.rect.Contains(mouse))
				hoverTooltip = control.tooltip;
			if (pending == null || pendingMatched || pending.Key != key || pending.occurrence != n)
				return false;
			pendingMatched = true;
			return true;
		}

		static void Show(string kind, Rect rect, GUIContent content)
		{
			GUIControl c;
			Record(kind, rect, content, out c);
		}

		public static void Label(Rect position, string text) { Show("Label", position, new GUIContent(text)); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

		public static void Box(Rect position, string text) { Show("Box", position, new GUIContent(text)); }
		public static void Box(Rect position, GUIContent content) { Show("Box", position, content); }

		public static bool Button(Rect position, GUIContent content)
		{
			GUIControl c;
			return Record("Button", position, content, out c);
		}

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }

		public static bool Toggle(Rect position, bool value, GUIContent content)
		{
			GUIControl c;
			bool clicked = Record("Toggle", position, content, out c);
			c.value = value ? "on" : "off";
			return clicked ? !value : value;
		}

		static string Field(string kind, Rect position, string text)
		{
			GUIControl c;
			bool typed = Record(kind, position, null, out c);
			c.value = text;
			return typed ? pendingText : text;
		}

		public static string TextField(Rect position, string text) { return Field("TextField", position, text); }
		public static string TextArea(Rect position, string text) { return Field("TextArea", position, text); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			GUIControl c;
			bool set = Record("Slider", position, null, out c);
			c.value = value.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " (" + leftValue + ".." + rightValue + ")";
			float v;
			if (set && float.TryParse(pendingText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v))
				return Mathf.Clamp(v, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
			return value;
		}

		public static void DrawTexture(Rect position, Texture image) { Show("Texture", position, new GUIContent(image)); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content)
		{
			string outer = window;
			Show("Window", clientRect, content);
			window = content.text;
			origins.Push(Origin + new Vector2(clientRect.x, clientRect.y));
			try
			{
				func(id);
			}
			finally
			{
				origins.Pop();
				window = outer;
			}
			return clientRect;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, new GUIContent(text)); }

		public static void DragWindow() { }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			origins.Push(Origin + new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { origins.Pop(); }

		// Controls are found by their text, so a control's name and the keyboard focus are taken and not kept.
		public static void SetNextControlName(string name) { }

		public static void FocusControl(string name) { }
	}
}
