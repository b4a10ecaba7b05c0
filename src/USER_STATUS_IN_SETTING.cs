/// <summary>
/// User-setting map ids (GameKey.UserSettingMapItem) of running totals and tool timers.
/// </summary>
public enum USER_STATUS_IN_SETTING {
	Total_enemy_defeated = 110,
	Total_boss_defeated = 111,
	Max_Auto_Tap_Stack = 201,
	Long_Ice_Time = 760,
	Long_Fire_Time = 761,
	Long_Zeal_Time = 762,
	Long_Wind_Time = 763
}
