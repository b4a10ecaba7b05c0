/*
 * Shows a full-screen banner for mission events such as bonus missions, boss challenges and
 * challenge results. Each public Play method resets the banner parts to their off-screen start
 * positions and puts the same text on the title and its backing copy. It then fades the
 * full-screen sprite up, and ShowTitleAnimation slides the bars and texts to the center. The
 * AfterWarning coroutine holds the banner, slides everything out and deactivates the object, while
 * Update ramps the background bar's tint alpha. ResetColor, ShowTitleAnimation and Update share
 * the timeToFade and changeColor fields.
 */
using System;
using System.Collections;
using UnityEngine;

namespace AssemblyCSharp
{
	public class BonusMissionNotice : MonoBehaviour
	{
		public GameObject titleTextMesh;
		public GameObject bgTitleTestMesh;
		public GameObject upperBar;
		public GameObject lowerBar;
		public SpriteRenderer fullScreen;
		public GameObject backgroundBar;

		private float timeToFade;
		private bool changeColor;

		/// <summary>
		/// Background bar colors. ResetColor picks bossColor only when passed true, which
		/// PlayBossChallenge, PlayTimeModeChallenge and PlayChallengeFailed do. Every other Play
		/// method gets bonusColor, and both colors share the same alpha.
		/// </summary>
		private Color bonusColor = new Color(1f, 0.9137255f, 0.13333334f, 0.41568628f);

		private Color bossColor = new Color(1f, 0.15111111f, 0.13333334f, 0.41568628f);

		/// <summary>
		/// Set in Awake, so GetInstance returns null until an instance has awoken, and the last one
		/// to wake replaces any earlier one.
		/// </summary>
		private static BonusMissionNotice instance;

		public static BonusMissionNotice GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// ResetColor activates the object and lays out every part, so the SetActive(false) that
		/// follows leaves the banner hidden but already in its starting layout.
		/// </summary>
		private void Awake()
		{
			instance = this;
			this.ResetColor();
			base.gameObject.SetActive(false);
		}

		private void ResetColor()
		{
			this.ResetColor(false);
		}

		/// <summary>
		/// Returns the banner to its starting state so a new notice can begin even while an earlier
		/// one is animating. The object must be active here, because ShowTitleAnimation later calls
		/// StartCoroutine, which needs an active GameObject.
		/// </summary>
		private void ResetColor(bool isBossWarning)
		{
			this.timeToFade = 0f;
			this.changeColor = false;
			base.gameObject.SetActive(true);
			iTween.Stop(this.backgroundBar);
			if (isBossWarning)
			{
				this.backgroundBar.GetComponent<SpriteRenderer>().color = this.bossColor;
			}
			else
			{
				this.backgroundBar.GetComponent<SpriteRenderer>().color = this.bonusColor;
			}
			// Tweens left over from an earlier notice are cancelled before the parts are placed,
			// so they cannot drag the parts away from the new start positions.
			LeanTween.cancel(this.upperBar);
			LeanTween.cancel(this.lowerBar);
			LeanTween.cancel(this.titleTextMesh);
			LeanTween.cancel(this.bgTitleTestMesh);
			// Start layout: the upper bar and backing title wait at x = -50, and the lower bar and
			// title wait at x = 50, so ShowTitleAnimation slides them in from opposite sides.
			this.backgroundBar.transform.localPosition = new Vector3(0f, 2.12f, 0f);
			this.upperBar.transform.localPosition = new Vector3(-50f, 3.2f, 0f);
			this.lowerBar.transform.localPosition = new Vector3(50f, 1.07f, 0f);
			this.bgTitleTestMesh.transform.localPosition = new Vector3(-50f, 2.54f, 0f);
			this.titleTextMesh.transform.localPosition = new Vector3(50f, 2.63f, 0f);
		}

