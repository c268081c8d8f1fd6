// Stand-in for the engine's ConfigurableJoint: holds its motions, drives and targets; nothing is simulated.
namespace UnityEngine
{
	public sealed class ConfigurableJoint : Joint
	{
		public Vector3 secondaryAxis = Vector3.up, targetPosition, targetVelocity, targetAngularVelocity;
		public Quaternion targetRotation = Quaternion.identity;
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public JointDrive xDrive, yDrive, zDrive, angularXDrive, angularYZDrive, slerpDrive;
		public RotationDriveMode rotationDriveMode;
		public bool configuredInWorldSpace, swapBodies;
	}
}
