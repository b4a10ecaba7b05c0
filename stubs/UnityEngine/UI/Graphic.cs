// Stand-in for Unity's Graphic and MaskableGraphic (UnityEngine.UI): the state of a UI element
// that draws something (colour, raycast target, material). Nothing is drawn.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		private Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget { get; set; } = true;
		public virtual Material material { get; set; }

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		// Headless: the fade ends at once.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			Color c = color;
			c.a = alpha;
			color = c;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		public bool maskable { get; set; } = true;
	}
}
