/// <summary>
/// Hero ability effect ids passed to FormulaUtils.GetHeroSpecificAbilityEffect (GameKey.EffectType).
/// </summary>
public enum HERO_ABILITY {
	CUBE_CHANCE = AssemblyCSharp.GameKey.EffectType.SpaceCubeAppearChance
}
