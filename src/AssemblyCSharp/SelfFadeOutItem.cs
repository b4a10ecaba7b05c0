/*
 * Fades its object's alpha to 0 over 0.7 s after a 1.6 s wait, then destroys the object at 5 s.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfFadeOutItem : MonoBehaviour
	{
		void Start()
		{

			UnityEngine.Object.Destroy(this.gameObject, 5.0f);
			
			iTween.ColorTo(
				this.gameObject,
				iTween.Hash(
					"a", 0,
					"delay", 1.6f,
					"time", 0.7f)
			);
		}

		void Update()
		{
		}
	}

}
