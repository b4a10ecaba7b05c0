// Stand-in for Stan's iOS Native GameCenterManager (global namespace; the plug-in's
// SA.IOSNative.GameKit namespace is declared too): Game Center sign-in, which always succeeds on
// the next frame, and leaderboards. Reported scores are kept (the best per leaderboard) in
// GameCenter/leaderboards.txt under Application.persistentDataPath and can be read back; showing a
// leaderboard only counts the request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class GameCenterManager
{
	public static Action<ISN_Result> OnAuthFinished = delegate { };
	public static Action<GK_LeaderboardResult> OnScoreSubmitted = delegate { };

	public static bool IsPlayerAuthenticated { get; private set; }

	/// <summary>The leaderboards asked to be shown, in order ("" for all of them).</summary>
	public static readonly List<string> ShownLeaderboards = new List<string>();

	static GameCenterManager()
	{
		Engine.OnReset += () => { ShownLeaderboards.Clear(); IsPlayerAuthenticated = false; };
	}

	public static string LeaderboardFile
	{
		get { return Path.Combine(Application.persistentDataPath, "GameCenter", "leaderboards.txt"); }
	}

	public static void Init()
	{
		Engine.RunOnMainThread(() =>
		{
			IsPlayerAuthenticated = true;
			OnAuthFinished(new ISN_Result(true));
		});
	}

	public static void ShowLeaderboards()
	{
		ShownLeaderboards.Add(string.Empty);
	}

	public static void ShowLeaderboard(string leaderboardId)
	{
		ShownLeaderboards.Add(leaderboardId);
	}

	/// <summary>Reports a score; the better of it and the one kept before is kept.</summary>
	public static void ReportScore(double score, string leaderboardId)
	{
		Dictionary<string, double> all = ReadScores();
		double old;
		if (!all.TryGetValue(leaderboardId, out old) || score > old)
		{
			all[leaderboardId] = score;
			Directory.CreateDirectory(Path.GetDirectoryName(LeaderboardFile));
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, double> kv in all)
				lines.Add(kv.Key + "\t" + kv.Value.ToString("R", CultureInfo.InvariantCulture));
			File.WriteAllLines(LeaderboardFile, lines);
		}
		Engine.RunOnMainThread(() => OnScoreSubmitted(new GK_LeaderboardResult(leaderboardId, null)));
	}

	/// <summary>The best score kept for the leaderboard, or -1 when none was reported.</summary>
	public static double GetReportedScore(string leaderboardId)
	{
		double s;
		return ReadScores().TryGetValue(leaderboardId, out s) ? s : -1;
	}

	private static Dictionary<string, double> ReadScores()
	{
		Dictionary<string, double> all = new Dictionary<string, double>();
		if (!File.Exists(LeaderboardFile))
			return all;
		foreach (string line in File.ReadAllLines(LeaderboardFile))
		{
			int tab = line.LastIndexOf('\t');
			double s;
			if (tab > 0 && double.TryParse(line.Substring(tab + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out s))
				all[line.Substring(0, tab)] = s;
		}
		return all;
	}
}

namespace SA.IOSNative.GameKit
{
	/// <summary>Marks the plug-in's GameKit namespace, which the scripts name in a using line.</summary>
	internal static class GameKitNamespace
	{
	}
}
