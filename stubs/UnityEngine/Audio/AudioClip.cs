// Stand-in for Unity's AudioClip (UnityEngine): a named sound of a given length; no samples.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		// A blank placeholder (Resources.Load of art) is silent: 0 s long.
		public float length { get; internal set; }
	}
}
