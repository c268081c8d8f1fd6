// Stand-in for the engine's Collision: what OnCollisionEnter receives when the host delivers a collision.
namespace UnityEngine
{
	public class Collision
	{
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts = new ContactPoint[0];
	}
}
