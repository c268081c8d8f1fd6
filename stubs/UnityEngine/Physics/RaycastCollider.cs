// Stand-in for the engine's older RaycastCollider: a ray-shaped collider with a length.
namespace UnityEngine
{
	public sealed class RaycastCollider : Collider
	{
		public float length = 1;
	}
}
