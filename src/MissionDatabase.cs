using System;
using System.Collections.Generic;
using UnityEngine;
using DataObject;

/// <summary>
/// The adventure's regions (one MissionSet per region: its number, first mission and title),
/// read from Resources/Data/MissionDatabase.txt when the game starts.
/// </summary>
public class MissionDatabase
{
	public const string FILE_NAME = "MissionDatabase";

	private static MissionDatabase instance = new MissionDatabase();

	/// <summary>
	/// Region → its missions' set.
	/// </summary>
	private Dictionary<int, MissionSet> regionTable;

	private MissionDatabase()
	{
	}

	public static MissionDatabase getInstance()
	{
		return instance;
	}

	/// <summary>
	/// Columns: region, first mission, title.
	/// </summary>
	public void initDatabase(MonoBehaviour mm, Action callback)
	{
		mm.StartCoroutine(DatabaseFile.Load(FILE_NAME, delegate(List<string[]> rows) {
			Dictionary<int, MissionSet> table = new Dictionary<int, MissionSet>();
			foreach (string[] row in rows) {
				MissionSet ms = new MissionSet();
				ms.setMissionRegion(DatabaseFile.Int(row[0]));
				ms.setMissionId(DatabaseFile.Int(row[1]));
				ms.setMissionTitle(row[2]);
				table[ms.getMissionRegion()] = ms;
			}
			regionTable = table;
		}, callback));
	}
}
