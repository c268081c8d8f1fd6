// Stand-in for the engine's SphereCollider.
namespace UnityEngine
{
	public sealed class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds LocalBounds { get { return new Bounds(center, Vector3.one * radius * 2); } }
	}
}
