using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

/// <summary>
/// One breakable item of a crush target (CrushItemModel). Its hit points count hits
/// (FormulaUtils.CalculateCrushBoxHp): a hit takes one, a critical hit three; a broken item pays
/// its coins and hides.
/// </summary>
public class colliderCheck : MonoBehaviour {

	private ObscuredDouble currentHP = 0;
	private ObscuredDouble coins = 0;

	public void initItem(ObscuredDouble hp, ObscuredDouble coinsPerBox) {
		currentHP = hp;
		coins = coinsPerBox;
	}

	public double getCurrentHP() {
		return currentHP;
	}

	/// <summary>
	/// Returns how many items CrushItemModel moves on: 1 when this hit breaks the item, else 0.
	/// </summary>
	public int getDamage(bool isCritical) {
		double damage = isCritical ? 3 : 1;
		currentHP = System.Math.Max (0, currentHP - damage);
		if (LeanTween.isTweening (gameObject) == false) {
			LeanTween.scale (gameObject, transform.localScale * 1.1f, 0.2f).setEase (LeanTweenType.punch);
		}
		if (currentHP <= 0) {
			KillSelf (true);
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Breaks the item; withReward pays its coins (KillAllNow at the knock-out passes false).
	/// </summary>
	public void KillSelf(bool withReward) {
		currentHP = 0;
		if (withReward && gameObject.activeSelf) {
			BattleManager.GetInstance ().GetCoinManager ().Emit (1, coins);
		}
		gameObject.SetActive (false);
	}
}
