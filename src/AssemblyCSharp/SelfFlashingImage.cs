/*
 * Pulses the Image on this object: each frame alpha moves by delta and turns back at 1 and at 0.1.
 * The speed therefore depends on frame rate, and the colour stays white.
 */
using UnityEngine;
using UnityEngine.UI;
namespace AssemblyCSharp
{
	public class SelfFlashingImage : MonoBehaviour
	{
		private Image target;
		public float delta = -0.1f;
		float alpha = 1;
	
		
	    // Use this for initialization
		void Start ()
		{
            target = GetComponent<Image>();
			
		}
		
		// Update is called once per frame
		void Update ()
		{	
			alpha += delta;

			if (alpha >= 1)
			{
	          delta = -Mathf.Abs (delta);
	        }
	
	        if (alpha <= 0.1f)
			{
	          delta = Mathf.Abs (delta);
	        }
	
	        target.color = new Color (1, 1, 1, alpha);
	
		}
	}
}
