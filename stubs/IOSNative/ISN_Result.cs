// Stand-in for Stan's iOS Native result types (global namespace): success or an error (code and
// description) handed to the iOS managers' events.
public class ISN_Error
{
	public int Code;
	public string Description;

	public ISN_Error(int code, string description)
	{
		Code = code;
		Description = description;
	}
}

public class ISN_Result
{
	public ISN_Error Error;

	public ISN_Result(bool isSucceeded)
	{
		if (!isSucceeded)
			Error = new ISN_Error(0, "Failed");
	}

	public ISN_Result(ISN_Error error)
	{
		Error = error;
	}

	public bool IsSucceeded { get { return Error == null; } }
}

public class GK_LeaderboardResult : ISN_Result
{
	public string LeaderboardId;

	public GK_LeaderboardResult(string leaderboardId, ISN_Error error) : base(error)
	{
		LeaderboardId = leaderboardId;
	}
}
