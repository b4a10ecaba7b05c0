/*
 * Fades the attached sprite from opaque to transparent over timeToFadeOut seconds, and destroys
 * its object five seconds after Start unless SkipDestroy is set.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfFlashingItem : MonoBehaviour
	{
		public bool SkipDestroy	= false;
		private float accuTime;

		public float 	timeToFadeOut 	= 0.5f;
		private float	currentColor	= 1f;

		//--------------------------------------------------o
		// Use this for initialization
		private void Start()
		{
			if (!SkipDestroy)
			{
				UnityEngine.Object.Destroy(gameObject, 5);
			}
		}

		// Update is called once per frame
		private void Update ()
		{
			accuTime	+= Time.deltaTime;			
			// With timeToFadeOut 0.5, after 0.25 s alpha is 0.25 and the color's alpha ratio is
			// 0.5.
			float alpha = timeToFadeOut - accuTime;
			gameObject.GetComponent<SpriteRenderer>().material.color = new Color(1f, 1f, 1f, alpha / timeToFadeOut);

		}
	}
}
