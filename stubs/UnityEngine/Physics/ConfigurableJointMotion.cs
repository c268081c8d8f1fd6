// Stand-in for the engine's ConfigurableJointMotion.
namespace UnityEngine
{
	public enum ConfigurableJointMotion { Locked = 0, Limited = 1, Free = 2 }
}
