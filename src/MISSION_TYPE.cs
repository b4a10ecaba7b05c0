/// <summary>
/// Mission-board quest types of the timed-tool missions (compared with
/// MissionBoard.GetCurrentMissionType()): in these the matching tool drops while its setting
/// (USER_STATUS_IN_SETTING.Long_*) plus the wave stays below 3.
/// </summary>
public enum MISSION_TYPE {
	Freeze_times = 61,
	Tornado_time = 62,
	Gust_time = 63,
	Storm_times = 64,
	Pick_Spheniscidae = 65
}
