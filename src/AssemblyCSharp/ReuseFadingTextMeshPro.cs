/*
 * Fades a TextMeshPro's face and outline alpha after StartFlash. It waits delay seconds, fades
 * linearly from 255 to 0 over cycle seconds, and stops 0.5 s later, keeping the outline black
 * throughout.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class ReuseFadingTextMeshPro : MonoBehaviour
	{
		public float cycle = 0.5f;
		public float delay = 0.8f;
		public bool stopEndingZero = false;
		public bool DeactiveAfterUse = false;
	
		private bool isStopped=true;
		private float timeSofar = 0;
		void Update ()
		{
			if (isStopped == false)
			{
				timeSofar = timeSofar + Time.deltaTime;
				if (timeSofar > delay)
				{
					float parameter = timeSofar - delay;
					// Fraction of the fade still left, going from 1 down to 0. For example, with
					// delay 0.35 and cycle 0.2, at 0.45 s the fade is 0.1 in, giving 0.5 and an
					// alpha of 127.
					float remainAveRatio = Mathf.Max(0, cycle-parameter)/cycle;

					gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = new Color32(gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.r, gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.g, gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.b, (byte)(255*remainAveRatio));
					gameObject.GetComponent<TMPro.TextMeshPro>().outlineColor = new Color32(0,0,0,(byte)(255*remainAveRatio));

                    // By this point the ratio is already 0, so stopEndingZero mainly decides
                    // whether DeactiveAfterUse can deactivate the object.
                    if (timeSofar > delay + cycle + 0.5f)
					{
						isStopped = true;
						if (stopEndingZero == false)
						{
                            gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = new Color32(gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.r, gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.g, gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.b, (byte)0);
                            gameObject.GetComponent<TMPro.TextMeshPro>().outlineColor = new Color32(0, 0, 0, (byte)0);
							
							if(DeactiveAfterUse ==true)
								gameObject.SetActive(false);
						}
					}
				}
			}
		}

		public void StartFlash()
		{
			isStopped = false;
			timeSofar = 0;
		}

		public void StopFlash()
		{
			isStopped = true;
			timeSofar = 0;
		}

		/// <summary>
		/// Stops the fade and leaves both alphas at 1 of 255, so a pooled word stays nearly
		/// invisible until it is shown again.
		/// </summary>
		public void Recycle()
		{
			isStopped = true;
			timeSofar = 0;
            gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = new Color32(gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.r, gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.g, gameObject.GetComponent<TMPro.TextMeshPro>().faceColor.b, (byte)1);
            gameObject.GetComponent<TMPro.TextMeshPro>().outlineColor = new Color32(0, 0, 0, (byte)1);
		}

	}
}
