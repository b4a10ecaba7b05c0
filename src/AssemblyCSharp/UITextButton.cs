/*
 * Sets its own Text component at Start to the shared confirm label when confirm_or_cancel is 0, or
 * the cancel label when 1; any other value leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp {
	public class UITextButton : MonoBehaviour {

		public int confirm_or_cancel;

		// Use this for initialization
		void Start () {

				switch (confirm_or_cancel) {
				case 0:
						gameObject.GetComponent<Text> ().text = GameText.getInstance ().Common_Confirm;
						break;
				case 1:
						gameObject.GetComponent<Text> ().text = GameText.getInstance ().Common_Cancel;
						break;
						
				}
		
		}

		
	}
}
