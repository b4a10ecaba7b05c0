/*
 * Drives a two-button quit confirmation: Start fills the title and description from GameText, a
 * caller supplies both callbacks through AssignActions, and OnClick routes a button key to one of
 * them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class QuitWindows : MonoBehaviour {
		public Text title;
		public Text desc;
		public delegate void ClickAction();

		public ClickAction confirmAction;
		public ClickAction cancelAction;

		public Button confirmButton;
		public Button cancelButton;

		void OnDestroy(){
			confirmAction = null;
			cancelAction = null;
			Resources.UnloadUnusedAssets ();
		}

		public void AssignActions(ClickAction c1, ClickAction c2){
			confirmAction = c1;
			cancelAction = c2;
		}

		// Use this for initialization
		void Start () {
			title.text = GameText.getInstance ().Quit_Title;
			desc.text = GameText.getInstance ().Quit_Desc;
		}

		/// <summary>
		/// Key 1 runs the confirm callback and any other key runs cancel, so AssignActions must
		/// have run before any click.
		/// </summary>
		public void OnClick(int key){
			if (key == 1) {
				confirmAction();
			} else {				
				cancelAction();
			}
		}
	}

}