		public void PlayBonusMissionNotice()
		{
			// Every Play method follows this same sequence. Any exception during setup, such as a
			// null from GetComponent, is caught and dropped, so callers never see a failure.
			try
			{
				this.ResetColor();
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_BonusMission;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_BonusMission;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				// The full-screen sprite fades to alpha 0.4 over 0.3 seconds, and the title
				// animation starts only when that fade finishes.
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayUnlockTreasureRoomNotice()
		{
			try
			{
				this.ResetColor();
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_UnlockNewTreasureRoom;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_UnlockNewTreasureRoom;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayEnterMultipleBossModel()
		{
			try
			{
				this.ResetColor();
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_PlayEnterMultipleBoss;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_PlayEnterMultipleBoss;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}
		public void PlayEnterElementMission()
		{
			try
			{
				this.ResetColor();
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_PlayEnterElementTitle;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_PlayEnterElementTitle;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayCancelChallenge()
		{
			try
			{
				this.ResetColor();
				// Only this notice appends an exclamation mark, on both meshes.
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_RetreatFromBoss + "!";
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_RetreatFromBoss + "!";
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}
		public void PlayBackToMissionTitle()
		{
			try
			{
				this.ResetColor();
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_ReturnBackToMission;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_ReturnBackToMission;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayBossChallenge()
		{
			try
			{
				// Passing true gives the background bar the boss color instead of the bonus color.
				this.ResetColor(true);
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_BossChallenge;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_BossChallenge;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayTimeModeChallenge()
		{
			try
			{
				this.ResetColor(true);
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_TimeChallenge;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_TimeChallenge;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayChallengeComplete()
		{
			try
			{
				this.ResetColor();
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_ChallengeCompleted;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_ChallengeCompleted;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		public void PlayChallengeFailed()
		{
			try
			{
				this.ResetColor(true);
				this.titleTextMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_ChallengeFailed;
				this.bgTitleTestMesh.GetComponent<TextMesh>().text = GameText.getInstance().Mission_ChallengeFailed;
				this.titleTextMesh.GetComponent<TextMesh>().fontSize = 300;
				this.bgTitleTestMesh.GetComponent<TextMesh>().fontSize = 300;
				LeanTween.alpha(this.fullScreen.gameObject, 0.4f, 0.3f).setOnComplete(delegate
				{
                    this.ShowTitleAnimation();
				});
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Fades the sprite back out over 0.3 seconds and slides the bars and title to x = 0 over
		/// 0.4 seconds. The backing title stops at x = 0.08, so the two text copies sit slightly
		/// apart. It then turns on the tint ramp in Update and starts the exit timer.
		/// </summary>
		private void ShowTitleAnimation()
		{
			LeanTween.alpha(this.fullScreen.gameObject, 0f, 0.3f);
			LeanTween.moveLocalX(this.bgTitleTestMesh, 0.08f, 0.4f);
			LeanTween.moveLocalX(this.titleTextMesh, 0f, 0.4f);
			LeanTween.moveLocalX(this.upperBar, 0f, 0.4f);
			LeanTween.moveLocalX(this.lowerBar, 0f, 0.4f);
			this.backgroundBar.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(128f, 128f, 128f, 128f));
			// ResetColor set timeToFade to 0, so the ramp in Update starts from zero.
			this.changeColor = true;
			base.StartCoroutine(this.AfterWarning());
		}

		/// <summary>
		/// Timeline: the banner holds for 2 seconds. Then the bars and texts slide to x = 200 or
		/// -200 over 0.4 seconds in opposite directions, while the background bar moves to x = -60.
		/// One second later the object is deactivated.
		/// </summary>
		private IEnumerator AfterWarning()
		{
			yield return new WaitForSeconds(2f);
			// The background bar is moved with iTween, which is why ResetColor stops it with
			// iTween.Stop rather than LeanTween.cancel.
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
				// Linear ramp: num = 128 × timeToFade / 0.5, so after 0.25 seconds num is 64. At
				// 0.5 seconds it reaches 128, is clamped there, and the ramp stops.
				float num = 128f * this.timeToFade / 0.5f;
				if (num >= 128f)
				{
					num = 128f;
					this.changeColor = false;
				}
				this.backgroundBar.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, num));
			}
		}
	}
}
