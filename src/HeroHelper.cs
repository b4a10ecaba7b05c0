using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using DataObject;

/// <summary>
/// A helper hero fighting beside the main hero. Every attackInterval seconds (shorter while sped
/// up) it deals its character's attack to its target through BattleManager. Killed, it stays down
/// until the revive time stored in its character's hp (an OLE date) has passed; its passive skill
/// (skill map entry 1) boosts its attack by the skill's effect in percent for the skill's effect
/// time once per cool-down.
/// </summary>
public class HeroHelper : MonoBehaviour {

	/// <summary>Seconds a killed helper stays down before its revive time effect.</summary>
	private const double BASE_REVIVE_SECONDS = 1800;
	private const int COMBO_HITS = 10;

	public int helperId;
	public float attackInterval = 1.0f;

	private GameCharacter hero;
	private HeroHelperManager manager;
	private EnemyModel target;
	private float attackTimer;
	private ObscuredDouble speedFactor = 1;
	private ObscuredDouble attackBoost = 1;
	/// <summary>The share of the skill's effect each hit of a running combo deals.</summary>
	private ObscuredDouble comboScale = 1;

	private bool isPassiveActive;
	private double passiveTimeLeft;
	private double boostTimeLeft;

	public void Init(GameCharacter gc, HeroHelperManager _manager) {
		hero = gc;
		manager = _manager;
		helperId = gc.getCharacterId ();
		attackTimer = attackInterval;
		ActivatePassiveSkill ();
		if (CheckIfDead ()) {
			manager.KillHeroWithTimeLeft (helperId, gameObject, (double)(int)FormulaUtils.CalReiveRemainTime (hero.getHp ()));
			manager.heroGameObjects [helperId - 1].SetActive (false);
		}
	}

	public GameCharacter GetHero() {
		return hero;
	}

	public void SetTarget(EnemyModel enemy) {
		target = enemy;
	}

	public void ClearData() {
		hero = null;
		target = null;
		isPassiveActive = false;
		attackBoost = 1;
		speedFactor = 1;
	}

	/// <summary>Dead while the revive date stored in hp is still ahead.</summary>
	public bool CheckIfDead() {
		return hero != null && hero.getHp () > 0 && FormulaUtils.CalReiveRemainTime (hero.getHp ()) > 0;
	}

	/// <summary>
	/// Stores the revive date in the character and takes the helper off the field; returns the
	/// seconds until it comes back.
	/// </summary>
	public ObscuredDouble GetKilled() {
		double seconds = BASE_REVIVE_SECONDS / Mathf.Max (0.1f, (float)(double)FormulaUtils.GetHeroReviveTimeEffect ());
		hero.setHp (UnbiasedTime.Instance.Now ().AddSeconds (seconds).ToOADate ());
		manager.heroGameObjects [helperId - 1].SetActive (false);
		return seconds;
	}

	public void Revive() {
		hero.setHp (0);
		hero.setExtraSlot1 (0);
		attackTimer = attackInterval;
		manager.heroGameObjects [helperId - 1].SetActive (true);
		gameObject.SetActive (true);
	}

	public void SpeedUpHero(ObscuredDouble power) {
		speedFactor = power;
	}

	public void HeroSpeedToNormal() {
		speedFactor = 1;
	}

	public ObscuredDouble GetAttackBoost() {
		return attackBoost * comboScale;
	}

	public void ShowEvolveLimit(ObscuredInt newOverLimit, bool needZoomEffect) {
		if (needZoomEffect) {
			LeanTween.scale (gameObject, transform.localScale * 1.3f, 0.6f).setEase (LeanTweenType.punch);
		}
	}

	private GameCombo PassiveSkill() {
		if (hero == null || !hero.getSkillMap ().ContainsKey (1)) {
			return null;
		}
		return hero.getSkillMap () [1];
	}

	/// <summary>Starts the passive skill's cycle once it has a level.</summary>
	public void ActivatePassiveSkill() {
		GameCombo passive = PassiveSkill ();
		if (passive == null || passive.getGameComboLevel () <= 0 || isPassiveActive) {
			return;
		}
		isPassiveActive = true;
		passiveTimeLeft = passive.getGameComboCoolDownSecond ();
	}

	/// <summary>Seconds until the passive skill goes off again.</summary>
	public ObscuredDouble GetTimeLeft() {
		return passiveTimeLeft;
	}

	/// <summary>
	/// The helper's active skill, the main hero's skill skillId (HeroHelperManager picks the helper
	/// by it): quick hits on the target that together deal the skill's effect times the helper's
	/// attack ("Deals <VALUE>x damage"), the effect its level gives (SkillObjectScript).
	/// </summary>
	public void RunCombo(ObscuredInt skillId, BattleManager battleManager) {
		if (hero == null || CheckIfDead () || target == null) {
			return;
		}
		GameCombo skill = StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap () [1].getSkillMap () [skillId];
		StartCoroutine (ComboHits (battleManager, skill.getGameComboEffect () / COMBO_HITS));
	}

	private IEnumerator ComboHits(BattleManager battleManager, double hitScale) {
		for (int i = 0; i < COMBO_HITS; i++) {
			if (target != null && target.CheckIfNotKO ()) {
				comboScale = hitScale;
				battleManager.SmallHeroAttack (this, target);
				comboScale = 1;
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

	void Update() {
		if (hero == null || hero.getLevel () <= 0) {
			return;
		}
		if (hero.getHp () > 0) {
			// The stored revive date has passed: the helper gets up and its stone goes.
			if (!CheckIfDead ()) {
				manager.ReviveHero (helperId);
			}
			return;
		}
		UpdatePassive ();
		BattleManager battleManager = BattleManager.GetInstance ();
		if (battleManager == null || !battleManager.isReadyToFight || target == null || !target.CheckIfNotKO ()) {
			return;
		}
		attackTimer -= Time.deltaTime * (float)(double)speedFactor;
		if (attackTimer <= 0) {
			attackTimer = attackInterval;
			battleManager.SmallHeroAttack (this, target);
		}
	}

	private void UpdatePassive() {
		if (!isPassiveActive) {
			return;
		}
		if (boostTimeLeft > 0) {
			boostTimeLeft -= Time.deltaTime;
			if (boostTimeLeft <= 0) {
				attackBoost = 1;
			}
		}
		passiveTimeLeft -= Time.deltaTime;
		if (passiveTimeLeft <= 0) {
			GameCombo passive = PassiveSkill ();
			passiveTimeLeft = passive.getGameComboCoolDownSecond ();
			boostTimeLeft = passive.getGameComboEffectTime ();
			// The effect is a percentage ("Raises the damage ... by <VALUE>%").
			attackBoost = 1 + (double)passive.getGameComboEffect () / 100;
		}
	}
}
