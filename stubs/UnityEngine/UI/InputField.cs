// Stand-in for Unity's InputField (UnityEngine.UI): the text typed in a field.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		private string m_Text = string.Empty;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
