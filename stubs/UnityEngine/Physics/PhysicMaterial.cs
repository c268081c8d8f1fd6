// Stand-in for the engine's PhysicMaterial: only held.
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public float dynamicFriction, staticFriction, bounciness;
	}
}
