// Stand-in for the engine's CapsuleCollider; direction 0, 1, 2 is the X, Y, Z axis.
namespace UnityEngine
{
	public sealed class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2;
		public int direction = 1;

		internal override Bounds LocalBounds
		{
			get
			{
				Vector3 size = Vector3.one * radius * 2;
				size[direction] = Mathf.Max(height, radius * 2);
				return new Bounds(center, size);
			}
		}
	}
}
