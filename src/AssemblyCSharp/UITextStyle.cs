/*
 * Adjusts a sibling UI Text once at start. Its style is forced to Normal on Android or in the
 * Windows editor. For Russian, French, German or Spanish, its size drops by 1 + fontAdjust.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class UITextStyle : MonoBehaviour
	{
		bool inited;

		public int fontAdjust = 0;

		void Start()
		{
			inited = true;
			if (Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.WindowsEditor ) {
				UnityEngine.UI.Text _uiText = GetComponent<UnityEngine.UI.Text> ();
				if (_uiText != null) {
					_uiText.fontStyle = FontStyle.Normal;
				}
			}

			if(PlayerPrefs.GetString ("DISPLAY_LANGUAGE") == "Russian" || PlayerPrefs.GetString ("DISPLAY_LANGUAGE") == "French" || PlayerPrefs.GetString ("DISPLAY_LANGUAGE") == "German" || PlayerPrefs.GetString ("DISPLAY_LANGUAGE") == "Spanish")
			{
				UnityEngine.UI.Text _uiText = GetComponent<UnityEngine.UI.Text>();
				if(_uiText != null)
				{
					// For example, fontAdjust 2 turns a size 14 into 11.
					_uiText.fontSize -= 1+fontAdjust;
				}
			}
		}
	}
}
