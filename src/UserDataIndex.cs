/// <summary>
/// User-setting map ids of the treasure-room building unlocks (set to 1 once unlocked).
/// </summary>
public static class UserDataIndex {
	public const int USER_GLORY_HOUSE_UNLOCKED = 152;
	public const int USER_GUILD_TROPHY_UNLOCKED = 153;
}
