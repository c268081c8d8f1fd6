// Stand-in for the engine's JointDrive: a spring and damper held by value.
namespace UnityEngine
{
	public struct JointDrive
	{
		public JointDriveMode mode;
		public float positionSpring, positionDamper;
	}
}
