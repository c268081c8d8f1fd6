// Stand-in for the engine's FixedJoint.
namespace UnityEngine
{
	public sealed class FixedJoint : Joint
	{
	}
}
