/// <summary>
/// Shared constants. Constants.MissionType holds mission-board quest types (MissionBoardType
/// values).
/// </summary>
public static class Constants {
	public static class MissionType {
		public const int BOSS = MissionBoardType.BOSS;
		public const int SANDBOX_BOSS = MissionBoardType.SANDBOX_BOSS;
	}
}
