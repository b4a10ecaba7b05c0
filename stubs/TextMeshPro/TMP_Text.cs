// Stand-in for TextMeshPro's TMP_Text (TMPro): a text label's string, size and face/outline
// colours, kept as state (nothing is drawn). The face colour and the colour are the same thing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		private string m_text = string.Empty;

		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
		public float fontSize { get; set; } = 36f;

		public Color32 faceColor
		{
			get { return color; }
			set { color = value; }
		}

		public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);
	}
}
