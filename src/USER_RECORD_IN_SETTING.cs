/// <summary>
/// User-setting map ids of kills counted since the last time travel (reset by
/// StaticDataManager.ResetDataForReBoot, unlike the totals 110/111).
/// </summary>
public enum USER_RECORD_IN_SETTING {
	Final_enemy_defeated = 160,
	Final_boss_defeated = 161
}
