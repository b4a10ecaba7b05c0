/*
 * Shows a floating damage number with TextMeshPro and returns itself to a pool. StartDamage and
 * StartSuperDamage place the text around centerPosition, shifted by x_pos_Adjust_due_to_cam, and
 * pick its layer, font size and colour. They then either tween it upward or just wait. When that
 * ends, the object is deactivated, its fader is reset with Recycle and the component is enqueued
 * into the queue from AssignQueue. The ReuseFadingTextMeshPro added in Awake fades the text after
 * flyDelay over fadeOutTime. Without an assigned queue, the word is never deactivated or returned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


namespace AssemblyCSharp
{
	public class ReuseDamageWord : MonoBehaviour
	{
		/// <summary>
		/// Besides shifting x, a negative value selects the smaller font sizes in StartDamage.
		/// </summary>
		public float x_pos_Adjust_due_to_cam = 0;//++0411, adjust x position of word when 1:1
		public const int DamageWord_Normal = 1;

		public const int DamageWord_MultiPlayer_2 = 2;
		public const int DamageWord_MultiPlayer_3 = 3;
		public const int DamageWord_MultiPlayer_4 = 4;
		private Vector3 originalPosition = new Vector3(99.71f, 5f, 118.2f);
		private Quaternion originalRotation = Quaternion.Euler( 0, 357.4f, 0 );

		/// <summary>
		/// Local anchor that every word is placed relative to.
		/// </summary>
		private Vector3 centerPosition = new Vector3(0f, -1f, 5f);
		private Quaternion centerPositionRotation = Quaternion.Euler(0,0,0);

		public float fadeOutTime = 0.2f;
		public float flyDelay = 0.2f;
		public float flyTime = 1.5f;
		/// <summary>
		/// Rise distance for normal words; center-big words rise 1.65 instead.
		/// </summary>
		private float deltaY = 5f;
		/// <summary>
		/// Timings for the main character and for others. StartDamage copies one pair into the
		/// public flyTime and flyDelay on every call, replacing any inspector values.
		/// </summary>
		private float flyTime_main = 1.2f;   //++0821, for decrease second damage word time
		private float flyTime_small = 0.6f;	//++0821
		private float delay_main = 0.45f; //++0821
		private float delay_small = 0.35f;	//++0821
		/// <summary>
		/// When true, the word does not move and is returned to the pool after a timer instead of
		/// at the end of a tween.
		/// </summary>
		public bool skipMove = false;

		private Queue<ReuseDamageWord> queueListener;
		public bool isEnemy;
		/// <summary>
		/// When true, a center-big word keeps its current font size.
		/// </summary>
		public bool isCoinPick=false;
        public DamageReuseFlashWord referenceLabel;
        /// <summary>
        /// Text colours for players 2, 3 and 4; player 1 is white.
        /// </summary>
        private static Color color_2 = new Color32(255, 237, 0, 255);
        private static Color color_3 = new Color32(0, 255, 44, 255);
        private static Color color_4 = new Color32(0, 65, 255, 255);
        public bool needMoveFurther = false;

		void OnDestroy()
		{
			referenceLabel = null;
		}
		/// <summary>
		/// Every later GetComponent&lt;ReuseFadingTextMeshPro&gt; call relies on the fader added
		/// here.
		/// </summary>
		void Awake()
		{
			gameObject.AddComponent<ReuseFadingTextMeshPro> ();
		}

		public void AssignQueue(Queue<ReuseDamageWord> queue)
		{
			queueListener = queue;
		}

		public void ResetColor()
		{
			gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = new Color32(255, 255, 255, 255);
            gameObject.GetComponent<TMPro.TextMeshPro>().outlineColor = new Color32(0, 0, 0, 255);
		}

		public void ResetOriginalPos()
		{
			originalRotation = transform.localRotation;
			originalPosition = transform.localPosition;
		}

        /// <summary>
        /// Shortcut for a normal word from the main character: fixed position, not center-big,
        /// player 1.
        /// </summary>
        public void StartDamage(string damageWord, GameObject refObj)
		{
			StartDamage (damageWord, refObj, false, false, 1,true );
		}

		/// <summary>
		/// fromPeople picks the colour, fromMainCharacter picks the size and timing, and
		/// isCenterBig gives a larger, slightly higher word that rises less.
		/// </summary>
		public void StartDamage(string damageWord, GameObject refObj, bool isRandom, bool isCenterBig, int fromPeople,bool fromMainCharacter)
		{
			gameObject.SetActive(true);
			if (isCenterBig == false) {
				if (isRandom == false) {
					transform.localPosition = new Vector3 (centerPosition.x + x_pos_Adjust_due_to_cam, centerPosition.y, centerPosition.z);
				}
				else
				{
					// Random jitter of up to ±1.2 on x and z and ±0.3 on y spreads repeated words
					// apart.
					transform.localPosition = new Vector3(centerPosition.x + x_pos_Adjust_due_to_cam +Random.Range(-1.2f, 1.2f), centerPosition.y + Random.Range(-0.3f, 0.3f), centerPosition.z + Random.Range(-1.2f, 1.2f));
				}

				transform.localRotation = centerPositionRotation;
				// Layer 13 is used for normal words; StartSuperDamage uses 12.
				gameObject.layer = 13;
				// Sizes: a negative adjust gives 3 for others or 4 for the main character,
				// otherwise 3.5 or 5. Center-big words use 6.5 or 8.
				if (x_pos_Adjust_due_to_cam < 0) {
				
					if (fromMainCharacter == false) {
						gameObject.GetComponent<TMPro.TextMeshPro> ().fontSize = 3;
					} else {
						gameObject.GetComponent<TMPro.TextMeshPro> ().fontSize = 4;
					}
				}
				else{
			
					if (fromMainCharacter == false) {
						gameObject.GetComponent<TMPro.TextMeshPro> ().fontSize = 3.5f;
					} else {
						gameObject.GetComponent<TMPro.TextMeshPro> ().fontSize = 5;
					}
				}
			}
			else
			{
				transform.localRotation = centerPositionRotation;
				transform.localPosition = new Vector3(centerPosition.x + x_pos_Adjust_due_to_cam, centerPosition.y + 0.5f, centerPosition.z);
				gameObject.layer = 13;
				if (isCoinPick == false) {
					if (x_pos_Adjust_due_to_cam < 0) {
						gameObject.GetComponent<TMPro.TextMeshPro> ().fontSize = 6.5f;
					}
					else
						gameObject.GetComponent<TMPro.TextMeshPro>().fontSize = 8f;
				}
			}


			//++0821
			if (fromMainCharacter == true) {
				flyTime = flyTime_main;
				flyDelay = delay_main;
			} else {
				flyTime = flyTime_small;
				flyDelay = delay_small;
			}
				
			gameObject.GetComponent<TMPro.TextMeshPro> ().text = damageWord;

            if (referenceLabel != null)
            {
                referenceLabel.Reset();
                referenceLabel.StartFlash();
            }
            
			
			//Normal
			gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = Color.white;

			switch(fromPeople)
			{
				case 1:
                    gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = Color.white;
					break;
				case 2:
                    gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = color_2;
					break;
				case 3:
                    gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = color_3;
					break;
				case 4:
                    gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = color_4;
					break;
			}
            gameObject.GetComponent<TMPro.TextMeshPro>().outlineColor = new Color32(0, 0, 0, 255);

			// The move lasts flyTime + 0.3 s, which is 1.5 s for the main character, and rises
			// deltaY, or 1.65 for center-big words.
			if (skipMove == false)
			{
				float delta = deltaY;
				if (isCenterBig == true)
				{
					delta = 1.65f;
				}
				Vector3 target = new Vector3(transform.localPosition.x, transform.localPosition.y+delta, transform.localPosition.z);

				LeanTween.moveLocal(gameObject, target, flyTime + 0.3f).setEase(LeanTweenType.linear).setOnComplete(() =>
						{
						// The word is only deactivated and pooled when a queue was assigned;
						// Recycle stops the fader before reuse.
						if (queueListener != null)
						{
							gameObject.SetActive(false);
							gameObject.GetComponent<ReuseFadingTextMeshPro>().Recycle();
							queueListener.Enqueue(this);
						}
					});
			}
			else
			{
				if (queueListener != null)
				{

					StaticHelper.DispatchAfter(this, delegate()
	            	{
						gameObject.SetActive(false);
						gameObject.GetComponent<ReuseFadingTextMeshPro>().Recycle();
						queueListener.Enqueue(this);
	            	}, flyTime + 0.3f);
				}
			}


				// The fader starts now: the word stays fully visible for flyDelay, then fades over
				// fadeOutTime. With main timings and default values it is transparent at 0.65 s,
				// before the 1.5 s move ends.
				gameObject.GetComponent<ReuseFadingTextMeshPro>().cycle = fadeOutTime;
			gameObject.GetComponent<ReuseFadingTextMeshPro>().delay = flyDelay;
				gameObject.GetComponent<ReuseFadingTextMeshPro>().StartFlash();
		}

		/// <summary>
		/// Large (size 16) variant on layer 12 that always uses main-character timings; isCenterBig
		/// only changes the rise height. Its fade starts 1 s later and lasts 1 s longer than in
		/// StartDamage, and without movement the word is pooled after a fixed 2.5 s.
		/// </summary>
		public void StartSuperDamage(string damageWord, GameObject refObj, bool isRandom, bool isCenterBig, int fromPeople)
		{
			gameObject.SetActive(true);

				transform.localRotation = centerPositionRotation;
				gameObject.layer = 12;
				transform.localPosition = new Vector3(centerPosition.x + x_pos_Adjust_due_to_cam, centerPosition.y+0.5f, centerPosition.z);


			gameObject.GetComponent<TMPro.TextMeshPro>().fontSize = 16f;

			gameObject.GetComponent<TMPro.TextMeshPro>().text = damageWord;

            if (referenceLabel != null)
            {
                referenceLabel.Reset();
                referenceLabel.StartFlash();
            }

			gameObject.GetComponent<TMPro.TextMeshPro>().faceColor = new Color32(255, 255, 255, 255);

            gameObject.GetComponent<TMPro.TextMeshPro>().outlineColor = new Color32(0, 0, 0, 255);


			flyTime = flyTime_main;
			flyDelay = delay_main;
			

			if (skipMove == false)
			{
				float delta = deltaY;
				if (isCenterBig == true)
				{
					delta = 1.65f;
				}
				Vector3 target = new Vector3(transform.localPosition.x, transform.localPosition.y+delta, transform.localPosition.z);


				LeanTween.moveLocal(gameObject, target, flyTime + 0.3f).setOnComplete(() =>
					{
						if (queueListener != null)
						{
							gameObject.SetActive(false);
							gameObject.GetComponent<ReuseFadingTextMeshPro>().Recycle();
							queueListener.Enqueue(this);
						}
					});
			}
			else
			{
				if (queueListener != null)
				{

					StaticHelper.DispatchAfter(this, delegate()
					{
						gameObject.SetActive(false);
						gameObject.GetComponent<ReuseFadingTextMeshPro>().Recycle();
						queueListener.Enqueue(this);
				}, 2.5f);
				}
			}


				gameObject.GetComponent<ReuseFadingTextMeshPro>().cycle = fadeOutTime + 1f;
				gameObject.GetComponent<ReuseFadingTextMeshPro>().delay = flyDelay + 1f;
				gameObject.GetComponent<ReuseFadingTextMeshPro>().StartFlash();
		}

		private void FadeOutComplete()
		{
			gameObject.GetComponent<ReuseFadingTextMeshPro>().StartFlash();

			if (queueListener != null)
			{

				StaticHelper.DispatchAfter(this, delegate()
				{
					queueListener.Enqueue(this);
					}, 1f);
			}
		}
	}

}
