// Stand-in for Unity's TextMesh, Font, FontStyle and TextAnchor (UnityEngine): a 3D label's text and
// font settings, kept as state.
namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Font : Object
	{
	}

	public sealed class TextMesh : Component
	{
		private string m_Text = string.Empty;

		public string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public Color color { get; set; } = Color.white;
		public Font font { get; set; }
		public int fontSize { get; set; }
	}
}
