/*
 * Places this object over a target and fades its sprite's alpha every frame. StartFlash copies the
 * target's parent, scale, position, rotation and layer, and draws this object one sorting order
 * above the target. Update does nothing while isStop is true. Otherwise it fades out over
 * timeToFadeOut. In looping mode it then alternates with a fade-in of the same length; without
 * looping it stops after one phase. StopFlash resets the state and leaves the sprite at zero
 * alpha.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfFlashingReuseItem : MonoBehaviour
	{
		public bool SkipDestroy	= false;
		private float accuTime;
		private bool loopingMode	= false;
		
		public float 	timeToFadeOut 	= 0.5f;
		private float	currentColor	= 1f;
		private bool	isStop			= true;
		private bool	isReducing		= true;
		
		//--------------------------------------------------o
		// Use this for initialization
		private void Start()
		{
		}
		
		/// <summary>
		/// Stores the looping choice and always begins with the fade-out phase, then aligns to the
		/// target.
		/// </summary>
		public void StartFlash(GameObject objectValue, bool needLoop)
		{
			loopingMode	= needLoop;
			isReducing	= true;
			StartFlash(objectValue);
		}
		
		public void StopFlash()
		{
			isReducing	= true;
			accuTime	= 0;
			isStop		= true;

			gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, 0f);
		}
		public void StartFlash(GameObject objectValue)
		{
			gameObject.transform.parent	= objectValue.transform.parent;
			gameObject.transform.localScale	= new Vector3(objectValue.transform.localScale.x, objectValue.transform.localScale.y, objectValue.transform.localScale.z);
			gameObject.transform.position	= new Vector3(objectValue.transform.position.x, objectValue.transform.position.y, objectValue.transform.position.z);
			gameObject.transform.rotation	= objectValue.transform.rotation;
			gameObject.layer				= objectValue.layer;
			// One above the target's sorting order, so this sprite draws on top of it.
			gameObject.GetComponent<Renderer>().sortingOrder = objectValue.GetComponent<Renderer>().sortingOrder + 1;

			isStop		= false;
			accuTime	= 0;
		}
		
		// Update is called once per frame
		private void Update ()
		{
			if (!isStop)
			{
				accuTime	+= Time.deltaTime;	
				
				// 사라짐
				if (isReducing) {
					float alpha = timeToFadeOut - accuTime;
				
					gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, alpha / timeToFadeOut);
				
					// With timeToFadeOut 0.5, the fade-out ends once accumulated time reaches 0.5,
					// which is alpha 0.
					if (alpha <= 0) {
						// 재사용이라면, 서서히 나타나게..
						if (loopingMode == true) {
							accuTime = 0;
							isReducing = false;
						} else {
							isStop = true;
						}
					}
				}
				// 서서히 나타남 (재사용 모드)
				else {	
					float alpha = accuTime;
					gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, alpha / timeToFadeOut);
				
					// The fade-in mirrors the fade-out: alpha rises from 0 to 1 as accumulated
					// time goes from 0 to timeToFadeOut.
					if (alpha >= timeToFadeOut) {
						// 재사용이라면, 서서히 사라지게..
						if (loopingMode == true) {
							accuTime = 0;
							isReducing = true;
						} else {
							isStop = true;
						}
					}
				}
			}
		}
	}
}
