using System;
using System.Collections.Generic;
using UnityEngine;
using DataObject;

/// <summary>
/// The achievement tiers, grouped by the user setting they count, and the treasure room's
/// buildings (the main building table), read from Resources/Data/AchievementDatabase.txt.
/// </summary>
public class AchievementDatabase
{
	public const string FILE_NAME = "AchievementDatabase";

	private static AchievementDatabase instance = new AchievementDatabase();

	/// <summary>
	/// Achievement type (a user setting id) → tiers keyed by achievement id, in file order.
	/// </summary>
	private Dictionary<int, Dictionary<int, GameAchievement>> achieveTableByType;
	private Dictionary<long, GameWeapon> mainBuildingTable;

	private AchievementDatabase()
	{
	}

	public static AchievementDatabase getInstatnce()
	{
		return instance;
	}

	public void initDatabase(MonoBehaviour mm, Action callback)
	{
		mm.StartCoroutine(DatabaseFile.Load(FILE_NAME, delegate(List<string[]> rows) {
			if (achieveTableByType == null) {
				fill(rows);
			}
		}, callback));
	}

	/// <summary>
	/// A type with no tiers gives an empty table.
	/// </summary>
	public Dictionary<int, GameAchievement> getAchieveTableByType(int type)
	{
		checkLoaded();
		if (!achieveTableByType.ContainsKey(type)) {
			return new Dictionary<int, GameAchievement>();
		}
		return achieveTableByType[type];
	}

	public ICollection<int> getAchieveTypes()
	{
		checkLoaded();
		return achieveTableByType.Keys;
	}

	public Dictionary<long, GameWeapon> getMainBuildingTable()
	{
		checkLoaded();
		return mainBuildingTable;
	}

	private void checkLoaded()
	{
		if (achieveTableByType == null) {
			fill(DatabaseFile.ReadRows(FILE_NAME));
		}
	}

	/// <summary>
	/// Rows of kind A: id, type, open condition, finish condition, gift, name.
	/// Rows of kind B: id, name, effect type, effect value, effect value 2, value added per
	/// level, cost in cubes, max level. Buildings start at level 0 (locked).
	/// </summary>
	private void fill(List<string[]> rows)
	{
		Dictionary<int, Dictionary<int, GameAchievement>> byType = new Dictionary<int, Dictionary<int, GameAchievement>>();
		Dictionary<long, GameWeapon> buildings = new Dictionary<long, GameWeapon>();

		foreach (string[] row in rows) {
			if (row[0] == "A") {
				GameAchievement ga = new GameAchievement();
				ga.setGameAchievementId(DatabaseFile.Int(row[1]));
				ga.setGameAchievementType(DatabaseFile.Int(row[2]));
				ga.setGameAchievementOpenCondition(row[3]);
				ga.setGameAchievementFinishCondition(row[4]);
				ga.setGameAchievementGift(row[5]);
				ga.setGameAchievementName(row[6]);
				if (!byType.ContainsKey(ga.getGameAchievementType())) {
					byType.Add(ga.getGameAchievementType(), new Dictionary<int, GameAchievement>());
				}
				byType[ga.getGameAchievementType()].Add(ga.getGameAchievementId(), ga);
			} else if (row[0] == "B") {
				GameWeapon gw = new GameWeapon();
				gw.setGameWeaponId(DatabaseFile.Int(row[1]));
				gw.setGameWeaponName(row[2]);
				gw.setGameWeaponType(DatabaseFile.Int(row[3]));
				gw.setGameWeaponEffectValue(DatabaseFile.Double(row[4]));
				gw.setGameWeaponEffectValue2(DatabaseFile.Double(row[5]));
				gw.setGameWeaponNextLevelAddValue(DatabaseFile.Double(row[6]));
				gw.setGameWeaponNextLevelUpCost(DatabaseFile.Double(row[7]));
				gw.setGameWeaponMaxLevel(DatabaseFile.Int(row[8]));
				gw.setGameWeaponLevel(0d);
				buildings.Add(gw.getGameWeaponId(), gw);
			}
		}

		mainBuildingTable = buildings;
		achieveTableByType = byType;
	}
}
