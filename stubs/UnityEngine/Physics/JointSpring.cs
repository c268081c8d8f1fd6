// Stand-in for the engine's JointSpring.
namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring, damper;
	}
}
