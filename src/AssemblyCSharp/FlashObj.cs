using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Flashes the renderer it is added to: the material colour pulses toward flashColor and back,
	/// then the original colour is restored and the component removes itself, so adding a new one
	/// on every unlock does not pile them up.
	/// </summary>
	public class FlashObj : MonoBehaviour
	{
		public Color flashColor = Color.white;
		public float flashCycle = 0.3f;
		public int maxFlashes = 5;

		private Renderer target;
		private Color originalColor;
		private int flashesLeft;
		private float timeSofar;
		private bool isFlashing = false;

		/// <summary>
		/// A higher item level flashes more times: level 1 flashes once, level 5 and above five
		/// times.
		/// </summary>
		public void StartFlash_ForLootItem(int itemLevel)
		{
			target = GetComponent<Renderer> ();
			if (target == null || target.material == null) {
				Destroy (this);
				return;
			}
			originalColor = target.material.color;
			flashesLeft = Mathf.Clamp (itemLevel, 1, maxFlashes);
			timeSofar = 0;
			isFlashing = true;
		}

		void Update ()
		{
			if (!isFlashing) {
				return;
			}
			timeSofar += Time.deltaTime;
			// The colour rises to the flash colour in the first half of a cycle and falls back in
			// the second.
			float ratio = Mathf.PingPong (timeSofar * 2f / flashCycle, 1f);
			target.material.color = Color.Lerp (originalColor, flashColor, ratio);
			if (timeSofar >= flashCycle) {
				timeSofar = 0;
				flashesLeft--;
				if (flashesLeft <= 0) {
					isFlashing = false;
					target.material.color = originalColor;
					Destroy (this);
				}
			}
		}
	}
}
