using System;
using System.Collections.Generic;
using UnityEngine;
using DataObject;

/// <summary>
/// The main hero's equipment catalogue (swords, hair, hats, auras, sword trails), keyed by item
/// id, read from Resources/Data/HeroCharacterDatabase.txt.
/// </summary>
public class HeroCharacterDatabase
{
	public const string FILE_NAME = "HeroCharacterDatabase";

	private static HeroCharacterDatabase instance = new HeroCharacterDatabase();

	private Dictionary<int, GameWeapon> mainWeapon;

	private HeroCharacterDatabase()
	{
	}

	public static HeroCharacterDatabase getInstatnce()
	{
		return instance;
	}

	public void initDatabase(MonoBehaviour mm, Action callback)
	{
		mm.StartCoroutine(DatabaseFile.Load(FILE_NAME, delegate(List<string[]> rows) {
			if (mainWeapon == null) {
				fill(rows);
			}
		}, callback));
	}

	public Dictionary<int, GameWeapon> GetMainWeapon()
	{
		if (mainWeapon == null) {
			fill(DatabaseFile.ReadRows(FILE_NAME));
		}
		return mainWeapon;
	}

	/// <summary>
	/// Columns: id, name, apply to (slot 1..5), effect type, effect value, purchase diamonds,
	/// unlock hero level, unlock stage. Items start locked (level 0), one level at most.
	/// </summary>
	private void fill(List<string[]> rows)
	{
		Dictionary<int, GameWeapon> map = new Dictionary<int, GameWeapon>();
		foreach (string[] row in rows) {
			GameWeapon gw = new GameWeapon();
			gw.setGameWeaponId(DatabaseFile.Int(row[0]));
			gw.setGameWeaponName(row[1]);
			gw.setGameWeaponApplyTo(DatabaseFile.Int(row[2]));
			gw.setGameWeaponType(DatabaseFile.Int(row[3]));
			gw.setGameWeaponEffectValue(DatabaseFile.Double(row[4]));
			gw.setGameWeaponPurchaseDiamond(DatabaseFile.Double(row[5]));
			gw.setGameWeaponUnlockLv(DatabaseFile.Double(row[6]));
			gw.setGameWeaponUnlockStage(DatabaseFile.Double(row[7]));
			gw.setGameWeaponMaxLevel(1);
			gw.setGameWeaponLevel(0d);
			map.Add((int)gw.getGameWeaponId(), gw);
		}
		mainWeapon = map;
	}
}
