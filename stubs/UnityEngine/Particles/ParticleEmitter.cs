// Stand-in for the engine's ParticleEmitter: holds its values; nothing is drawn.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
		public Vector3 worldVelocity;

		public void Emit() { }
	}
}
