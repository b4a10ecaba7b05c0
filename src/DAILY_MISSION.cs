/// <summary>
/// Daily-mission counter ids. They are kept in the user-setting map under these ids
/// (StaticDataManager.AddDailyMissionValue); callers also pass 1002 (skill used) and 1003 (ad
/// watched) as plain numbers.
/// </summary>
public enum DAILY_MISSION {
	TOTAL_KILL = 1001,
	USE_SKILL = 1002,
	WATCH_ADS = 1003,
	UPGRADE_CHARACTER = 1004
}
