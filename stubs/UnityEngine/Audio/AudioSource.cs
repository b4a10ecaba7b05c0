// Stand-in for Unity's AudioSource (UnityEngine): the source's settings, and a record of the clips
// it was asked to play. A clip counts as playing for its length (a looping one until stopped).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		private bool playing;
		private float startedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		// The names of the clips played, in order (Play, PlayDelayed and PlayOneShot).
		public List<string> played { get; } = new List<string>();

		// Sound is not slowed by Time.timeScale, so the real-time clock decides when a clip ends.
		public bool isPlaying
		{
			get
			{
				if (!playing || clip == null)
					return false;
				if (loop)
					return true;
				return Time.realtimeSinceStartup - startedAt < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.0001f);
			}
		}

		public void Play()
		{
			if (clip == null)
				return;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			played.Add(clip.name);
		}

		// A one-shot plays over the source without changing its clip or its playing state.
		public void PlayOneShot(AudioClip shot) { PlayOneShot(shot, 1f); }

		public void PlayOneShot(AudioClip shot, float volumeScale)
		{
			if (shot != null)
				played.Add(shot.name);
		}

		public void Stop() { playing = false; }

		public void Pause() { playing = false; }
	}
}
