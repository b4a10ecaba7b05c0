// Stand-in for Unity's TouchScreenKeyboard and TouchScreenKeyboardType (UnityEngine): Open returns a
// keyboard whose text and done/cancelled state the host sets, as the user would by typing.
namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public class TouchScreenKeyboard
	{
		// The keyboard opened last: the host's handle for typing into it.
		public static TouchScreenKeyboard LastOpened { get; private set; }

		static TouchScreenKeyboard() { Engine.OnReset += () => LastOpened = null; }

		public string text { get; set; }
		public TouchScreenKeyboardType type { get; private set; }
		public bool active { get; set; }
		public bool done { get; set; }
		public bool wasCanceled { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.text = text ?? string.Empty;
			k.type = keyboardType;
			k.active = true;
			LastOpened = k;
			return k;
		}
	}
}
