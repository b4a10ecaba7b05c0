using UnityEngine;

/// <summary>
/// Receives a held press and its release, with the touched point (BattleManager's charge attack).
/// </summary>
public interface ILongPressListener {
	void OnLongPressGuesture(Vector3 hit);
	void OnLongPressGuestureLeave(Vector3 hit);
}
