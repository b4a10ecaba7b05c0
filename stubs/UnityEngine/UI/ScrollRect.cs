// Stand-in for Unity's ScrollRect (UnityEngine.UI): the scroll position and velocity of a list,
// kept as state (no dragging, no inertia).
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public Vector2 velocity { get; set; }
		public float verticalNormalizedPosition { get; set; } = 1f;
	}
}
