// Stand-in for the engine's RotationDriveMode.
namespace UnityEngine
{
	public enum RotationDriveMode { XYAndZ = 0, Slerp = 1 }
}
