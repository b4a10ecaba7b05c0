/*
 * Drives a timed long press on an OnScreenBomb. After the first countdown, Update sends
 * OnClick2DBoxLong with the latest point at 0.15 s intervals while press reports keep arriving.
 * Once they stop, Update ends the gesture itself with a leave call.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class LongPressGuesturer_OnScreen : MonoBehaviour
	{
		public GameObject listener;
		bool isTrigger;
		Vector3 lastLongPressPoint;
		OnScreenBomb cacheManager;

		float lastTouchTime;

		public float defaultCountDownPressTime = 0.2f;
		float countDownPressTime = 0.4f;

		void Start()
		{
			cacheManager = listener.GetComponent<OnScreenBomb> ();
		}

		public void OnLongPress(Vector3 hit)
		{
			Debug.LogWarning ("OK " + hit.ToString ());
			lastLongPressPoint = hit;
			if (!isTrigger) {
				countDownPressTime = defaultCountDownPressTime;
			}
			lastTouchTime = 0.2f;
			isTrigger = true;
		}

		public void OnTouchExit(Vector3 hit)
		{
			Debug.LogWarning ("OK Leave " + hit.ToString ());
			lastLongPressPoint = hit;
			countDownPressTime = defaultCountDownPressTime;
			lastTouchTime = 0;
			isTrigger = false;

			cacheManager.OnLongPressGuestureLeave (hit);
		}

		void Update()
		{
			if (isTrigger) {
				countDownPressTime -= Time.deltaTime;
				if (countDownPressTime <= 0) {
					// Each press report refills lastTouchTime to 0.2, but it only shrinks by one
					// frame's delta per repeat, not every frame. At 60 fps, with no new reports,
					// it lasts about 13 repeats, roughly 2 s.
					if ( lastTouchTime > 0 ) {
						lastTouchTime -= Time.deltaTime;
						cacheManager.OnClick2DBoxLong (lastLongPressPoint);
						countDownPressTime = 0.15f;
					}
					else {
						cacheManager.OnLongPressGuestureLeave(Input.mousePosition);
						isTrigger = false;
					}
				}
			}
		}

	}
}
