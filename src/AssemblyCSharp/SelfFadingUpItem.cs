/*
 * From Start, waits delay seconds, then uses iTween to raise its object by upScale on y and fade
 * its alpha to 0, both linearly over 0.5 s. The object is destroyed after 5 s.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfFadingUpItem:MonoBehaviour
	{
		public float upScale = 0.5f;
		public float delay = 1f;

		void Start ()
		{
			Object.Destroy (gameObject, 5.0f);
		
			iTween.MoveAdd (
				gameObject,
				iTween.Hash (
					"y", upScale,
					"delay", delay,
					"time", 0.5f,
					"easetype", iTween.EaseType.linear)
			);
		
			iTween.ColorTo (
				gameObject,
				iTween.Hash (
					"a", 0,
					"delay", delay,
					"time", 0.5f,
					"easetype", iTween.EaseType.linear)
			);
		}

		void Update ()
		{
		}
	}
}
