/*
 * Animates one collectible cube as a UI element: it appears at an emitter, may drop to a random
 * spot on the ground, then flies to a coin icon and credits its value when it arrives. Each init
 * overload sets the start position and flight parameters. MoveToGround and MoveToCoinIcon each
 * reset the shared start, delta and timer fields for a new leg, and Update advances the current
 * leg every frame. The picked flag splits Update into a drop-and-wait phase and a flight-to-icon
 * phase, and currentAction runs once when a picked flight reaches its target.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp{
	public class RollingCube2D : MonoBehaviour {
		public float defaultFlyingTime = 0.5f;
		public delegate void NextAction ();

		private RectTransform coinIcon;
		private bool hasTarget = false;
		private bool hasProjectedTarget = false;
		private bool hasResize = false;

		private Vector2 nextTarget;
		private float Xstart;
		private float Ystart;
		private float deltaX;
		private float deltaY;
		private float timeToFly;
		private float totalToFly;
		private float scaleTime;
		public bool isGift = false;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble coinsValue = 0.0001;
		private float randomCurve = 4f;
		private float RandomCoinY = 1;
		/// <summary>
		/// Run by Update when a picked flight ends; MoveToCoinIcon sets it to credit the value and
		/// hide the cube.
		/// </summary>
		private RollingCube2D.NextAction currentAction;
		private bool picked = false;
		private bool grounded = false;
		private bool moveToGroundCoin = false;
		private float toPickTime = 0;
		private FadingUIText coinAddLabel;
		/// <summary>
		/// World-space x taken when the flight to the icon starts; a non-gift cube gets a sideways
		/// arc only when this is positive.
		/// </summary>
		private float XS =0f;

		/// <summary>
		/// The cube starts at the emitter's anchored position, aims within 50 units of its local
		/// position and flies for 0.3 to 0.5 s. picked is not reset here: if it is still false,
		/// Update runs the drop leg and then the pickup wait; if it is already true, the picked
		/// branch runs and on arrival this delegate starts the flight to the icon.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble InitCoinAndPlay (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble val, RectTransform emitPointRL, RectTransform _coinIcon, FadingUIText _coinAddLabel, bool toGraound)
		{
			coinsValue = val;
			coinIcon = _coinIcon;
			coinAddLabel = _coinAddLabel;

			GetComponent<RectTransform> ().anchoredPosition = emitPointRL.anchoredPosition;

			nextTarget = new Vector2 (emitPointRL.localPosition.x + UnityEngine.Random.Range (-50f, 50f), emitPointRL.localPosition.y + UnityEngine.Random.Range (-50f, 50f));
			Xstart = GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = GetComponent<RectTransform> ().anchoredPosition.y;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;
			hasTarget = true;
			timeToFly = 0;
			totalToFly = 0.4f + UnityEngine.Random.Range (-0.1f, 0.1f); ;

			hasResize = true;
			scaleTime = 0;
			gameObject.transform.localScale = new Vector3 (0.38f, 0.38f, 0.38f);
			currentAction = delegate() {		
					MoveToCoinIcon();		
			};

			return val;
		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble InitCoinAndPlay (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble val, Vector3 emitPointRL, RectTransform _coinIcon, FadingUIText _coinAddLabel, bool toGraound)
		{
			moveToGroundCoin = toGraound;
			toPickTime = 0;
			picked = false;
			grounded = false;
			coinsValue = val;
			coinIcon = _coinIcon;
			coinAddLabel = _coinAddLabel;

			Vector2 screenPos;
			// Maps the screen point into the MissionBoard rectangle's local space through the main
			// UI camera, so the cube appears under that screen point.
			RectTransformUtility.ScreenPointToLocalPointInRectangle ( MissionBoard.GetInstance().GetComponent<RectTransform>(),(Vector2)emitPointRL, BigUIScript.GetInstance().mainUICamera, out screenPos);

			GetComponent<RectTransform> ().anchoredPosition = screenPos;

			nextTarget = new Vector2 (screenPos.x + UnityEngine.Random.Range (-50f, 50f), screenPos.y + UnityEngine.Random.Range (-50f, 50f));
			Xstart = screenPos.x;
			Ystart = screenPos.y;
			deltaX = UnityEngine.Random.Range (-50f, 50f);
			deltaY = UnityEngine.Random.Range (-50f, 50f);
			hasProjectedTarget = true;
			timeToFly = 0;
			totalToFly = 0.4f + UnityEngine.Random.Range (-0.1f, 0.1f); ;

			hasResize = true;
			scaleTime = 0;
			gameObject.transform.localScale = new Vector3 (0.38f, 0.38f, 0.38f);
			// Both branches replace the target, deltas and flight time set above; without
			// toGraound the cube flies to the icon at once.
			if (toGraound) {
				MoveToGround();
			}else{
				PickCoin();
			}

			return val;
		}
		/// <summary>
		/// The picked guard means repeated calls, from Update or from outside, start only one
		/// flight to the icon per init.
		/// </summary>
		public void PickCoin()
		{
			if (picked == false) {
				picked = true;
				toPickTime = 0;
				MoveToCoinIcon ();
			}
		}

		void MoveToGround()
		{
			// Random.Range(0, 10) on ints gives 0 to 9, so each of the two ground bands is chosen
			// half the time.
			if (UnityEngine.Random.Range (0, 10) >= 5) {
				nextTarget = new Vector2 (UnityEngine.Random.Range (0f, 300f), UnityEngine.Random.Range (-220f, -235f));
			} else {
				nextTarget = new Vector2 (UnityEngine.Random.Range (450f, 750f), UnityEngine.Random.Range (-240f, -255f));
			}
			// The lower the cube starts, the smaller it is: at y = -337 x and y scale to 0.25, and
			// at y = -97 they reach 0.35.
			gameObject.transform.localScale = new Vector3(0.25f + (GetComponent<RectTransform>().anchoredPosition.y + 337) / 240 * 0.1f, 0.25f + (GetComponent<RectTransform>().anchoredPosition.y + 337) / 240 * 0.1f, 0.35f);
			Xstart = GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = GetComponent<RectTransform> ().anchoredPosition.y;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;

			RandomCoinY = UnityEngine.Random.Range (-0.4f, 1.2f);
			timeToFly = 0;
			// Gifts land in half the time, for example 0.25 s with the default 0.5.
			totalToFly = defaultFlyingTime;
			if(isGift){
				totalToFly = totalToFly / 2;
			}
		}

		void MoveToCoinIcon () {
			nextTarget = new Vector2 (coinIcon.anchoredPosition.x, coinIcon.anchoredPosition.y);
			Xstart = GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = GetComponent<RectTransform> ().anchoredPosition.y;
			XS = GetComponent<RectTransform> ().position.x;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;
			hasTarget = true;
			// Arc height as a fraction of deltaY, read by Update's arced paths.
			RandomCoinY = UnityEngine.Random.Range (-1.2f, 1.2f);
			timeToFly = 0;
			totalToFly = defaultFlyingTime;
			currentAction = delegate () {
				
				coinAddLabel.PopValue(coinsValue);
				StaticDataManager.getInstance().AddSpaceCube(coinsValue);
				gameObject.SetActive(false);
				coinsValue = 0;
				// Range(1, 100) on ints gives 1 to 99, so the sound plays on 56 to 99, about 44%
				// of pickups.
				if (UnityEngine.Random.Range (1, 100) > 55) {
					SoundFXManager.GetInstance().PlayCoinPick();
				}
			};
					
		}

		void Update()
		{
			if (picked == false) {
				if (grounded) {
					toPickTime += UnityEngine.Time.deltaTime;
					// The threshold is drawn again every frame, so pickup comes between 0.3 and
					// 0.6 s after landing.
					if (toPickTime >= UnityEngine.Random.Range (0.3f, 0.6f)) {
						PickCoin ();
					}
				} else {
					timeToFly = timeToFly + UnityEngine.Time.deltaTime;
					// One axis moves linearly and the other by t^5, so the eased axis barely moves
					// at first and catches up at the end; at t = 0.5 it has covered about 3% of
					// its delta.
					if (nextTarget.x < 0) {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaX, Ystart + timeToFly / totalToFly * deltaY);
					} else {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY);
					}
					// The timer is reset so the grounded wait and the next leg both start from
					// zero.
					if (timeToFly >= totalToFly) {
						grounded = true;
						timeToFly = 0;
					}
				}
			}

			if (picked == true) {
				if (hasTarget) {
					float getRatio = timeToFly / totalToFly;
					if (getRatio > 0.65f) {
						getRatio = getRatio * 1.15f;
					}
					// The speed factor 1 + cos(2πr)/2 lies between 0.5 and 1.5: it is 1.5 at r = 0
					// and 0.5 at r = 0.5. Past 0.65, r is scaled by 1.15 and the angle is capped
					// at 2π, so from r ≈ 0.87 the cube is back at 1.5 speed.
					timeToFly = timeToFly + UnityEngine.Time.deltaTime * Math.Max (0.4f, 1 + Mathf.Cos (Mathf.Min (Mathf.PI * 2f, getRatio * 2f * Mathf.PI)) / 2f);
					
					// Non-gifts that start at positive world x, and all gifts, add deltaY *
					// RandomCoinY * sin(πt): an arc that is zero at both ends and largest halfway.
					if (XS > 0 && isGift == false) {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY + deltaY * RandomCoinY * Mathf.Sin (timeToFly / totalToFly * Mathf.PI));
					} else if(isGift == false){
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY);
					}else {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY + deltaY * RandomCoinY * Mathf.Sin (timeToFly / totalToFly * Mathf.PI));
					} 
					
					// hasTarget is cleared before the action runs, so the leg ends only once even
					// if the action starts a new leg.
					if (timeToFly >= totalToFly) {
						hasTarget = false;
						if (currentAction != null) {
							currentAction ();
						}
					}
				}
				// Runs only after pickup. scaleTime rises by dt/1.5 up to 0.38, taking about 0.57
				// s, and x and y are never made smaller than their current scale.
				if (hasResize) {
					scaleTime = scaleTime + UnityEngine.Time.deltaTime / 1.5f;
					if (scaleTime > 0.38f) {
						hasResize = false;
						scaleTime = 0.38f;
					}
					gameObject.transform.localScale = new Vector3 (Mathf.Max(gameObject.transform.localScale.x, scaleTime), Mathf.Max(gameObject.transform.localScale.y, scaleTime), scaleTime);
				}
			}
		}

		/// <summary>
		/// Sets picked without a target, so Update only finishes any resize and PickCoin does
		/// nothing; the cube stays where it is until other code moves it.
		/// </summary>
		public void DisableAutoMove()
		{
			this.picked = true;
			this.hasTarget = false;

		}

		public ObscuredDouble GetCoinValue()
		{
			return this.coinsValue;
		}

		public void ResetCoinValue()
		{
			this.coinsValue = (ObscuredDouble)0;
		}

		public void SetCoinValue(ObscuredDouble val)
		{
			this.coinsValue = val;
		}
	}
}
