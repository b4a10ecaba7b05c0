// Stand-in for Unity's ScrollRect (UnityEngine.UI): the scroll position and velocity of a list,
// kept as state (no dragging, no inertia).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		private Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

		public RectTransform content { get; set; }
		public RectTransform viewport { get; set; }
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public Vector2 velocity { get; set; }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

		public Vector2 normalizedPosition
		{
			get { return m_NormalizedPosition; }
			set
			{
				if (value.x == m_NormalizedPosition.x && value.y == m_NormalizedPosition.y)
					return;
				m_NormalizedPosition = value;
				onValueChanged.Invoke(value);
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return m_NormalizedPosition.x; }
			set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
		}

		public float verticalNormalizedPosition
		{
			get { return m_NormalizedPosition.y; }
			set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
		}

		public void StopMovement() { velocity = Vector2.zero; }
	}
}
