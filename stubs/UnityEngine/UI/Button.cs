// Stand-in for Unity's Button (UnityEngine.UI): a Selectable whose onClick listeners run when it is
// clicked (by the host calling onClick.Invoke()).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}
}
