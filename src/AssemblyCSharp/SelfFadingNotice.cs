/*
 * Shows a floating two-line notice: label1 holds fixed text and label2, placed labelYDistance
 * below it, counts from one number to another. ShowNotice places the labels in anchored
 * coordinates and ShowNoticeW in world coordinates; both then reset alpha, scale and the count.
 * Update shrinks the labels back to scale 1 and steps the count once per frame. After the count
 * ends and delay runs out, it moves both labels up 90 units while fading them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
namespace AssemblyCSharp
{
		public class SelfFadingNotice : MonoBehaviour
		{
				public Text label1;
				public Text label2;

		    	/// <summary>
		    	/// Vertical gap from label2 up to label1, in the units of whichever placement call
		    	/// used it.
		    	/// </summary>
		    	public float labelYDistance = 40;
				float currentY = 1000;
				float currentAlpha = 1;	
				float targetY = 1000;
				int CountValue;
				int FromValue;

				bool startFade;
				int deltaValue = 1;
				
				float delay;
				float delayToFade;
				string prefix = string.Empty;
		float defaultX;
		public void ShowNotice (string value, int _f, int _c, string _prefix, float _defaultX, float startY, float _delayToFade = 0f, float startScale = 1f, bool isCenter = false)
		{
			prefix = _prefix;
			label1.text = value;
			defaultX = _defaultX;
			delayToFade = _delayToFade;
			currentY = startY;
			targetY = currentY + 90;
			
			label1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (defaultX, startY + labelYDistance);
			label2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (defaultX, startY);
			
			label1.GetComponent<RectTransform> ().localScale = new Vector3 (currentScale, currentScale, currentScale);
			label2.GetComponent<RectTransform> ().localScale = new Vector3 (currentScale, currentScale * 0.85f, currentScale);
			
			currentAlpha = 1;
			
			FromValue = _f;
			CountValue = _c;
			// Integer step per frame: counting from 0 to 100 gives 100 / 20 = 5, so it takes 20
			// frames; counting from 100 to 0 gives -5, which Mathf.Max lifts to 1, so counting
			// down takes 100 frames.
			deltaValue = (int)Mathf.Max ((_c - _f) / 20,1);
			
			// With nothing to count, the rise is armed at once. Update only sets delay when a
			// count finishes, so here the wait is whatever value delay still holds.
			if (FromValue == CountValue && FromValue == 0) {
				label2.text = string.Empty;
				startFade = true;
				
			} else {
				
				// Only this first value is shown without prefix; Update adds the prefix on every
				// counted step.
				label2.text = "" + _f;
				startFade = FromValue == CountValue;
			}
			
			label1.color = new Color (1, 1, 1, 1);
			label2.color = new Color (1, 1, 1, 1);
			currentScale = startScale;
			
			if (isCenter) {
				label1.alignment = TextAnchor.MiddleCenter;
				label2.alignment = TextAnchor.MiddleCenter;
			} else {
				label1.alignment = TextAnchor.MiddleLeft;
				label2.alignment = TextAnchor.MiddleLeft;
			}
		}

		public void ShowNoticeW (string value, int _f, int _c, string _prefix, float _defaultX, float startY, float _delayToFade, float startScale, bool isCenter)
		{
			prefix = _prefix;
			label1.text = value;
			delayToFade = _delayToFade;
			currentY = startY;
			targetY = currentY + 90;
			
			label1.transform.position = new Vector3 (_defaultX, startY + labelYDistance, 0);
			label2.transform.position = new Vector3 (_defaultX, startY, 0);
			// Stores the anchored x and y that match the world position, because Update moves the
			// labels in anchored space.
			defaultX = label1.GetComponent<RectTransform> ().anchoredPosition.x;
			currentY = label2.GetComponent<RectTransform> ().anchoredPosition.y;
			targetY = currentY + 90;
			
			label1.GetComponent<RectTransform> ().localScale = new Vector3 (currentScale, currentScale, currentScale);
			label2.GetComponent<RectTransform> ().localScale = new Vector3 (currentScale, currentScale * 0.85f, currentScale);
			
			currentAlpha = 1;
			
			FromValue = _f;
			CountValue = _c;
			deltaValue = (int)Mathf.Max ((_c - _f) / 20,1);
			
			if (FromValue == CountValue && FromValue == 0) {
				label2.text = string.Empty;
				startFade = true;
				
			} else {
				
				label2.text = "" + _f;
				startFade = FromValue == CountValue;
			}
			
			label1.color = new Color (1, 1, 1, 1);
			label2.color = new Color (1, 1, 1, 1);
			currentScale = startScale;
			
			if (isCenter) {
				label1.alignment = TextAnchor.MiddleCenter;
				label2.alignment = TextAnchor.MiddleCenter;
			} else {
				label1.alignment = TextAnchor.MiddleLeft;
				label2.alignment = TextAnchor.MiddleLeft;
			}
		}
		
		/// <summary>
		/// Starts at 1, so Update's shrink branch stays idle until a call passes a startScale above
		/// 1. It then falls by 0.15 per frame, so 1.6 reaches 1 in about four frames.
		/// </summary>
		float currentScale = 1f;

		private void Update ()
		{
			if (currentScale > 1) {
				currentScale -= (0.15f);
				if (currentScale <= 1) {
				
					currentScale = 1;
				}
				label1.GetComponent<RectTransform> ().localScale = new Vector3 (currentScale, currentScale, currentScale);
				label2.GetComponent<RectTransform> ().localScale = new Vector3 (currentScale, currentScale * 0.85f, currentScale);
			
			}
			if (FromValue != CountValue) {
			
				if (FromValue < CountValue) {

					FromValue += Math.Abs (deltaValue);
					if (FromValue >= CountValue) {
						FromValue = CountValue;
						startFade = true;
						delay = delayToFade;
					}
				} else if (FromValue > CountValue) {
					FromValue -= Math.Abs (deltaValue);
					if (FromValue <= CountValue) {
						FromValue = CountValue;
						startFade = true;
						delay = delayToFade;
					}
				}
				label2.text = prefix + FromValue;
				
			}
			// The labels rise 4 units per frame, so the 90-unit climb to targetY takes 23 frames,
			// and alpha drops by deltaTime each frame. At targetY alpha is forced to 0 and
			// startFade is cleared, which stops both this branch and the delay countdown.
			if (delay <= 0 && currentY < targetY && startFade) {
				currentY += 4f;
				
				if (currentY >= targetY) {
					currentY = targetY;
				
					currentAlpha = 0;
					startFade = false;
				}
				label1.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (defaultX, currentY + labelYDistance);
				label2.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (defaultX, currentY);
				currentAlpha -= Time.deltaTime;
				label1.color = new Color (1, 1, 1, currentAlpha);
				label2.color = new Color (1, 1, 1, currentAlpha);
				
			} else if (startFade && delay > 0) {
				
				delay -= Time.deltaTime;
			}
		}
	}
}
