// Stand-in for Unity's InputField (UnityEngine.UI): the text typed in a field; setting it raises
// onValueChanged as Unity does.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public class OnChangeEvent : UnityEvent<string> { }

		private string m_Text = string.Empty;

		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public int characterLimit { get; set; }
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }

		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? string.Empty;
				if (characterLimit > 0 && v.Length > characterLimit)
					v = v.Substring(0, characterLimit);
				if (v == m_Text)
					return;
				m_Text = v;
				if (textComponent != null)
					textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
