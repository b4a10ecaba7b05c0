/// <summary>
/// Hero ability effect ids passed to FormulaUtils.GetHeroSpecificAbilityEffect (GameKey.EffectType).
/// </summary>
public enum HERO_ABILITY_36_48_38_12 {
	CUBE_CHANCE = 34
}
