// Part of the engine stand-in, not an engine class: one control as an OnGUI pass drew it, for the host's screen.
namespace UnityEngine
{
	public class GUIControl
	{
		public string kind, text, tooltip, window, value;
		public Rect rect;
		// The colour its content is drawn in (GUI.contentColor), shown when it is not white.
		public Color color = Color.white;
		internal int occurrence;

		internal string Key { get { return kind + "\n" + text + "\n" + tooltip + "\n" + window; } }

		public string Describe()
		{
			string s = kind + " \"" + text + "\"";
			if (value != null)
				s += " = " + value;
			if (tooltip.Length > 0)
				s += " (" + tooltip + ")";
			if (color != Color.white)
				s += " in " + color;
			return s;
		}
	}
}
