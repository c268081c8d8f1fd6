// Stand-in for the engine's Rigidbody: holds its values; forces change its velocity only, nothing is simulated.
namespace UnityEngine
{
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1, drag;
		public bool isKinematic;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force)); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime; }
		public void WakeUp() { }
		public void Sleep() { }
	}
}
