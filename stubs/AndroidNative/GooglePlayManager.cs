// Stand-in for Stan's Android Native GooglePlayManager (global namespace): leaderboards,
// achievements, accounts and gifts of Google Play games. Scores submitted while connected are kept
// (the best per leaderboard) in GooglePlay/leaderboards.txt under Application.persistentDataPath
// and can be read back; the UIs only count that they were asked for. Answers come on the next frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };
	public static Action<GP_AchievementResult> ActionAchievementUpdated = delegate { };
	public static Action<GooglePlayResult> ActionLeaderboardsLoaded = delegate { };
	public static Action<GooglePlayResult> ActionScoresListLoaded = delegate { };
	public static Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };
	public static Action<List<string>> ActionAvailableDeviceAccountsLoaded = delegate { };
	public static Action<string> ActionOAuthTokenLoaded = delegate { };
	public static Action<GooglePlayGiftRequestResult> ActionSendGiftResultReceived = delegate { };
	public static Action<List<GPGameRequest>> ActionPendingGameRequestsDetected = delegate { };
	public static Action<List<GPGameRequest>> ActionGameRequestsAccepted = delegate { };

	public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();
	public List<string> deviceGoogleAccountList = new List<string>();
	public string loadedAuthToken = string.Empty;

	/// <summary>How many times the leaderboards UI and the requests dialog were asked for.</summary>
	public int leaderBoardsUIShown;
	public int requestsDialogShown;

	public static string LeaderboardFile
	{
		get { return Path.Combine(Application.persistentDataPath, "GooglePlay", "leaderboards.txt"); }
	}

	public GPAchievement GetAchievement(string achievementId)
	{
		GPAchievement a;
		return achievements.TryGetValue(achievementId, out a) ? a : null;
	}

	/// <summary>The device has one account, the local player's.</summary>
	public void RetrieveDeviceGoogleAccounts()
	{
		Engine.RunOnMainThread(() =>
		{
			deviceGoogleAccountList = new List<string> { "player@localhost" };
			ActionAvailableDeviceAccountsLoaded(new List<string>(deviceGoogleAccountList));
		});
	}

	public void LoadToken()
	{
		Engine.RunOnMainThread(() =>
		{
			loadedAuthToken = Guid.NewGuid().ToString("N");
			ActionOAuthTokenLoaded(loadedAuthToken);
		});
	}

	public void ShowLeaderBoardsUI()
	{
		leaderBoardsUIShown++;
	}

	public void ShowRequestsAccepDialog()
	{
		requestsDialogShown++;
	}

	/// <summary>Submits a score; it is kept when connected and better than the one kept before.</summary>
	public void SubmitScoreById(string leaderboardId, long score)
	{
		bool connected = GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
		if (connected)
		{
			Dictionary<string, long> all = ReadScores();
			long old;
			if (!all.TryGetValue(leaderboardId, out old) || score > old)
			{
				all[leaderboardId] = score;
				WriteScores(all);
			}
		}
		GP_LeaderboardResult result = new GP_LeaderboardResult(connected, connected ? "Score submitted" : "Not connected", leaderboardId, score);
		Engine.RunOnMainThread(() => ActionScoreSubmited(result));
	}

	/// <summary>The best score kept for the leaderboard, or -1 when none was submitted.</summary>
	public long GetSubmittedScore(string leaderboardId)
	{
		long s;
		return ReadScores().TryGetValue(leaderboardId, out s) ? s : -1;
	}

	private static Dictionary<string, long> ReadScores()
	{
		Dictionary<string, long> all = new Dictionary<string, long>();
		if (!File.Exists(LeaderboardFile))
			return all;
		foreach (string line in File.ReadAllLines(LeaderboardFile))
		{
			int tab = line.LastIndexOf('\t');
			long s;
			if (tab > 0 && long.TryParse(line.Substring(tab + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out s))
				all[line.Substring(0, tab)] = s;
		}
		return all;
	}

	private static void WriteScores(Dictionary<string, long> all)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(LeaderboardFile));
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, long> kv in all)
			lines.Add(kv.Key + "\t" + kv.Value.ToString(CultureInfo.InvariantCulture));
		File.WriteAllLines(LeaderboardFile, lines);
	}
}
