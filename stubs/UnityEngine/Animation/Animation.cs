// Stand-in for Unity's legacy Animation and AnimationClip (UnityEngine): records play and stop. A
// clip plays for its length (a looping one until stopped).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public sealed class AnimationClip : Object
	{
		// A blank placeholder (Resources.Load of art) is 1 s long.
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public sealed class Animation : Behaviour
	{
		private AnimationClip current;
		private float startedAt;

		private AnimationClip m_Clip;

		// The scene gives every Animation its clip; with no scene, a blank one named after the object.
		public AnimationClip clip
		{
			get
			{
				if (m_Clip == null)
				{
					m_Clip = new AnimationClip();
					m_Clip.name = gameObject.name;
				}
				return m_Clip;
			}
			set { m_Clip = value; }
		}

		// The names of the clips played, in order.
		public List<string> played { get; } = new List<string>();

		public bool isPlaying
		{
			get
			{
				if (current == null)
					return false;
				return current.wrapMode == WrapMode.Loop || Time.time - startedAt < current.length;
			}
		}

		// Plays the default clip from its start.
		public bool Play()
		{
			current = clip;
			startedAt = Time.time;
			played.Add(current.name);
			return true;
		}

		public void Stop() { current = null; }
	}
}
