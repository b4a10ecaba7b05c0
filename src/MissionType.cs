/// <summary>
/// Mission-board quest types read by MissionManager; same values as MissionBoardType.
/// </summary>
public static class MissionType {
	public const int BOSS = MissionBoardType.BOSS;
	public const int SANDBOX_BOSS = MissionBoardType.SANDBOX_BOSS;
}
