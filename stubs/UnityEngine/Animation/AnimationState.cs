// Stand-in for the engine's AnimationState: a clip's play state in an Animation.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1, weight = 1;
		public bool enabled;
		public WrapMode wrapMode;

		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
	}
}
