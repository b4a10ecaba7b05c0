using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

/// <summary>
/// The co-op missions, read on first use from Resources/Data/MultiPlayerMissionDatabase.txt.
/// A mission's reward is kept in its user command, e.g. "E3:2=D:10": two of super-tool
/// resource 3 and ten diamonds.
/// </summary>
public class MultiPlayerMissionDatabase
{
	public const string FILE_NAME = "MultiPlayerMissionDatabase";

	/// <summary>
	/// Gift key of diamonds, after the super-tool resources 1..12 (the same place the mission
	/// list's gift icons give them).
	/// </summary>
	public const int GIFT_DIAMOND = 13;

	private static MultiPlayerMissionDatabase instance = new MultiPlayerMissionDatabase();

	private Dictionary<int, MissionSet> missionTable;

	private MultiPlayerMissionDatabase()
	{
	}

	public static MultiPlayerMissionDatabase getInstatnce()
	{
		return instance;
	}

	public Dictionary<int, MissionSet> getMissionTable()
	{
		if (missionTable == null) {
			fill(DatabaseFile.ReadRows(FILE_NAME));
		}
		return missionTable;
	}

	/// <summary>
	/// The mission's reward as gift key → count: resource n for "En:count", GIFT_DIAMOND for
	/// "D:count". An unknown mission gives no gift.
	/// </summary>
	public Dictionary<int, ObscuredDouble> getMissionGiftTable(int missionId)
	{
		Dictionary<int, ObscuredDouble> gifts = new Dictionary<int, ObscuredDouble>();
		if (!getMissionTable().ContainsKey(missionId)) {
			return gifts;
		}
		foreach (string gift in missionTable[missionId].getUserCommand().Split('=')) {
			string[] parts = gift.Split(':');
			if (parts.Length < 2) {
				continue;
			}
			int key = parts[0] == "D" ? GIFT_DIAMOND : DatabaseFile.Int(parts[0].Replace("E", string.Empty));
			gifts[key] = DatabaseFile.Double(parts[1]);
		}
		return gifts;
	}

	/// <summary>
	/// Columns: id, title, rank, gifts.
	/// </summary>
	private void fill(List<string[]> rows)
	{
		Dictionary<int, MissionSet> table = new Dictionary<int, MissionSet>();
		foreach (string[] row in rows) {
			MissionSet ms = new MissionSet();
			ms.setMissionId(DatabaseFile.Int(row[0]));
			ms.setMissionTitle(row[1]);
			ms.setMissionRank(row[2]);
			ms.setUserCommand(row[3]);
			table.Add(ms.getMissionId(), ms);
		}
		missionTable = table;
	}
}
