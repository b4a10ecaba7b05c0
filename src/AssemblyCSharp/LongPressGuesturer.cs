/*
 * Turns repeated press reports into a delayed long-press signal for the listener's BattleManager.
 * OnLongPress arms a countdown, and Update decrements it each frame. Once it reaches zero, Update
 * forwards the latest point every frame until OnTouchExit disarms it.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class LongPressGuesturer : MonoBehaviour
	{
		public GameObject listener;
		bool isTrigger;
		Vector3 lastLongPressPoint;
		BattleManager cacheManager;

		public float defaultCountDownPressTime = 0.2f;
		float countDownPressTime = 0.4f;

		void Start()
		{
			cacheManager = listener.GetComponent<BattleManager> ();
		}

		public void OnLongPress(Vector3 hit)
		{
			lastLongPressPoint = hit;
			// Only the first report of a press resets the countdown, so repeated reports move the
			// point without postponing the trigger.
			if (!isTrigger) {
				countDownPressTime = defaultCountDownPressTime;
			}
			isTrigger = true;
		}

		public void OnTouchExit(Vector3 hit)
		{
			lastLongPressPoint = hit;
			countDownPressTime = defaultCountDownPressTime;
			isTrigger = false;
			cacheManager.OnLongPressGuestureLeave (hit);
		}

		void Update()
		{
			if (isTrigger) {
				countDownPressTime -= Time.deltaTime;
				if (countDownPressTime <= 0) {
					cacheManager.OnLongPressGuesture (lastLongPressPoint);
				}
			}
		}
	}
}
