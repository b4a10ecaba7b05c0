namespace AssemblyCSharp
{
	public class SelfFlashingText : UnityEngine.MonoBehaviour 
	{	

		//-------------------------------------------------------
		// Use this for initialization
		void Start ()
		{
				// I hope this is not the best way to make the text flicker
				// replace this with your own ways
			LeanTween.textAlpha(gameObject.GetComponent<UnityEngine.RectTransform>(), 0.3f, 0.4f).setLoopPingPong();


		}





	}
}
