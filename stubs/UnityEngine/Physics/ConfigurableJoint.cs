// Stand-in for the engine's ConfigurableJoint: holds its motions, drives and targets; nothing is simulated.
namespace UnityEngine
{
	public sealed class ConfigurableJoint : Joint
	{
		public Vector3 targetPosition;
		public Quaternion targetRotation = Quaternion.identity;
		public ConfigurableJointMotion xMotion, yMotion, zMotion;
		public JointDrive slerpDrive;
		public RotationDriveMode rotationDriveMode;
	}
}
