/*
 * Plays the mission button's entrance: the button shrinks from double size to defaultScale in 0.5
 * s. A separate flashing image loops, growing from 1 to 1.3 while fading out, every 0.9 s.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class MissionFlashingButton : MonoBehaviour
	{
		public UnityEngine.UI.Button missionButton;
		public UnityEngine.UI.Image flashingButton;
		public float defaultScale = 1.2f;

		public void AppearTheButton()
		{
			// Cancelling first makes a repeated call restart the animations instead of running
			// them alongside earlier ones.
			LeanTween.cancel (missionButton.gameObject);
			LeanTween.cancel (flashingButton.gameObject);

			// Scale appearing
			LeanTween.scale (missionButton.gameObject, new Vector3 (defaultScale, defaultScale, defaultScale), 0.5f).setFrom (new Vector3 (2.0f, 2.0f, 2.0f));

			// Scale flashing
			LeanTween.scale (flashingButton.gameObject, new Vector3 (1.3f, 1.3f, 1.3f), 0.9f).setFrom (new Vector3 (1f, 1f, 1f)).setLoopClamp ();

			// Alpha flashing
			LeanTween.alpha (flashingButton.rectTransform, 0f, 0.9f).setFrom (1f).setLoopClamp ();
		}
	}
}
