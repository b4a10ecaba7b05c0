/// <summary>
/// Game mode of a mission as EnemyModel.Init receives it. The values are MissionManager's
/// GameMode_* constants: normal 0, element 1, multiplayer 2, crush 3, boss 4, bonus glass box 5,
/// limited time 6.
/// </summary>
public enum GAME_MODE {
	GAME_NORMAL = 0,
	GAME_ELEMENT = 1,
	GAME_DEEP_SEA = 2,
	GAME_SPECIAL = 3,
	GAME_INFINITE = 4,
	GAME_GOLDENCUBE = 5,
	GAME_BOSS_TIMING = 6
}
