// Stand-in for Unity's Image (UnityEngine.UI): the sprite, fill and colour of a UI image, kept as
// state.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{

		private float m_FillAmount = 1f;
		private Sprite m_OverrideSprite;

		public Sprite sprite { get; set; }

		// Kept between 0 and 1 as Unity does.
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}
