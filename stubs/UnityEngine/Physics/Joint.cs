// Stand-in for the engine's Joint: holds the body it is joined to and its limits; nothing is simulated.
namespace UnityEngine
{
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right;
		public float breakForce = Mathf.Infinity, breakTorque = Mathf.Infinity;
	}
}
