// Stand-in for the engine's AudioSource: nothing is heard; isPlaying is true for the clip's length.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		[System.NonSerialized] float playingUntil = -1;

		public bool isPlaying { get { return loop && playingUntil >= 0 || Time.now < playingUntil; } }

		public void Play()
		{
			playingUntil = Time.now + (clip != null ? clip.length : 0);
		}

		public void Stop() { playingUntil = -1; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
				playingUntil = Mathf.Max(playingUntil, Time.now + clip.length);
		}
	}
}
