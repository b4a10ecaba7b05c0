using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The charge ring of the long press: it fills while OnLongPress keeps coming (BattleManager calls
/// it every frame of the hold) and is complete once full. A pause longer than resetAfter empties
/// it again, after the release has been read.
/// </summary>
public class LongPressMovingBar : MonoBehaviour {

	public Image ring;
	public float chargeTime = 1.5f;
	public float resetAfter = 0.5f;

	public bool isComplete;

	private float charged;
	private float sinceLastPress;

	public void OnLongPress(Vector3 hit) {
		sinceLastPress = 0;
		charged = Mathf.Min (charged + Time.deltaTime, chargeTime);
		isComplete = charged >= chargeTime;
		if (ring != null) {
			ring.gameObject.SetActive (true);
			ring.fillAmount = charged / chargeTime;
		}
	}

	void Update() {
		if (charged <= 0) {
			return;
		}
		sinceLastPress += Time.deltaTime;
		if (sinceLastPress > resetAfter) {
			charged = 0;
			isComplete = false;
			if (ring != null) {
				ring.fillAmount = 0;
				ring.gameObject.SetActive (false);
			}
		}
	}
}
