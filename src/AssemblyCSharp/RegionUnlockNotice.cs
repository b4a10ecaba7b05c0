/*
 * Plays a region-unlock banner with the same sequence as the mission notice: reset the parts
 * off-screen, fade a full-screen sprite in, slide the bars and title to the center, hold, slide
 * out and deactivate. It sets no text or color itself. The sprite fades to alpha 0.9 over 0.8
 * seconds before the title animation starts, and Update scales the tint alpha by 1/255.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	public class RegionUnlockNotice : MonoBehaviour
	{
		public GameObject titleTextMesh;
		public GameObject bgTitleTestMesh;
		public GameObject upperBar;
		public GameObject lowerBar;
		public SpriteRenderer fullScreen;
		public GameObject backgroundBar;

		private float timeToFade;
		private bool changeColor;

		private static RegionUnlockNotice instance;

		public static RegionUnlockNotice GetInstance()
		{
			return instance;
		}

		private void Awake()
		{
			instance = this;
			this.ResetColor();
			base.gameObject.SetActive(false);
		}

		/// <summary>
		/// Activates the object, which ShowTitleAnimation's StartCoroutine needs, and places the
		/// parts at their off-screen start positions. Only the iTween on the background bar is
		/// stopped here.
		/// </summary>
		private void ResetColor()
		{
			this.timeToFade = 0f;
			this.changeColor = false;
			base.gameObject.SetActive(true);
			iTween.Stop(this.backgroundBar);
			this.backgroundBar.transform.localPosition = new Vector3(0f, 2.12f, 0f);
			this.upperBar.transform.localPosition = new Vector3(-50f, 3.2f, 0f);
			this.lowerBar.transform.localPosition = new Vector3(50f, 1.07f, 0f);
			this.bgTitleTestMesh.transform.localPosition = new Vector3(-50f, 2.54f, 0f);
			this.titleTextMesh.transform.localPosition = new Vector3(50f, 2.63f, 0f);
		}


		public void PlayUnlockNewRegion()
		{
			// Any exception during setup is caught and ignored.
			try
			{
				this.ResetColor();
				LeanTween.alpha(this.fullScreen.gameObject, 0.9f, 0.8f).setOnComplete(delegate
				{
					this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		private void ShowTitleAnimation()
		{
			LeanTween.alpha(this.fullScreen.gameObject, 0f, 0.3f);
			LeanTween.moveLocalX(this.bgTitleTestMesh, 0.08f, 0.4f);
			LeanTween.moveLocalX(this.titleTextMesh, 0f, 0.4f);
			LeanTween.moveLocalX(this.upperBar, 0f, 0.4f);
			LeanTween.moveLocalX(this.lowerBar, 0f, 0.4f);
			this.backgroundBar.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(128f, 128f, 128f, 128f));
			this.changeColor = true;
			base.StartCoroutine(this.AfterWarning());
		}

		private IEnumerator AfterWarning()
		{
			yield return new WaitForSeconds(2f);
			iTween.MoveTo(this.backgroundBar, iTween.Hash(new object[]
			{
				"x",
				-60f,
				"islocal",
				true
			}));
			LeanTween.moveLocalX(this.upperBar, 200f, 0.4f);
			LeanTween.moveLocalX(this.lowerBar, -200f, 0.4f);
			LeanTween.moveLocalX(this.titleTextMesh, 200f, 0.4f);
			LeanTween.moveLocalX(this.bgTitleTestMesh, -200f, 0.4f);
			yield return new WaitForSeconds(1f);
			base.gameObject.SetActive(false);
			yield break;
		}

		private void Update()
		{
			if (this.changeColor)
			{
				this.timeToFade += Time.deltaTime;
				// num rises as 128 × timeToFade / 0.5 and is clamped at 128 after 0.5 seconds.
				// Dividing by 255 turns that end value into an alpha of about 0.5.
				float num = 128f * this.timeToFade / 0.5f;
				if (num >= 128f)
				{
					num = 128f;
					this.changeColor = false;
				}
				this.backgroundBar.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, num / 255f));
			}
		}
	}
}
