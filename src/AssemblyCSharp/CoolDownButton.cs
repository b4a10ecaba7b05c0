/*
 * Runs the cooldown timer, ring and label for one skill button. AddCoolDownButton starts a
 * cooldown, and Update counts elapsed seconds upward while one is running and the button is not
 * blocked. About once a second, CheckTimeForCoolDown redraws the fill ring and the remaining-time
 * label, and stores the remaining seconds through StaticDataManager. When the elapsed count
 * reaches the total, the button is re-enabled, its indicator is punch-scaled, and the shared ready
 * particle is moved onto it. SpeedUpByPercent and time spent away from the app both advance the
 * elapsed count, and the next check clamps any overshoot.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class CoolDownButton : MonoBehaviour
	{
		
		Color downColor = new Color (1, 41f / 255f, 116f / 255f);
		
		public int skillId;
		public GameObject coolDownRing;
		public Text textMesh;
		public Button targetButton;
		public ParticleSystem powerUpParticle;
		public GameObject crossedIcon;
		
		/// <summary>
		/// Counts seconds already elapsed, not seconds remaining; the label shows totalCoolDownSec
		/// minus this value.
		/// </summary>
		ObscuredDouble coolDownSecondLeft = 0;
		/// <summary>
		/// Zero means no cooldown is running, and Update stops counting.
		/// </summary>
		ObscuredDouble totalCoolDownSec = 0;
		
		/// <summary>
		/// While true, Update does not advance the timer, so a blocked button's cooldown is paused.
		/// </summary>
		bool isBlocked = false;
		/// <summary>
		/// Throttles CheckTimeForCoolDown to about once per second of unblocked play.
		/// </summary>
		float TimeElasped;
		float TimeForSave;
		
		DateTime leaveTime;

		/// <summary>
		/// Advances the elapsed count by a percentage of the total: with a 600 s total and speedUp
		/// 25, 150 s is added and the next check runs at once.
		/// </summary>
		public void SpeedUpByPercent (ObscuredDouble speedUp)
		{
			double testSpeedUp = totalCoolDownSec * speedUp / 100f;
			coolDownSecondLeft += testSpeedUp;

			CheckTimeForCoolDown ();

			powerUpParticle.Stop ();
			powerUpParticle.Play ();
		}

		
		/// <summary>
		/// With 150 of 600 elapsed, the ring fills to 0.25 and the label shows the remaining 450
		/// seconds.
		/// </summary>
		void CheckTimeForCoolDown ()
		{
			float fillAmount = 1;
			if (coolDownSecondLeft >= totalCoolDownSec) {
				// Clamps any overshoot, and zeroing the total makes the completion branch below
				// run and stops Update from counting.
				coolDownSecondLeft = totalCoolDownSec;
				fillAmount = 1;
				totalCoolDownSec = 0;
			} else {
				fillAmount = (float)(coolDownSecondLeft / totalCoolDownSec);
			}

			coolDownRing.GetComponent<Image> ().fillAmount = fillAmount;

			if (coolDownSecondLeft >= totalCoolDownSec) {
				textMesh.text = string.Empty;
				totalCoolDownSec = 0;

				ColorBlock cb = targetButton.colors;
				cb.normalColor = Color.white;
				targetButton.interactable = true;
				
				try {
					// skillId is 1-based, so skill 1 maps to countDownButtons[0].
					LeanTween.cancel (BigUIScript.GetInstance ().countDownButtons [skillId - 1].gameObject);
					BigUIScript.GetInstance ().countDownButtons [skillId - 1].gameObject.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
					LeanTween.scale (BigUIScript.GetInstance ().countDownButtons [skillId - 1].gameObject, new Vector3 (1.5f, 1.5f, 1.5f), 0.6f).setEase (LeanTweenType.punch);	
							
				} catch (Exception e) {
					
				}
				
				// A single shared ready particle is reparented under whichever button finished
				// last.
				BigUIScript.GetInstance ().readySkillButtonPE.transform.SetParent (this.gameObject.transform, false);
				BigUIScript.GetInstance ().readySkillButtonPE.transform.localPosition = new Vector3 (0, 0, 0);
				BigUIScript.GetInstance ().readySkillButtonPE.Stop ();
				BigUIScript.GetInstance ().readySkillButtonPE.Play ();

			} else {
				textMesh.text = FormatUtils.TimeInMin (totalCoolDownSec - coolDownSecondLeft);
			}

			// After completion the total is 0, so the difference is negative and Math.Max stores
			// 0.
			StaticDataManager.getInstance ().AddCoolDownTimeToSkill (skillId, Math.Max (0, totalCoolDownSec - coolDownSecondLeft));
		}

		
		// Update is called once per frame
		void Update ()
		{
			if (totalCoolDownSec > 0 && !isBlocked) {
				coolDownSecondLeft += Time.deltaTime;
				TimeElasped += Time.deltaTime;
				TimeForSave += Time.deltaTime;


				// Checks only after more than one accumulated second, so the label can trail real
				// time by up to about a second.
				if (TimeElasped > 1) {
					TimeElasped = 0;
					CheckTimeForCoolDown ();
				}
			}
		}

		/// <summary>
		/// Ends any running cooldown immediately, stores 0 remaining and punch-scales the
		/// indicator, as in normal completion.
		/// </summary>
		public void ReActivate ()
		{
			textMesh.text = string.Empty;
			totalCoolDownSec = 0;
			
			ColorBlock cb = targetButton.colors;
			cb.normalColor = Color.white;
			targetButton.interactable = true;

			// The total was zeroed just above, so the elapsed count is reset to 0.
			coolDownSecondLeft = totalCoolDownSec;
			totalCoolDownSec = 0;

			coolDownRing.GetComponent<Image> ().fillAmount = 1;
			StaticDataManager.getInstance ().AddCoolDownTimeToSkill (skillId, 0);
			
			try {
				LeanTween.cancel (BigUIScript.GetInstance ().countDownButtons [skillId - 1].gameObject);
				BigUIScript.GetInstance ().countDownButtons [skillId - 1].gameObject.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				LeanTween.scale (BigUIScript.GetInstance ().countDownButtons [skillId - 1].gameObject, new Vector3 (1.5f, 1.5f, 1.5f), 0.6f).setEase (LeanTweenType.punch);	
						
			} catch (Exception e) {
				
			}
		}


		/// <summary>
		/// Greys the button and shows the crossed icon; the isBlocked flag pauses counting in
		/// Update until ResumeCount.
		/// </summary>
		public void Blocked ()
		{
			ColorBlock cb = targetButton.colors;
			cb.normalColor = downColor;
			cb.disabledColor = downColor;
			textMesh.color = Color.gray;
			targetButton.interactable = false;
			
			isBlocked = true;
			crossedIcon.SetActive (true);
		}

		/// <summary>
		/// Unblocks counting. The button becomes clickable again only if no cooldown is running,
		/// meaning the total is 0 or less.
		/// </summary>
		public void ResumeCount ()
		{
			textMesh.color = Color.white;
			targetButton.interactable = false;

			isBlocked = false;

			ColorBlock cb = targetButton.colors;
			cb.disabledColor = Color.gray;

			powerUpParticle.Stop ();
			powerUpParticle.Play ();
			
			crossedIcon.SetActive (false);
			
			if (totalCoolDownSec <= 0) {

				cb.normalColor = Color.white;
				targetButton.interactable = true;
			}

		}

		/// <summary>
		/// Starts a cooldown of sec seconds with an empty ring, stores the full duration as
		/// remaining, and saves the game right away.
		/// </summary>
		public void AddCoolDownButton (ObscuredDouble sec)
		{
			targetButton.interactable = false;
			coolDownSecondLeft = 0;
			totalCoolDownSec = sec;
			coolDownRing.GetComponent<Image> ().fillAmount = 0;
			
			textMesh.text = FormatUtils.TimeInMin (sec);
			StaticDataManager.getInstance ().AddCoolDownTimeToSkill (skillId, sec);
			
			SaveDataManager.SaveGame_Now();
		}

		/// <summary>
		/// Returns the elapsed count, not the time left.
		/// </summary>
		public ObscuredDouble GetTimeLeft ()
		{
			return coolDownSecondLeft;
		}

		/// <summary>
		/// Time spent without focus is added to the elapsed count on return; the next throttled
		/// check clamps it and can finish the cooldown.
		/// </summary>
		void OnApplicationFocus (bool focusStatus)
		{
			if (focusStatus) {
				DateTime currentTime = UnbiasedTime.Instance.Now ();
				TimeSpan tss = currentTime.Subtract (leaveTime);
				coolDownSecondLeft += tss.TotalSeconds;
			}
			
			if (!focusStatus) {
				leaveTime = UnbiasedTime.Instance.Now ();
			}
		}

		/// <summary>
		/// Returns 0 when no cooldown is running.
		/// </summary>
		public ObscuredDouble GetTotalCoolDownSec ()
		{
			return totalCoolDownSec;
		}
	}
}
