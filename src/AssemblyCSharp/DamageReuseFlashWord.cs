using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The flash shown behind a reused damage word: each StartFlash shows it at full alpha and
	/// startScale, then over cycle seconds it grows to endScale and fades out. Reset puts it back
	/// to the start state. It works on a TextMeshPro or on a SpriteRenderer, whichever it has.
	/// </summary>
	public class DamageReuseFlashWord : MonoBehaviour
	{
		public float cycle = 0.3f;
		public float startScale = 1f;
		public float endScale = 1.5f;

		private bool isStopped = true;
		private float timeSofar = 0;

		void Update ()
		{
			if (isStopped) {
				return;
			}
			timeSofar += Time.deltaTime;
			float ratio = Mathf.Min (1f, timeSofar / cycle);
			float scale = Mathf.Lerp (startScale, endScale, ratio);
			transform.localScale = new Vector3 (scale, scale, scale);
			SetAlpha (1f - ratio);
			if (ratio >= 1f) {
				isStopped = true;
			}
		}

		public void Reset ()
		{
			isStopped = true;
			timeSofar = 0;
			transform.localScale = new Vector3 (startScale, startScale, startScale);
			SetAlpha (1f);
		}

		public void StartFlash ()
		{
			isStopped = false;
			timeSofar = 0;
		}

		private void SetAlpha (float alpha)
		{
			TMPro.TextMeshPro label = GetComponent<TMPro.TextMeshPro> ();
			if (label != null) {
				Color32 face = label.faceColor;
				label.faceColor = new Color32 (face.r, face.g, face.b, (byte)(255 * alpha));
				return;
			}
			SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
			if (sprite != null) {
				Color c = sprite.color;
				sprite.color = new Color (c.r, c.g, c.b, alpha);
			}
		}
	}
}
