/// <summary>
/// User-setting map ids read by BigUIScript (GameKey.UserSettingMapItem).
/// </summary>
public enum EnumUserSetting {
	TIME_TRAVEL_COUNT = 149,
	MOVIECLIP_AVAILABLE = 909
}
