/*
 * Animates a single coin sprite in UI space. It flies out from an emit point, lands or is picked
 * at once, then flies to the coin icon, where it credits its value, pops the "+$" label and
 * deactivates. Update drives two phases from the picked flag: the unpicked phase runs a ground
 * flight and marks the coin grounded, which makes the next frame call PickCoin; the picked phase
 * runs the curved flight to the icon and then currentAction. MoveToCoinIcon sets up that second
 * flight and its arrival action, and PlayCoinWord shows a floating amount and particle for coins
 * that went to the ground first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class RollingCoin2D : MonoBehaviour
	{
		public delegate void NextAction ();
		private ObscuredDouble coinsValue = 0.0001;
		private RectTransform coinIcon;
		private bool hasTarget = false, hasProjectedTarget = false;
		private bool hasResize = false;
		private Vector2 nextTarget;
		private float Xstart;
		private float Ystart;
		private float deltaX;
		private float deltaY;
		private float timeToFly;
		private float totalToFly;
		private	float scaleTime;
		private float randomCurve = 4f;
		private float RandomCoinY = 1f;
		public bool isGift = false;
		private NextAction currentAction;
		public GameObject CoinsWord_normal_ref;
		public GameObject PickCoin_PE_pf;
		private GameObject PickCoin_PE;
		private GameObject damageWord_normal_clone = null;
		private Queue<GameObject> coinWordNormal_Queue = new Queue<GameObject>();
		private bool picked;
		private bool grounded;
		private bool moveToGroundCoin = false;
		private float toPickTime = 0;
		private Vector2 defaultAddLabelPos = new Vector2(49, 241);
		private Vector2 moveAddLabelPos = new Vector2(49, 190);
		private Text coinAddLabel;
		private float XS;
		public float defaultFlyingTime = 0.6f;
		/// <summary>
		/// Starts a coin at a RectTransform's anchored position, with random deltas of up to 200 on
		/// each axis and a flight time of 0.32 to 0.68 s. Picked is not cleared here: if it is
		/// still set, Update's picked phase uses these deltas and then runs MoveToCoinIcon;
		/// otherwise the unpicked phase flies first, and grounding leads to PickCoin.
		/// </summary>
		public ObscuredDouble InitCoinAndPlay(ObscuredDouble val, RectTransform emitPointRL, RectTransform _coinIcon, Text _coinAddLabel, bool toGraound)
		{
			coinsValue = val;
			coinIcon = _coinIcon;
			coinAddLabel = _coinAddLabel;
			grounded = false;
			gameObject.GetComponent<RectTransform> ().anchoredPosition = emitPointRL.anchoredPosition;
			Xstart = gameObject.GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = gameObject.GetComponent<RectTransform> ().anchoredPosition.y;
			deltaX = UnityEngine.Random.Range (-200.0f, 200.0f);
			deltaY = UnityEngine.Random.Range (-200.0f, 200.0f);
			hasTarget = true;
			timeToFly = 0f;
			totalToFly = 0.45f + UnityEngine.Random.Range (-0.13f, 0.23f);
			hasResize = true;
			scaleTime = 0.25f;
			gameObject.transform.localScale = new Vector3 (0.25f, 0.25f, 0.25f);
			moveToGroundCoin = toGraound;
			currentAction = delegate {
				MoveToCoinIcon();
			};
			return val;
		}

		/// <summary>
		/// Starts a coin from a screen position, converted into MainCoinManager's rect through the
		/// main UI camera, after hiding any particle and word left from an earlier use. toGraound
		/// chooses between landing on the ground first and an immediate pick.
		/// </summary>
		public ObscuredDouble InitCoinAndPlay(ObscuredDouble val, Vector3 emitPointRL, RectTransform _coinIcon, Text _coinAddLabel, bool toGraound)
		{
			if (PickCoin_PE != null) {
				PickCoin_PE.GetComponent<ParticleSystem> ().Stop ();
				PickCoin_PE.SetActive (false);
			}
			moveToGroundCoin = toGraound;
			toPickTime = 0;
			picked = false;
			grounded = false;
			coinsValue = val;
			coinIcon = _coinIcon;
			coinAddLabel = _coinAddLabel;
			if (damageWord_normal_clone != null) {
				damageWord_normal_clone.SetActive(false);
			}
			Vector2 viewportPoint;
			RectTransformUtility.ScreenPointToLocalPointInRectangle (MainCoinManager.GetInstance().GetComponent<RectTransform> (), emitPointRL, BigUIScript.GetInstance().mainUICamera, out viewportPoint);
			gameObject.GetComponent<RectTransform> ().anchoredPosition = viewportPoint;
			nextTarget = new Vector2 (viewportPoint.x + UnityEngine.Random.Range (-50.0f, 50.0f), viewportPoint.y + UnityEngine.Random.Range (-50.0f, 50.0f));
			Xstart = viewportPoint.x;
			Ystart = viewportPoint.y;
			deltaX = UnityEngine.Random.Range (-50.0f, 50.0f);
			deltaY = UnityEngine.Random.Range (-50.0f, 50.0f);
			hasProjectedTarget = true;
			timeToFly = 0f;
			totalToFly = 0.65f + UnityEngine.Random.Range (-0.1f, 0.1f);
			hasResize = true;
			// With scaleTime at 0, the picked-phase resize grows z from 0 to 0.32 in about 0.29 s,
			// while x and y keep their current value because the resize never shrinks them.
			scaleTime = 0f;
			gameObject.transform.localScale = new Vector3 (0.32f, 0.32f, 0.32f);
			if (toGraound) {
				MoveToGround ();
			} else {
				PickCoin ();
			}
			return val;
		}
		public void PickCoin() {
			// The guard stops a second pick from restarting the flight to the icon mid-air.
			if (picked) {
				return;
			}
			picked = true;
			toPickTime = 0;
			MoveToCoinIcon ();
		}

		private void MoveToGround() {
			// Integer range 0 to 9, so each landing band is chosen half the time: the left band is
			// x 0–300 and the right band is x 450–750, slightly lower on screen.
			if (UnityEngine.Random.Range (0, 10) >= 5) {
				nextTarget = new Vector2 (UnityEngine.Random.Range (0f, 300), UnityEngine.Random.Range (-220f, -235f));
			} else {
				nextTarget = new Vector2 (UnityEngine.Random.Range (450f, 750f), UnityEngine.Random.Range (-240f, -255f));
			}
			// Scale grows with height: at y = -97 the factor is 0.2 + (240/240)*0.1 = 0.3, and at
			// y = -337 it is 0.2.
			gameObject.transform.localScale = new Vector3 (0.2f + ((gameObject.GetComponent<RectTransform> ().anchoredPosition.y + 337) / 240) * 0.1f, 0.2f + ((gameObject.GetComponent<RectTransform> ().anchoredPosition.y + 337) / 240) * 0.1f, 0.32f);
			Xstart = gameObject.GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = gameObject.GetComponent<RectTransform> ().anchoredPosition.y;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;
			RandomCoinY = UnityEngine.Random.Range (-0.4f, 1.2f);
			timeToFly = 0f;
			// With the default 0.6 s this gives 0.45–0.75 s, halved to 0.225–0.375 s for gifts.
			totalToFly = defaultFlyingTime + UnityEngine.Random.Range (-0.15f, 0.15f);
			if (isGift) {
				totalToFly = totalToFly / 2;
			}
		}
		private void MoveToCoinIcon()
		{
			// Only coins that went to the ground show the floating amount and particle as they
			// start toward the icon.
			if (moveToGroundCoin) {
				PlayCoinWord ((double) coinsValue);
			}
			nextTarget = new Vector2 (coinIcon.anchoredPosition.x, coinIcon.anchoredPosition.y);
			Xstart = gameObject.GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = gameObject.GetComponent<RectTransform> ().anchoredPosition.y;
			// XS keeps the coin's world x at launch; Update adds the sideways arc only when XS is
			// positive or the coin is a gift.
			XS = gameObject.GetComponent<RectTransform> ().position.x;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;
			hasTarget = true;
			RandomCoinY = UnityEngine.Random.Range (-1.2f, 1.2f);
			timeToFly = 0f;
			totalToFly = defaultFlyingTime + UnityEngine.Random.Range (-0.15f, 0.15f);
			currentAction = delegate {
				if (PickCoin_PE != null) {
					PickCoin_PE.GetComponent<ParticleSystem> ().Stop ();
					PickCoin_PE.SetActive (false);
				}
				// The label text and tween restart only when the label is not already tweening, so
				// coins arriving together do not restart it, yet every coin still credits its own
				// value below.
				if (!LeanTween.isTweening(coinAddLabel.gameObject)) {
					coinAddLabel.text = "+$" + FormatUtils.FormatCostNoSign(coinsValue);
				LeanTween.cancel(coinAddLabel.gameObject);
				coinAddLabel.rectTransform.anchoredPosition = defaultAddLabelPos;
				LeanTween.move(coinAddLabel.rectTransform, moveAddLabelPos, 0.5f);
				LeanTween.textAlpha(coinAddLabel.rectTransform, 0.0f, 0.5f).setFrom(1).setEase(LeanTweenType.easeInCubic);
				}
				// Crediting must come before coinsValue is zeroed; in the other order this coin
				// would credit nothing.
				StaticDataManager.getInstance().AddCoinsValue(coinsValue);
				gameObject.SetActive(false);
				coinsValue = 0;
				// Integer range 1 to 99, so only 56–99 play the sound, which is 44 of 99 arrivals.
				if (UnityEngine.Random.Range (1, 100) > 55) {
					SoundFXManager.GetInstance().PlayCoinPick();
				}
			};
		}

		/// <summary>
		/// Creates the word clone under this coin, and the particle effect, only on first use and
		/// reuses them afterwards, so repeated pooled flights do not instantiate more.
		/// </summary>
		public void PlayCoinWord (double coinValue)
		{
			if (damageWord_normal_clone == null) {
				damageWord_normal_clone = Instantiate(CoinsWord_normal_ref);
				damageWord_normal_clone.transform.parent = this.transform;
			} else {
				damageWord_normal_clone.SetActive (true);
			}

			if (PickCoin_PE == null) {
				PickCoin_PE = Instantiate(PickCoin_PE_pf);
			}
			PickCoin_PE.transform.position = this.transform.position;

			PickCoin_PE.SetActive (true);
			damageWord_normal_clone.GetComponent<ReuseDamageWord>().x_pos_Adjust_due_to_cam = -0.2f;
			damageWord_normal_clone.GetComponent<ReuseDamageWord>().StartDamage(FormatUtils.FormatPickCoin(coinValue), gameObject, false, true, 1, false);
		}

		void Update () {
			if (!picked) {
				if (grounded) {
					PickCoin ();
				} else {
					timeToFly += Time.deltaTime;
					// Ground flight: when the target x is negative, x eases in quadratically and y
					// moves linearly; otherwise x is linear and y eases. For example, at half the
					// flight time x has covered 0.5 of deltaX and y 0.25 of deltaY.
					if (nextTarget.x < 0) {
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + Mathf.Pow ((timeToFly / totalToFly), 2) * deltaX, Ystart + timeToFly / totalToFly * deltaY);
					} else {
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow ((timeToFly / totalToFly), 2) * deltaY);
					}
					// Landing sets grounded and resets the timer, so PickCoin starts the flight to
					// the icon on the next frame.
					if (timeToFly >= totalToFly) {
						grounded = true;
						timeToFly = 0;
					}
				}
			}

			if (picked) {
				if (hasTarget) {
					// The speed factor 1 + cos(2πX)/2 starts at 1.5, dips to 0.5 mid-flight and
					// climbs back. Past 0.65, progress is stretched by 1.15, which pulls the
					// speed-up earlier: X = 0.8 becomes 0.92, giving about 1.44. Capping the angle
					// at 2π holds the factor at 1.5 once progress passes 1.
					float X = timeToFly / totalToFly;
					if (X > 0.65f) {
						X = X * 1.15f;
					}
					timeToFly += Time.deltaTime * Math.Max (0.4f, 1 + Mathf.Cos(Mathf.Min(2f * Mathf.PI, X * 2f * Mathf.PI)) / 2);

					if (XS > 0 && ! isGift) {
						// The y path eases in with the fifth power and adds an arc of
						// deltaY*RandomCoinY*sin(πp). The sine is zero at both ends, so the coin
						// still lands exactly on the icon.
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow ((timeToFly / totalToFly), 5) * deltaY + deltaY * RandomCoinY * Mathf.Sin (timeToFly / totalToFly * Mathf.PI));
					} else if (isGift) {
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow ((timeToFly / totalToFly), 5) * deltaY + deltaY * RandomCoinY * Mathf.Sin (timeToFly / totalToFly * Mathf.PI));
					}
					else {
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow ((timeToFly / totalToFly), 5) * deltaY);
					}
					if (timeToFly >= totalToFly) //done flying to target
					{
						// Clearing hasTarget before the action makes the arrival run once per
						// flight.
						hasTarget = false;
						if (currentAction != null) {
							currentAction ();
						}
					}
				}

				// Resize runs only in the picked phase, growing scaleTime at 1.1 units per second
				// until it reaches 0.32.
				if (hasResize) {
					scaleTime += Time.deltaTime * 1.1f;
					if (scaleTime > 0.32f) {
						hasResize = false; scaleTime = 0.32f;
					}
					gameObject.transform.localScale = new Vector3 (Mathf.Max(gameObject.transform.localScale.x, scaleTime), Mathf.Max(gameObject.transform.localScale.y, scaleTime), scaleTime);
				}
			}
		}
		public ObscuredDouble GetCoinValue()
		{
			return coinsValue;
		}
		/// <summary>
		/// Zeroing here means the arrival action credits nothing for this coin.
		/// </summary>
		public void ResetCoinValue() {
			coinsValue = 0;
		}
	}
}
