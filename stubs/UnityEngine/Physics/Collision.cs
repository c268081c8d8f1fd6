// Stand-in for the engine's Collision: what OnCollisionEnter receives when the host delivers a collision.
namespace UnityEngine
{
	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];

		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}
}
