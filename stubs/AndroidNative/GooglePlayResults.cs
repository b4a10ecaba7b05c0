// Stand-in for Stan's Android Native result types (global namespace): the answers the Google Play
// managers hand to their events.
using System.Collections.Generic;

public class GooglePlayResult
{
	public bool isSuccess;
	public string message;

	public GooglePlayResult(bool isSuccess, string message)
	{
		this.isSuccess = isSuccess;
		this.message = message;
	}
}

public class GP_LeaderboardResult : GooglePlayResult
{
	public string leaderboardId;
	public long score;

	public GP_LeaderboardResult(bool isSuccess, string message, string leaderboardId, long score) : base(isSuccess, message)
	{
		this.leaderboardId = leaderboardId;
		this.score = score;
	}
}

public class GP_AchievementResult : GooglePlayResult
{
	public string achievementId;

	public GP_AchievementResult(bool isSuccess, string message, string achievementId) : base(isSuccess, message)
	{
		this.achievementId = achievementId;
	}
}

public class GP_AdvertisingIdLoadResult : GooglePlayResult
{
	public string id;

	public GP_AdvertisingIdLoadResult(bool isSuccess, string message, string id) : base(isSuccess, message)
	{
		this.id = id;
	}
}

public enum GPAchievementType { TYPE_STANDARD, TYPE_INCREMENTAL }

public enum GPAchievementState { STATE_UNLOCKED, STATE_REVEALED, STATE_HIDDEN }

public class GPAchievement
{
	public string id;
	public string name;
	public string description;
	public GPAchievementType type;
	public GPAchievementState state;
	public int currentSteps;
	public int totalSteps;
}

public class GPGameRequest
{
	public string playload;
}

public enum GP_GamesActivityResultCodes { RESULT_OK, RESULT_CANCELED }

public class GooglePlayGiftRequestResult
{
	public GP_GamesActivityResultCodes code;
}
