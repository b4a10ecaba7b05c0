/*
 * Loops the object's scale from 1 to 1.2 and back forever, with elastic easing.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SelfJumpingScale : MonoBehaviour
	{
		private void Start()
		{
			LeanTween.scale(base.gameObject, new Vector3(1.2f, 1.2f, 1.2f), 1f).setEase(LeanTweenType.easeInElastic).setFrom(Vector3.one).setRepeat(-1).setLoopPingPong();
		}
	}
}
