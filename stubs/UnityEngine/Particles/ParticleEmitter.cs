// Stand-in for the engine's ParticleEmitter: holds its values and counts what it emits; nothing is drawn.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission, maxEmission;
		public Vector3 worldVelocity;
		public int particleCount;

		public void Emit() { particleCount += (int)maxEmission; }

		public void Emit(int count) { particleCount += count; }
	}
}
