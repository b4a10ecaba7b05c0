/// <summary>
/// User-setting map ids (GameKey.UserSettingMapItem) of running totals and tool timers.
/// </summary>
public enum USER_STATUS_IN_SETTING {
	Total_enemy_defeated = AssemblyCSharp.GameKey.UserSettingMapItem.GameAchiOrStatis_TotalMonsterKills,
	Total_boss_defeated = AssemblyCSharp.GameKey.UserSettingMapItem.GameAchiOrStatis_TotalBossKills,
	Max_Auto_Tap_Stack = AssemblyCSharp.GameKey.UserSettingMapItem.Function_AutoTapTime,
	Long_Ice_Time = 760,
	Long_Fire_Time = 761,
	Long_Zeal_Time = 762,
	Long_Wind_Time = 763
}
