// Stand-in for the engine's AudioClip: a silent clip.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
