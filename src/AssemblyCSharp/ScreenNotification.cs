/*
 * Shows a text message on a background that slides up and fades in. After a delay it slides down,
 * fades out, hides the background and button, and runs an optional callback once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class ScreenNotification : MonoBehaviour
	{
		public Image background;

		public Text title;

		public Button onScreenButton;

		/// <summary>
		/// Only an object with this left true registers itself as the instance that GetInstance
		/// returns.
		/// </summary>
		public bool isInstance = true;

		private Action postMove;

		private static ScreenNotification instance;

		private void Awake()
		{
			if (this.isInstance)
			{
				instance = this;
			}
		}

		public static ScreenNotification GetInstance()
		{
			return instance;
		}

		public void PlayNotice(string value, Action post)
		{
			// The callback is kept until a removal finishes and is cleared right after it runs, so
			// it fires at most once.
			this.postMove = post;
			this.PlayNotice(value);
		}

		public void PlayNotice(string value)
		{
			SoundFXManager.GetInstance().PlaySwitchPage();
			title.text = value;
			this.onScreenButton.gameObject.SetActive(true);
			this.background.gameObject.SetActive(true);
			LeanTween.cancel(title.gameObject);
			LeanTween.cancel(background.gameObject);
			LeanTween.alpha(background.rectTransform, 1f, 0.3f).setFrom(0f);
			// The background moves from y = -40 to 0 over 0.3 seconds, and its completion
			// schedules the removal.
			LeanTween.move(background.rectTransform, new Vector3(0f, 0f, 0f), 0.3f).setFrom(new Vector3(0f, -40f, 0f)).setOnComplete(() =>
			{
				this.OnScreenRemove();
			});
		}

		//On Screen Effect
		public void OnScreenRemove()
		{
			// The background waits 2.5 seconds, then sinks and fades over 0.45 seconds before it
			// is hidden.
			LeanTween.move(background.rectTransform, new Vector3(0f, -40f, 0f), 0.45f).setDelay(2.5f).setOnComplete(() =>
			{
				onScreenButton.gameObject.SetActive(false);
				background.gameObject.SetActive(false);
                if(postMove!=null)
                {
                    postMove();
                    postMove = null;
                }
			});
			LeanTween.alpha(background.rectTransform, 0f, 0.45f).setDelay(2.5f);
		}
		public void OnClickOnScreenNotice()
		{
			this.OnScreenRemove();
		}
	}
}
