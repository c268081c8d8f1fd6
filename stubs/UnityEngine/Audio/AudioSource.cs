// Stand-in for the engine's AudioSource: nothing is heard; isPlaying is true for a second after a clip is played.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		[System.NonSerialized] float playingUntil = -1;

		public bool isPlaying { get { return Time.now < playingUntil; } }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				playingUntil = Mathf.Max(playingUntil, Time.now + 1);
		}
	}
}
