// Stand-in for Unity's Light (UnityEngine): intensity and colour, kept as state.
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public float intensity { get; set; } = 1f;
	}
}
