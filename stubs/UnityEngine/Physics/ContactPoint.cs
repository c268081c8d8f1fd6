// Stand-in for the engine's ContactPoint.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider, otherCollider;
	}
}
