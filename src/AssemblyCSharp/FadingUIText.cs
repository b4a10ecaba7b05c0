/*
 * Shows queued reward amounts one at a time as a "+ value" label that pops in at 1.3x scale,
 * holds, then fades out. PopValue queues values and arms a 0.5-second countdown when the queue was
 * empty. Update runs the countdown, raises a one-frame go flag, then dequeues and displays the
 * next value. When more values remain, it rearms the countdown so they wait out the current
 * label's 1.5-second life.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

namespace AssemblyCSharp
{
	public class FadingUIText : MonoBehaviour {
		private float currentFadeTime = 0f;
		private RectTransform rt;
		public TextMeshProUGUI textLabel;
		private bool countDownToGo = false;
		private float countDown = 0f;
		private float colorFadeTime = 0.3f;
		private float colorDelayTime = 1.2f;
		private float scaleValue = 1f;
		private	float originalY = 800;
		private	float originalX = 981;
		public bool isAddCoins = true;
		private Queue<double> queuedValue = new Queue<double> ();

		// Use this for initialization
		void Start ()
		{
			rt = gameObject.GetComponent<RectTransform> ();
			originalX = rt.localPosition.x;
			originalY = rt.localPosition.y;
		}

		public void PopValue (double value)
		{
			queuedValue.Enqueue (value);
			if (queuedValue.Count == 1) {
				countDown = 0.5f;
			}
		}

		void Update()
		{
			if (currentFadeTime > 0) {
				currentFadeTime -= Time.deltaTime;
				if (currentFadeTime < 0) {
					currentFadeTime = 0;
					textLabel.color = new Color (1, 1, 1, 0f);
				} else if (currentFadeTime < colorFadeTime) {
					// Alpha stays at 1 for the first 1.2 seconds, then falls linearly over the
					// last 0.3; for example, 0.15 s left gives alpha 0.5.
					textLabel.color = new Color (1f, 1f, 1f, currentFadeTime / colorFadeTime);
				}
				if (scaleValue > 1) {
					// Scale falls by one unit per second, so 1.3 returns to 1 after about 0.3 s.
					scaleValue -= Time.deltaTime;

					if (scaleValue < 1) {
						scaleValue = 1;
						rt.transform.localScale = new Vector3 (1f, 1f, 1f);
					} else {
						rt.transform.localScale = new Vector3 (1f * scaleValue, 1f * scaleValue, 1f);
					}
				}
			}

			// One queued value is shown each time the countdown ends; any remaining value waits
			// until the current label has finished.
			if (countDownToGo && queuedValue.Count > 0) {
				double transformValue = queuedValue.Dequeue ();
				countDownToGo = false;
				if (queuedValue.Count > 0) {
					countDown = colorDelayTime + colorFadeTime;
				}
				if (isAddCoins) {
					// Ceiling rounds up before formatting, so 12.3 shows as 13.
					textLabel.text = "+ " + FormatUtils.FormatCoins(Math.Ceiling(transformValue));
				} else {
					textLabel.text = "+ " + FormatUtils.FormatCostNoSign(Math.Ceiling(transformValue));
				}
				currentFadeTime = colorDelayTime + colorFadeTime;
				scaleValue = 1.3f;
				textLabel.color = new Color (1, 1, 1, 1);
				rt.transform.localScale = new Vector3 (1f * scaleValue, 1f * scaleValue, 1f);
			} else {
				// The go flag lives for one frame only; if the queue is empty on that frame, the
				// flag is simply cleared.
				countDownToGo = false;
				if (countDown > 0) {
					countDown -= Time.deltaTime;
					if (countDown < 0) {
						countDown = 0;
						countDownToGo = true;
					}
				}
			}
		}
	}
}
