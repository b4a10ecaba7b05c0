// Stand-in for Unity's ParticleSystem (UnityEngine): records play and stop. A system plays for its
// duration (5 s) unless it loops; no particles are simulated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool playing;
		private float startedAt;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; }
		public float startSize { get; set; } = 1f;

		// How many times this system was started by Play (directly or through a parent).
		public int playCount { get; private set; }

		// Seconds into the current play; setting it moves the playhead.
		public float time
		{
			get
			{
				if (!playing) return 0f;
				float t = Time.time - startedAt;
				return loop ? (duration > 0 ? t % duration : 0f) : Mathf.Min(t, duration);
			}
			set { startedAt = Time.time - value; }
		}

		public bool isPlaying { get { return playing && (loop || Time.time - startedAt < duration); } }

		public void Play() { Play(true); }

		// Play on a system that is playing keeps its playhead, as Unity does.
		public void Play(bool withChildren)
		{
			if (!isPlaying)
				startedAt = Time.time;
			playing = true;
			playCount++;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Play(false);
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			playing = false;
			if (withChildren)
				foreach (ParticleSystem child in Children())
					child.Stop(false);
		}

		// Removes the particles alive now (there are none to remove); the system keeps playing.
		public void Clear() { }

		private List<ParticleSystem> Children()
		{
			List<ParticleSystem> list = new List<ParticleSystem>();
			foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
				if (ps != this)
					list.Add(ps);
			return list;
		}
	}
}
