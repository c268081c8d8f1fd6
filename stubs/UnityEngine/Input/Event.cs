// Stand-in for the engine's Event: the mouse or key event of the current OnGUI pass; the mouse position is in the current GUI space.
namespace UnityEngine
{
	public class Event
	{
		public EventType type = EventType.Repaint;
		public int button;
		public char character;
		internal Vector2 screenMouse;

		public static Event current { get; internal set; }

		public Vector2 mousePosition
		{
			get { return GUI.ToLocal(screenMouse); }
			set { screenMouse = value; }
		}
	}
}
