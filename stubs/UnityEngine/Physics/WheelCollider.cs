// Stand-in for the engine's WheelCollider: holds its values; grounded when a collider lies within its radius and suspension below.
namespace UnityEngine
{
	public sealed class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.1f;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;

		public bool isGrounded { get { WheelHit h; return GetGroundHit(out h); } }

		internal override Bounds LocalBounds { get { return new Bounds(Vector3.zero, Vector3.one * radius * 2); } }

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = new WheelHit();
			RaycastHit ray;
			Vector3 from = transform.position;
			if (!Physics.Raycast(new Ray(from, -transform.up), out ray, radius + suspensionDistance, Physics.DefaultRaycastLayers, this))
				return false;
			hit.point = ray.point;
			hit.collider = ray.collider;
			return true;
		}
	}
}
