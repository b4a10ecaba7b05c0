// Stand-in for Unity's Selectable and ColorBlock (UnityEngine.UI): whether a control takes input,
// its tint colours and its target graphic.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				ColorBlock cb = new ColorBlock();
				cb.normalColor = new Color32(255, 255, 255, 255);
				cb.highlightedColor = new Color32(245, 245, 245, 255);
				cb.pressedColor = new Color32(200, 200, 200, 255);
				cb.disabledColor = new Color32(200, 200, 200, 128);
				cb.colorMultiplier = 1f;
				cb.fadeDuration = 0.1f;
				return cb;
			}
		}
	}

	public class Selectable : MonoBehaviour
	{
		private Graphic m_TargetGraphic;
		private bool m_TargetGraphicSet;

		public bool interactable { get; set; } = true;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

		// Unity fills the target graphic with the object's own Graphic when it is not set.
		public Graphic targetGraphic
		{
			get { return m_TargetGraphicSet ? m_TargetGraphic : GetComponent<Graphic>(); }
			set { m_TargetGraphic = value; m_TargetGraphicSet = true; }
		}

		public Image image
		{
			get { return targetGraphic as Image; }
			set { targetGraphic = value; }
		}
	}
}
