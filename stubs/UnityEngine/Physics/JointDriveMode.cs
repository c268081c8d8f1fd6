// Stand-in for the engine's JointDriveMode.
namespace UnityEngine
{
	public enum JointDriveMode { None = 0, Position = 1, Velocity = 2, PositionAndVelocity = 3 }
}
