// Stand-in for the engine's WheelHit.
namespace UnityEngine
{
	public struct WheelHit
	{
		public Collider collider;
		public Vector3 point, normal, forwardDir, sidewaysDir;
		public float force, forwardSlip, sidewaysSlip;
	}
}
