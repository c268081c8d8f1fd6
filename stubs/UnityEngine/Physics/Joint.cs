// Stand-in for the engine's Joint: holds the body it is joined to and its limits; nothing is simulated. Adding one adds a Rigidbody, as in the engine.
namespace UnityEngine
{
	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor, axis = Vector3.right;
		public float breakForce = Mathf.Infinity, breakTorque = Mathf.Infinity;
	}
}
