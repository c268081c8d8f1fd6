// Stand-in for the engine's AnimationEvent: a message sent to the animated object at a time in the clip.
namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
	}
}
