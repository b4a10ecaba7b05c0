using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

/// <summary>
/// An on-screen tool held by the player (BattleManager.onScreenBomb and onScreenGun, driven by
/// LongPressGuesturer_OnScreen). The gun fires at the enemy on every long-press click while its
/// time lasts; the bomb follows the press and goes off when it is released, or by itself when its
/// time runs out. Either way the tools bar is free again afterwards.
/// </summary>
public class OnScreenBomb : MonoBehaviour {

	public bool isGun;
	public int bombIndex;

	/// <summary>Seconds the bomb waits for a release before it goes off by itself.</summary>
	private const float BOMB_FUSE = 8f;

	private ObscuredDouble power = 0;
	private float timeLeft;
	private bool isLaunched;

	/// <summary>
	/// The 1-based art key of a tool at an upgrade level: the look changes at levels 10 and 25.
	/// </summary>
	public static int GetKeyOfItem(int itemId, int level) {
		if (level >= 25) {
			return 3;
		} else if (level >= 10) {
			return 2;
		}
		return 1;
	}

	public void Launch(int toolId, ObscuredDouble _power, ObscuredDouble time, Vector3 pos) {
		power = _power;
		timeLeft = isGun ? (float)(double)time : BOMB_FUSE;
		isLaunched = true;
		gameObject.SetActive (true);
		LeanTween.scale (gameObject, new Vector3 (1.2f, 1.2f, 1.2f), 0.4f).setEase (LeanTweenType.punch);
	}

	public void OnClick2DBoxLong(Vector3 hit) {
		if (!isLaunched) {
			return;
		}
		if (isGun) {
			BattleManager.GetInstance ().TriggerGunAttack (power);
		} else {
			transform.position = hit;
		}
	}

	public void OnLongPressGuestureLeave(Vector3 hit) {
		if (isLaunched && !isGun) {
			Explode ();
		}
	}

	void Update() {
		if (!isLaunched) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			if (isGun) {
				Finish ();
			} else {
				Explode ();
			}
		}
	}

	private void Explode() {
		BattleManager.GetInstance ().TriggerBombAttack (power, bombIndex);
		Finish ();
	}

	private void Finish() {
		isLaunched = false;
		gameObject.SetActive (false);
		OnScreenManager.GetInstance ().SetAvailable (true);
		if (IntroManager.GetInstance () != null) {
			IntroManager.GetInstance ().OnTapScreenBomb ();
		}
	}
}
