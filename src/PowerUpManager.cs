using UnityEngine;
using DataObject;

/// <summary>
/// The coin buff of skill 6: while it lasts, every tap also gives coins (BattleManager). It lasts
/// the skill's effect time, 30 seconds when the profile has no such skill.
/// </summary>
public class PowerUpManager {

	private const int COIN_BUFF_SKILL = 6;
	private const float DEFAULT_BUFF_SECONDS = 30f;

	private static PowerUpManager instance = new PowerUpManager ();
	private float coinBuffEndTime = -1f;

	public static PowerUpManager GetInstance() {
		return instance;
	}

	public void CoinBuff() {
		float seconds = DEFAULT_BUFF_SECONDS;
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		if (profile.getUserComboMap ().ContainsKey (COIN_BUFF_SKILL)) {
			double effectTime = profile.getUserComboMap () [COIN_BUFF_SKILL].getGameComboEffectTime ();
			if (effectTime > 0) {
				seconds = (float)effectTime;
			}
		}
		coinBuffEndTime = Time.time + seconds;
	}

	public bool HasCoinBuff() {
		return Time.time < coinBuffEndTime;
	}
}
