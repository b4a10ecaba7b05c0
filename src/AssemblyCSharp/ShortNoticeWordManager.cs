/*
 * Shows short floating text labels that rise 40 units and fade out, reusing finished labels from a
 * queue instead of cloning the reference Text each time. Awake stores the component in a static
 * instance so other scripts can reach it. PlayText starts each label at the centre, while
 * PlayTextWithPos starts it at a converted screen point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp {
	public class ShortNoticeWordManager : MonoBehaviour {

		public Text referenceText;

		/// <summary>
		/// Labels are enqueued only once their fade completes, so any label in this queue is idle
		/// and can be reused.
		/// </summary>
		Queue<Text> backupLabel = new Queue<Text> ();

		public int MISSION_REF = 120;

		public static ShortNoticeWordManager instance = null;
		void Awake() {
			instance = this;
		}
		void Start() {
			referenceText.GetComponent<Text> ().raycastTarget = false;
		}

		void Destroy() {
			instance = null;
		}

		public static ShortNoticeWordManager GetInstance() {
			return instance;
		}

		public void PlayText(Vector3 position, string value) {
			Text labelToUser = null;
			if (backupLabel.Count > 0) {
				labelToUser = backupLabel.Dequeue ();
				// A reused label still has alpha 0 from its last fade, so leftover tweens are
				// cancelled and the colour is reset to opaque white.
				LeanTween.cancel (labelToUser.gameObject);
				labelToUser.color = Color.white;
			} else {
				GameObject temp = Instantiate (referenceText.gameObject);

				labelToUser = temp.GetComponent<Text> ();

				// The clone is parented under this object's RectTransform and its scale is reset
				// to 1, so it renders at the same size as the reference.
				labelToUser.GetComponent<RectTransform> ().SetParent (GetComponent<RectTransform> ());
				labelToUser.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			}
			labelToUser.text = value;
			RectTransform temp2 = labelToUser.GetComponent<RectTransform> ();
			temp2.anchoredPosition = new Vector2 (0, 0);
			LeanTween.move (temp2, new Vector3 (0, 40), 0.7f).setDelay (0.3f);
			// Both tweens wait 0.3 s and then run for 0.7 s, and the completion callback returns
			// the label to the pool about 1 s after the call.
			LeanTween.textAlpha(temp2, 0f, 0.7f).setDelay(0.3f).setOnComplete( ()=> {
				backupLabel.Enqueue (labelToUser);
			});
		}
		public void PlayTextWithPos(Vector3 position, string value) {
			Text labelToUser = null;
			if (backupLabel.Count > 0) {
				labelToUser = backupLabel.Dequeue ();
				LeanTween.cancel (labelToUser.gameObject);
				labelToUser.color = Color.white;
			} else {
				GameObject temp = Instantiate (referenceText.gameObject);

				labelToUser = temp.GetComponent<Text> ();

				labelToUser.GetComponent<RectTransform> ().SetParent (GetComponent<RectTransform> ());
				labelToUser.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			}
			labelToUser.text = value;
			RectTransform temp2 = labelToUser.GetComponent<RectTransform> ();
			// Maps a screen pixel to an anchored offset in a 1334-by-750 range centred on zero:
			// with Screen.width 1920, x 960 gives 960/1920*1334-667 = 0.
			temp2.anchoredPosition = new Vector2 ( position.x/Screen.width*1334 - 667,position.y/Screen.height*750 - 375);
			// The rise is relative to the converted start point rather than to the centre.
			LeanTween.move (temp2, new Vector3 (temp2.anchoredPosition.x, temp2.anchoredPosition.y+40), 0.7f).setDelay (0.3f);
			LeanTween.textAlpha(temp2, 0f, 0.7f).setDelay(0.3f).setOnComplete( ()=> {
				backupLabel.Enqueue (labelToUser);
			});
		}
	}
}
