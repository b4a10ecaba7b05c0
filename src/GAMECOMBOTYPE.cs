/// <summary>
/// Effect types of a helper hero's own skill (skill map key 100), compared with
/// GameCombo.getGameComboType(): the GameKey.EffectType ids. Constants, so that they compare with
/// the int the getter returns.
/// </summary>
public static class GAMECOMBOTYPE {
	public const int MISSION_EXPENSE_DOWN = 6;
	public const int REVIVE_SPEED_UP = 11;
	public const int GOLD_BONUS = 14;
}
