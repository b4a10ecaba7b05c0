using UnityEngine;

/// <summary>
/// The aim mark over the flying chest: once started it keeps facing the target (the main camera
/// when none is set) and pulses.
/// </summary>
public class LookAtTarget : MonoBehaviour {

	public Transform target;

	private bool isAiming;

	public void StartAimEffect() {
		isAiming = true;
		LeanTween.cancel (gameObject);
		transform.localScale = Vector3.one;
		LeanTween.scale (gameObject, new Vector3 (1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong ();
	}

	void Update() {
		if (!isAiming) {
			return;
		}
		Transform lookAt = target != null ? target : (Camera.main != null ? Camera.main.transform : null);
		if (lookAt != null) {
			transform.LookAt (lookAt);
		}
	}
}
