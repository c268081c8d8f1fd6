// Stand-in for the engine's CharacterController: Move moves its transform and reports Below when a collider lies just below.
namespace UnityEngine
{
	public sealed class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2;

		internal override Bounds LocalBounds { get { return new Bounds(Vector3.zero, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2)); } }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			transform.position = start + motion;
			CollisionFlags flags = CollisionFlags.None;
			Bounds b = bounds;
			float down = b.extents.y;
			RaycastHit hit;
			if (motion.y <= 0 && Physics.Raycast(new Ray(b.center, Vector3.down), out hit, down + 0.05f, Physics.DefaultRaycastLayers, this))
			{
				transform.position += new Vector3(0, Mathf.Max(0, down - hit.distance), 0);
				flags |= CollisionFlags.Below;
			}
			return flags;
		}
	}
}
