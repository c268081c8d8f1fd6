// Stand-in for the engine's WheelHit.
namespace UnityEngine
{
	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point;
	}
}
