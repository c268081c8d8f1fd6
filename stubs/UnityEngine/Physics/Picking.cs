// Part of the engine stand-in, not an engine class: each frame a ray from the main camera through the mouse picks
// the nearest collider, and its object (or its rigidbody's) gets OnMouseEnter/Over/Exit/Down/Up/Drag, as in the engine.
namespace UnityEngine
{
	static class Picking
	{
		static GameObject hovered, pressed;

		internal static void Step()
		{
			GameObject now = null;
			Camera cam = Camera.main;
			RaycastHit hit;
			if (cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers))
			{
				// A compound collider's messages go to its rigidbody's object.
				Rigidbody body = hit.collider.attachedRigidbody;
				now = body != null ? body.gameObject : hit.collider.gameObject;
			}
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

		static void Send(GameObject target, string message)
		{
			if (target && target.activeInHierarchy)
				target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
