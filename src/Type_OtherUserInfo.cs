/// <summary>
/// User-setting map ids of other counters: ads watched (GameKey 136) and devil fights started.
/// </summary>
public enum Type_OtherUserInfo {
	WatchAds_Finish = 136,
	FightBossNowCount = 170
}
