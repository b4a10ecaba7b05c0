using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fades a reused TextMeshPro label out: after delay seconds its face and outline alpha fall
	/// linearly to zero over cycle seconds. StopFade makes it fully visible again so the label can
	/// be shown once more.
	/// </summary>
	public class FadingReuseTextMeshPro : MonoBehaviour
	{
		public float cycle = 0.5f;
		public float delay = 0.8f;

		private bool isStopped = true;
		private float timeSofar = 0;

		void Update ()
		{
			if (isStopped) {
				return;
			}
			timeSofar += Time.deltaTime;
			if (timeSofar > delay) {
				float remainRatio = Mathf.Max (0, cycle - (timeSofar - delay)) / cycle;
				SetAlpha ((byte)(255 * remainRatio));
				if (remainRatio <= 0) {
					isStopped = true;
				}
			}
		}

		public void StartFade ()
		{
			isStopped = false;
			timeSofar = 0;
		}

		public void StopFade ()
		{
			isStopped = true;
			timeSofar = 0;
			SetAlpha (255);
		}

		private void SetAlpha (byte alpha)
		{
			// The TextMeshPro may be added after this component, so it is looked up each time.
			TMPro.TextMeshPro label = GetComponent<TMPro.TextMeshPro> ();
			if (label == null) {
				return;
			}
			Color32 face = label.faceColor;
			Color32 outline = label.outlineColor;
			label.faceColor = new Color32 (face.r, face.g, face.b, alpha);
			label.outlineColor = new Color32 (outline.r, outline.g, outline.b, alpha);
		}
	}
}
