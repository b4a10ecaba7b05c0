using System;
using System.Collections.Generic;
using UnityEngine;
using DataObject;

/// <summary>
/// The enemies: every monster by id, the monsters of each region (normal ones first, the boss
/// last), and the crush and bonus-glass items, all read from Resources/Data/EnemyDatabase.txt.
/// </summary>
public class EnemyDatabase
{
	public const string FILE_NAME = "EnemyDatabase";

	/// <summary>
	/// Enemies the code picks by id: the bonus chest that the chance roll brings, and the devil
	/// that a devil challenge builds (it has no row of its own).
	/// </summary>
	public enum EnemyId
	{
		BonusChest = 8,
		Devil = 33,
	}

	/// <summary>
	/// Max armour that marks the crush items and the bonus-glass items; the monster collection
	/// leaves both out.
	/// </summary>
	public const int ARMOUR_CRUSH_ITEM = 20000;
	public const int ARMOUR_BONUS_GLASS = 20001;

	private static EnemyDatabase instance = new EnemyDatabase();

	private Dictionary<long, GameEnemy> enemyMap;
	private Dictionary<int, List<GameEnemy>> enemyMapByRegion;
	private List<GameEnemy> crushItems;
	private List<GameEnemy> bonusGlassItems;

	private EnemyDatabase()
	{
	}

	public static EnemyDatabase getInstance()
	{
		return instance;
	}

	public void initDatabase(MonoBehaviour mm, Action callback)
	{
		mm.StartCoroutine(DatabaseFile.Load(FILE_NAME, delegate(List<string[]> rows) {
			if (enemyMap == null) {
				fill(rows);
			}
		}, callback));
	}

	public Dictionary<long, GameEnemy> getEnemyMap()
	{
		checkLoaded();
		return enemyMap;
	}

	public Dictionary<int, List<GameEnemy>> getEnemyMapByRegion()
	{
		checkLoaded();
		return enemyMapByRegion;
	}

	public List<GameEnemy> getCrushItems()
	{
		checkLoaded();
		return crushItems;
	}

	public List<GameEnemy> getBonusGlassItems()
	{
		checkLoaded();
		return bonusGlassItems;
	}

	private void checkLoaded()
	{
		if (enemyMap == null) {
			fill(DatabaseFile.ReadRows(FILE_NAME));
		}
	}

	/// <summary>
	/// Columns: id, name, element, region (0 = none), base hp, base time, boss only (0/1),
	/// appear after mission, attack chance, rare drop chance, job class, size, max armour,
	/// max colour. Rows keep their file order within a region and within the item lists.
	/// </summary>
	private void fill(List<string[]> rows)
	{
		Dictionary<long, GameEnemy> map = new Dictionary<long, GameEnemy>();
		Dictionary<int, List<GameEnemy>> byRegion = new Dictionary<int, List<GameEnemy>>();
		List<GameEnemy> crush = new List<GameEnemy>();
		List<GameEnemy> glass = new List<GameEnemy>();

		foreach (string[] row in rows) {
			GameEnemy enemy = new GameEnemy();
			enemy.setCharacterId(DatabaseFile.Int(row[0]));
			enemy.setCharacterDisplayName(row[1]);
			enemy.setElementType(DatabaseFile.Int(row[2]));
			int region = DatabaseFile.Int(row[3]);
			enemy.setBaseHp(DatabaseFile.Int(row[4]));
			enemy.setHp(DatabaseFile.Int(row[4]));
			enemy.setBaseTime(DatabaseFile.Double(row[5]));
			enemy.setIsBossOnly(row[6] == "1");
			enemy.setAppearAfterMission(DatabaseFile.Double(row[7]));
			enemy.setAttackChance(DatabaseFile.Double(row[8]));
			enemy.setDropRareChance(DatabaseFile.Double(row[9]));
			enemy.setJobClassType(DatabaseFile.Int(row[10]));
			enemy.setSize(DatabaseFile.Int(row[11]));
			enemy.setMaxArmour(DatabaseFile.Int(row[12]));
			enemy.setMaxColor(DatabaseFile.Int(row[13]));

			map.Add(enemy.getCharacterId(), enemy);
			if (enemy.getMaxArmour() == ARMOUR_CRUSH_ITEM) {
				crush.Add(enemy);
			} else if (enemy.getMaxArmour() == ARMOUR_BONUS_GLASS) {
				glass.Add(enemy);
			}
			if (region > 0) {
				if (!byRegion.ContainsKey(region)) {
					byRegion.Add(region, new List<GameEnemy>());
				}
				byRegion[region].Add(enemy);
			}
		}

		enemyMapByRegion = byRegion;
		crushItems = crush;
		bonusGlassItems = glass;
		enemyMap = map;
	}
}
