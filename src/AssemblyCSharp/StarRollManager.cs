/*
 * Sends a batch of star sprites along curved tweens from a source rectangle to a target, crediting
 * star experience as each one arrives. StarEmitterManager2D keeps a static instance set in Awake,
 * creates stars from a reference object into a list and, once the list holds more than 30, reuses
 * earlier ones. RollingStar2D only carries each star's value, label and batch index. Each star's
 * LeanTween completion callback credits the value, hides the star and plays the collect effects.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace AssemblyCSharp{
	public class RollingStar2D : MonoBehaviour {

		public ObscuredDouble diamondvalue;
		public Text addValue;
		public int index;
	}

	public class StarEmitterManager2D : MonoBehaviour {
		public GameObject diamondObj;
		public GameObject diamondsRef;
		public RectTransform targetPosition;
		/// <summary>
		/// Moves on by one for each reused star and is taken modulo DEFAULT_LIMIT.
		/// </summary>
		private int pointer = 0;

		public ParticleSystem [] collectPE;
		public Image starIcon;

		private List<RollingStar2D> diamondList = new List<RollingStar2D> ();
		private float originalX = 1;
		private static StarEmitterManager2D instance;

		private int DEFAULT_LIMIT = 30;
		public bool skipInstance = false;
		private Color alpha0 = new Color(1f, 1f, 1f, 0f);
		public static StarEmitterManager2D GetInstance(){
			return instance;
		}

		private void Awake(){
			if(skipInstance == false)
				StarEmitterManager2D.instance = this;
		}

		public void EmitNoRandomRT (ObscuredDouble val, RectTransform pos, ObscuredInt numberOfDiamond, bool isSpecial = false){
			for (int i = 0; i < (int)numberOfDiamond; i++) {
				RollingStar2D diamond = null;
				// With Count > 30, 31 stars are created before reuse starts. Reuse then cycles
				// through entries 0 to 29: the next star takes entry 0, then 1, and so on. Every
				// emitted star, new or reused, is added to the list again.
				if (diamondList.Count > DEFAULT_LIMIT ) {
					diamond = diamondList[pointer % DEFAULT_LIMIT];
					pointer++;
				} else {
					if(diamondsRef == null){
						Debug.Log("No ref diamond");
					}
					diamond = (GameObject.Instantiate(diamondsRef) as GameObject).GetComponent<RollingStar2D>();
					diamond.transform.parent = gameObject.transform.parent;
				}
				diamond.gameObject.SetActive(true);
				diamond.transform.localScale = Vector3.one;
				diamond.transform.localRotation = Quaternion.Euler(0,0,0);
				diamond.transform.position = pos.transform.position;
				diamond.index = i;
				diamond.diamondvalue = val;
				diamond.addValue.text = "+" + FormatUtils.FormatNoDecimal (val);

				// Points one third and two thirds of the way from source to target.
				Vector3 cp1 = ((2f*pos.transform.position+(1f)*targetPosition.transform.position))/3f;
				Vector3 cp2 = ((1f*pos.transform.position+(2f)*targetPosition.transform.position))/3f;
			
				// The end point is near the target: x is reduced by up to 22% of its own value and
				// y is scaled by 0.95 to 1.05.
				Vector3 cp3 = new Vector3(targetPosition.transform.position.x+targetPosition.transform.position.x*-1.1f*UnityEngine.Random.Range(0f,0.2f),(targetPosition.transform.position.y)*UnityEngine.Random.Range(0.95f,1.05f)
				                          ,targetPosition.transform.position.z);
				
				Vector3[] path = {pos.transform.position,cp2,cp1,cp3} ;
				// Moves the star by a factor of 0.85 to 1.15 on each axis before its tween begins.
				diamond.transform.position = new Vector3(pos.transform.position.x*UnityEngine.Random.Range(0.85f,1.15f),pos.transform.position.y*UnityEngine.Random.Range(0.85f,1.15f),
				                                         pos.transform.position.z);
				diamond.GetComponent<Image>().color = alpha0;
				// Stars start 0.1 s apart by index, so the fourth waits 0.3 s; each fades in over
				// 0.2 s and moves for 1.2 s.
				LeanTween.alpha(diamond.GetComponent<RectTransform>(), 1f, 0.2f ).setDelay(0.1f * i).setFrom(0);
				LeanTween.move( diamond.gameObject, path, 1.2f ).setDelay(0.1f * i).setEase(LeanTweenType.easeInOutQuad).setOnComplete(delegate() {
					TreasureRoomScript.GetInstance().AddStarExp(val);
					// Each tween credits the value it was emitted with; the star's value is then zeroed.
					diamond.diamondvalue = 0;
					diamond.gameObject.SetActive(false);
					// Only the first collectPE.Length stars of a batch get a burst, since index is
					// the star's place in the batch.
					if(diamond.index < collectPE.Length){
						collectPE[diamond.index].transform.position = diamond.transform.position;
						collectPE[diamond.index].Play();
					}
					SoundFXManager.GetInstance().PlayCollectStar();
					// Skipped while the icon is already tweening, so overlapping arrivals do not
					// restart the punch.
					if(!LeanTween.isTweening(starIcon.gameObject)){
						starIcon.transform.localScale = Vector3.one;
						LeanTween.scale(starIcon.gameObject, Vector3.one, 0.5f).setEase( LeanTweenType.punch );
					}
				}) ;
				diamondList.Add(diamond);
			}
		}
	}
}
