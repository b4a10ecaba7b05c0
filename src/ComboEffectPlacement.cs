using UnityEngine;

/// <summary>
/// The particle effects of the combos, placed in the scene around the enemy; BattleManager plays
/// them by index (7 is the finishing strike of KillCurrentEnemyNow).
/// </summary>
public class ComboEffectPlacement : MonoBehaviour {

	public ParticleSystem[] attackEffect = new ParticleSystem[0];

	private static ComboEffectPlacement instance;

	void Awake() {
		instance = this;
	}

	public static ComboEffectPlacement GetInstance() {
		return instance;
	}
}
