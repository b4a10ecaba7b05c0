/*
 * Animates one diamond as a UI element: from an emitter it drops to a random spot, pulses in
 * scale, then flies to a diamond icon with a particle effect attached and hides when it arrives.
 * Both init overloads stop any effect left from an earlier use, reset the picked and grounded
 * flags and call MoveToGround. Update moves the diamond along the ground leg, calls PickCoin once
 * it has landed and the grow phase is over, and PickCoin calls MoveToDiamondIcon for the final
 * leg. currentAction runs once when that leg ends.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp{
	public class RollingDiamond2D : MonoBehaviour {
		public float defaultFlyingTime = 0.4f;
		public delegate void NextAction ();
		
		private RectTransform diamondIcon;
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
		
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble diamondsValue = 0.0001;
		private float randomCurve = 4f;
		private float RandomDiamondY = 1;
		private RollingDiamond2D.NextAction currentAction;
		public GameObject PickDiamond_PE_pf;
		/// <summary>
		/// Created from PickDiamond_PE_pf on the first pickup and kept as a child for later
		/// pickups.
		/// </summary>
		private GameObject PickDiamond_PE;
		private bool picked = false;
		private bool grounded = false;
		private float toPickTime = 0;
		private FadingUIText coinAddLabel;
		/// <summary>
		/// No method of this class assigns it, so it stays 0 and non-gift diamonds fly to the icon
		/// without the arc.
		/// </summary>
		private float XS =0f;
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble InitDiamondAndPlay (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble val, RectTransform emitPointRL, RectTransform _diamondIcon)
		{
			// Stops and hides an effect from an earlier pickup, so a reused diamond starts without
			// it showing.
			if( PickDiamond_PE != null)
			{
				PickDiamond_PE.GetComponent<ParticleSystem>().Stop();
				PickDiamond_PE.SetActive(false);
			}
			diamondsValue = val;
			diamondIcon = _diamondIcon;
			picked = false;
			grounded = false;
			
			GetComponent<RectTransform> ().anchoredPosition = emitPointRL.anchoredPosition;
			
			Xstart = GetComponent<RectTransform>().anchoredPosition.x;
			Ystart = GetComponent<RectTransform> ().anchoredPosition.y;
			// MoveToGround below replaces these random deltas and this flight time.
			deltaX = UnityEngine.Random.Range (-200f, 200f);
			deltaY = UnityEngine.Random.Range (-200f, 200f);
			hasTarget = true;
			timeToFly = 0;
			totalToFly = 0.45f + UnityEngine.Random.Range (-0.13f, 0.23f); ;
			
			hasResize = true;
			scaleTime = 0.32f;
			gameObject.transform.localScale = new Vector3 (0.32f, 0.32f, 0.32f);
			MoveToGround ();
			
			return val;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble InitDiamondAndPlay (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble val, Vector3 emitPointRL, RectTransform _diamondIcon)
		{
			if( PickDiamond_PE != null)
			{
				PickDiamond_PE.GetComponent<ParticleSystem>().Stop();
				PickDiamond_PE.SetActive(false);
			}
			
			toPickTime = 0;
			picked = false;
			grounded = false;
			diamondsValue = val;
			diamondIcon = _diamondIcon;
			
			// Placed in world space; MoveToGround then reads the anchored position again for its
			// own start.
			gameObject.transform.position = emitPointRL;
			
			Xstart = emitPointRL.x;
			Ystart = emitPointRL.y;
			deltaX = UnityEngine.Random.Range (-0.5f, 0.5f);
			deltaY = UnityEngine.Random.Range (-0.5f, 0.5f);
			hasProjectedTarget = true;
			timeToFly = 0;
			totalToFly = 0.4f + UnityEngine.Random.Range (-0.1f, 0.1f); ;
			
			hasResize = true;
			scaleTime = 0.32f;
			gameObject.transform.localScale = new Vector3 (0.32f, 0.32f, 0.32f);
			MoveToGround();
			return val;
		}

		public void PickCoin()
		{
			if (picked == false) {
				picked = true;
				toPickTime = 0;
				MoveToDiamondIcon ();
			}
		}
		
		void MoveToGround()
		{
			// Every x from 300 to 650 is positive, so Update always uses its squared-y branch for
			// this leg.
			nextTarget = new Vector2 (UnityEngine.Random.Range(300f, 650f), UnityEngine.Random.Range (0f, 200f));
			
			// At y = -97, x and y scale to 0.3; z is set to 0.32.
			gameObject.transform.localScale = new Vector3(0.2f + (GetComponent<RectTransform>().anchoredPosition.y + 337) / 240 * 0.1f, 0.2f + (GetComponent<RectTransform>().anchoredPosition.y + 337) / 240 * 0.1f, 0.32f);
			Xstart = GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = GetComponent<RectTransform> ().anchoredPosition.y;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;
			
			RandomDiamondY = UnityEngine.Random.Range (-0.4f, 1.2f);
			timeToFly = 0;
			totalToFly = defaultFlyingTime;
			if(isGift){
				totalToFly = totalToFly / 2;
			}
		}

		void MoveToDiamondIcon () {
			if( PickDiamond_PE == null)
			{
				// Parented to the diamond so it moves with it; the local position set after this
				// replaces the world position just assigned.
				PickDiamond_PE = GameObject.Instantiate(PickDiamond_PE_pf);
				PickDiamond_PE.transform.parent =  transform;
				PickDiamond_PE.transform.position = transform.position;
				PickDiamond_PE.transform.localPosition = new Vector3(1, 1, 1);
			} 
			PickDiamond_PE.SetActive(true);
			PickDiamond_PE.GetComponent<ParticleSystem>().Play();
			nextTarget = new Vector2 (diamondIcon.anchoredPosition.x, diamondIcon.anchoredPosition.y);
			Xstart = GetComponent<RectTransform> ().anchoredPosition.x;
			Ystart = GetComponent<RectTransform> ().anchoredPosition.y;
			deltaX = nextTarget.x - Xstart;
			deltaY = nextTarget.y - Ystart;
			hasTarget = true;
			timeToFly = 0;
			totalToFly = defaultFlyingTime;
			// Hides the effect and the diamond and zeroes its value; no total is changed here.
			currentAction = delegate () {
				if( PickDiamond_PE != null)
				{
					PickDiamond_PE.SetActive(false);
					PickDiamond_PE.GetComponent<ParticleSystem>().Stop();
				}
				gameObject.SetActive(false);
				diamondsValue = 0;
			};
			
		}
		
		void Update()
		{
			if (picked == false) {
				// Pickup waits until the diamond has landed and the grow phase is over; until both
				// hold, the else branch keeps advancing the ground flight.
				if (grounded == true && hasResize == false) {
					PickCoin();
				} else {
					timeToFly = timeToFly + UnityEngine.Time.deltaTime;
					// Same shape as the cube's drop, but squared: at t = 0.5 the eased axis has
					// covered 25%.
					if (nextTarget.x < 0) {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + Mathf.Pow (timeToFly / totalToFly, 2) * deltaX, Ystart + timeToFly / totalToFly * deltaY);
					} else {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 2) * deltaY);
					}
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
					// Same speed curve as the cube: a factor from 0.5 to 1.5, slowest halfway.
					timeToFly = timeToFly + UnityEngine.Time.deltaTime * Math.Max (0.4f, 1 + Mathf.Cos (Mathf.Min (Mathf.PI * 2f, getRatio * 2f * Mathf.PI)) / 2f);
					
					if (XS > 0 && isGift == false) {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY + deltaY * RandomDiamondY * Mathf.Sin (timeToFly / totalToFly * Mathf.PI));
					} else if(isGift == false){
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY);
					}else {
						GetComponent<RectTransform> ().anchoredPosition = new Vector2 (Xstart + timeToFly / totalToFly * deltaX, Ystart + Mathf.Pow (timeToFly / totalToFly, 5) * deltaY + deltaY * RandomDiamondY * Mathf.Sin (timeToFly / totalToFly * Mathf.PI));
					} 
					
					if (timeToFly >= totalToFly) {
						hasTarget = false;
						if (currentAction != null) {
							currentAction ();
						}
					}
				}
				
			}
			// The pulse runs in every phase. scaleTime grows from 0.32 by dt/0.8 until it reaches
			// 0.8, about 0.38 s, then shrinks back at the same rate. x and y follow it only upward
			// while growing and only downward while shrinking.
			if (hasResize) {
				if (scaleTime < 0.8f) {
					scaleTime = scaleTime + UnityEngine.Time.deltaTime / 0.8f;
				} else {
					hasResize = false;
				}
				gameObject.transform.localScale = new Vector3 (Mathf.Max(gameObject.transform.localScale.x, scaleTime), Mathf.Max(gameObject.transform.localScale.y, scaleTime), scaleTime);
			} else {	
				if (scaleTime > 0.32f) {
					scaleTime = scaleTime - UnityEngine.Time.deltaTime / 0.8f;
				}
				gameObject.transform.localScale = new Vector3 (Mathf.Min(gameObject.transform.localScale.x, scaleTime), Mathf.Min(gameObject.transform.localScale.y, scaleTime), scaleTime);
			}
		}
	}
}
