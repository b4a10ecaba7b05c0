/// <summary>
/// Type of the current mission-board quest, as MissionBoard.GetCurrentMissionType() returns it
/// (an int). Callers compare the int with these values directly and also cast it,
/// `(MissionBoardType)type == MissionBoardType.X`, so this is a small value type that converts to
/// and from int; MissionType and Constants.MissionType name values of the same list.
/// Quest types 1-56 are the mission table's own ids (IntroManager reads them as numbers).
/// </summary>
public struct MissionBoardType {
	public const int NORMAL = 0;
	public const int BOSS = 5;
	public const int TUTORIAL_GUILD_ANGEL = 66;
	public const int SANDBOX_BOSS = 67;
	public const int AI_CLONE_ENEMY = 60;

	private int value;

	public MissionBoardType(int value) {
		this.value = value;
	}

	public static implicit operator int(MissionBoardType type) {
		return type.value;
	}

	public static implicit operator MissionBoardType(int value) {
		return new MissionBoardType(value);
	}

	public override string ToString() {
		return value.ToString();
	}
}
