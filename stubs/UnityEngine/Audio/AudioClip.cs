// Stand-in for the engine's AudioClip: a silent clip with a length.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length = 1;
	}
}
