// Stand-in for the engine's BoxCollider.
namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;

		internal override Bounds LocalBounds { get { return new Bounds(center, size); } }
	}
}
