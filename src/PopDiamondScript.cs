/*
 * Opens and closes the diamond popup: Setup fills the controller, fades the backdrop from 0 to 0.7
 * alpha and slides the panel to the origin; Exit fades it out, slides the panel up and removes the
 * box only when the slide ends.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
public class PopDiamondScript : MonoBehaviour
{

	public PopDiamondController popDiamondController;
	public GameObject movingPanel;
	public GameObject blackScreen;

	public void Setup (int Amount)
	{
		SoundFXManager.GetInstance ().PlaySwitchPage ();
		popDiamondController.Setup (Amount);

		LeanTween.alpha (blackScreen.GetComponent<RectTransform>(), 0.7f, 0.5f).setFrom (0);
		LeanTween.move (movingPanel.GetComponent<RectTransform> (), new Vector3 (0, 0f, 0), 0.4f).setEase (LeanTweenType.easeOutQuad);
	}
	public void Exit ()
	{
		LeanTween.alpha (blackScreen.GetComponent<RectTransform>(), 0f, 0.5f);
		// Removal runs from the completion callback, after the 0.5-second slide has finished.
		LeanTween.move (movingPanel.GetComponent<RectTransform> (), new Vector3 (0, 1000f, 0), 0.5f).setEase (LeanTweenType.easeOutQuad).setOnComplete (delegate {
			PopUpBoardScript.KillPopDiamondBox ();
		});
		SoundFXManager.GetInstance ().PlayCancelButton ();
	}
}
