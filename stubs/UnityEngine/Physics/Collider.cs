// Stand-in for the engine's Collider: a shape whose world bounds the ray and overlap tests use; nothing is simulated.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null)
						return r;
				}
				return null;
			}
		}

		// The shape's box in its own space.
		internal virtual Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one); } }

		public Bounds bounds { get { return Physics.WorldBounds(transform, LocalBounds); } }
	}
}
