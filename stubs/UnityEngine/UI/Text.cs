// Stand-in for Unity's Text (UnityEngine.UI): a label's text and its font settings, kept as state.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		private string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; } = FontStyle.Normal;
		public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
	}
}
