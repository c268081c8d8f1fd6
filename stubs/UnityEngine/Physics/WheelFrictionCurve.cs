// Stand-in for the engine's WheelFrictionCurve: only held.
namespace UnityEngine
{
	public struct WheelFrictionCurve
	{
		public float stiffness;
	}
}
