namespace AssemblyCSharp
{
	public class SelfFlashingSprite : UnityEngine.MonoBehaviour
	{
		//------------------------------------------------
		private UnityEngine.SpriteRenderer target 	= null;
		
		public 	float delta = -0.1f;

		private float alpha	= 1f;

		//------------------------------------------------
		// Use this for initialization
		void Start ()
		{
			target 	= GetComponent<UnityEngine.SpriteRenderer> ();
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Alpha changes by a fixed amount each frame, so the blink speed depends on the frame
			// rate.
			alpha += delta;

			// Alpha may overshoot past 1 or below 0.1 by up to one delta before the direction
			// flips.
			if (alpha >= 1f) {
					// 사라지는 모드로 변경
				delta 				= -UnityEngine.Mathf.Abs (delta);

			}
			else if (alpha <= 0.1f) {
					// 나타나는 것으로 변경 
				delta 				= UnityEngine.Mathf.Abs (delta);
			}

			target.color 	= new UnityEngine.Color (1f, 1f, 1f, alpha);
		}
	}
}
