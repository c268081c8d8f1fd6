// Part of the engine stand-in, not an engine class: collisions and triggers are not simulated; the host delivers
// them between two objects, and it can list the scene.
using System.Text;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>Delivers OnCollisionEnter to both objects, hitting at the given speed along the line between them.</summary>
		public static void Collide(GameObject a, GameObject b, float speed)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca != null && cb != null && Physics.Ignored(ca, cb))
				return;
			Vector3 between = a.transform.position - b.transform.position;
			Vector3 v = (between.sqrMagnitude > 0 ? between.normalized : Vector3.up) * speed;
			Vector3 point = (a.transform.position + b.transform.position) / 2;
			SendCollision(a, ca, cb, v, point);
			SendCollision(b, cb, ca, -v, point);
		}

		static void SendCollision(GameObject to, Collider self, Collider other, Vector3 velocity, Vector3 point)
		{
			var c = new Collision { relativeVelocity = velocity };
			c.contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } };
			Messages.Send(to, "OnCollisionEnter", c);
			Rigidbody body = self != null ? self.attachedRigidbody : null;
			if (body != null && body.gameObject != to)
				Messages.Send(body.gameObject, "OnCollisionEnter", c);
		}

		/// <summary>Delivers OnTriggerEnter to both objects, each with the other's collider.</summary>
		public static void Trigger(GameObject a, GameObject b)
		{
			Messages.Send(a, "OnTriggerEnter", b.GetComponent<Collider>());
			Messages.Send(b, "OnTriggerEnter", a.GetComponent<Collider>());
		}

		/// <summary>Delivers OnTriggerExit to both objects.</summary>
		public static void Untrigger(GameObject a, GameObject b)
		{
			Messages.Send(a, "OnTriggerExit", b.GetComponent<Collider>());
			Messages.Send(b, "OnTriggerExit", a.GetComponent<Collider>());
		}

		/// <summary>The scene as an indented list: each object with its place and its components.</summary>
		public static string Hierarchy()
		{
			var sb = new StringBuilder();
			foreach (GameObject root in roots)
				if (!root.isPrefab && !root.destroyed)
					Describe(root.transform, 0, sb);
			return sb.ToString();
		}

		static void Describe(Transform t, int depth, StringBuilder sb)
		{
			sb.Append(' ', 2 + depth * 2).Append(t.gameObject.name);
			if (!t.gameObject.activeSelf)
				sb.Append(" (inactive)");
			sb.Append(" @").Append(t.position.ToString());
			if (t.rotation != Quaternion.identity)
				sb.Append(" turned ").Append(t.eulerAngles.ToString());
			sb.Append(" [");
			bool first = true;
			foreach (Component c in t.gameObject.components)
			{
				if (c is Transform)
					continue;
				sb.Append(first ? "" : ", ").Append(c.GetType().Name);
				Behaviour b = c as Behaviour;
				if (b != null && !b.enabled)
					sb.Append("(off)");
				first = false;
			}
			sb.AppendLine("]");
			foreach (Transform c in t.children)
				Describe(c, depth + 1, sb);
		}
	}
}
