// Stand-in for the engine's EventType, with its older lower-case names.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, Repaint = 7,
		mouseDown = 0, mouseDrag = 3, keyDown = 4,
	}
}
