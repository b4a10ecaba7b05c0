/// <summary>
/// Daily-mission counters passed to StaticDataManager.AddDailyMissionValue (DAILY_MISSION ids).
/// </summary>
public static class MissionKey {
	public const int TOTAL_KILL = (int)DAILY_MISSION.TOTAL_KILL;
	public const int USE_SKILL = (int)DAILY_MISSION.USE_SKILL;
	public const int WATCH_ADS = (int)DAILY_MISSION.WATCH_ADS;
	public const int UPGRADE_CHARACTER = (int)DAILY_MISSION.UPGRADE_CHARACTER;
}
