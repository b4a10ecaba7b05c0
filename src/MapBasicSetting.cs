/// <summary>
/// User-setting map ids of hero upgrade totals (GameKey.UserSettingMapItem): times a hero was
/// upgraded (126) and the sum of hero levels gained (102).
/// </summary>
public static class MapBasicSetting {
	public const int TotalCharacterUgrade = 102;
	public const int TotalCharacterTimesUpgrade = 126;
}
