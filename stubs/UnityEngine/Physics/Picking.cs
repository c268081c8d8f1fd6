// Part of the engine stand-in, not an engine class: each frame a ray from the main camera through the mouse picks
// the nearest collider, and its object gets OnMouseEnter/Over/Exit/Down/Up/Drag, as in the engine.
namespace UnityEngine
{
	static class Picking
	{
		static Collider hovered, pressed;

		internal static void Step()
		{
			Collider now = null;
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers))
				now = hit.collider;
			if (hovered != now)
			{
				if (hovered)
					Send(hovered, "OnMouseExit");
				hovered = now;
				if (now)
					Send(now, "OnMouseEnter");
			}
			if (now)
				Send(now, "OnMouseOver");
			if (Input.GetMouseButtonDown(0) && now)
			{
				pressed = now;
				Send(now, "OnMouseDown");
			}
			if (pressed && Input.GetMouseButton(0))
				Send(pressed, "OnMouseDrag");
			if (Input.GetMouseButtonUp(0) && pressed)
			{
				Send(pressed, "OnMouseUp");
				if (pressed == now)
					Send(pressed, "OnMouseUpAsButton");
				pressed = null;
			}
		}

		static void Send(Collider c, string message)
		{
			if (c && c.gameObject.activeInHierarchy)
				c.gameObject.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
