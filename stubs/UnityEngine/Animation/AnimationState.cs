// Stand-in for the engine's AnimationState: a clip's play state in an Animation.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public bool enabled;
	}
}
