using System.Collections.Generic;
using DataObject;

/// <summary>
/// The character weapons by unique id, read on first use from
/// Resources/Data/UserCharWeaponDataBase.txt.
/// </summary>
public class UserCharWeaponDataBase
{
	public const string FILE_NAME = "UserCharWeaponDataBase";

	private static UserCharWeaponDataBase instance = new UserCharWeaponDataBase();

	private Dictionary<long, UserCharacterWeapon> weaponMap;

	private UserCharWeaponDataBase()
	{
	}

	public static UserCharWeaponDataBase getInstatnce()
	{
		return instance;
	}

	/// <summary>
	/// Columns: unique id, universal id, element, name.
	/// </summary>
	public Dictionary<long, UserCharacterWeapon> getWeaponMap()
	{
		if (weaponMap == null) {
			Dictionary<long, UserCharacterWeapon> map = new Dictionary<long, UserCharacterWeapon>();
			foreach (string[] row in DatabaseFile.ReadRows(FILE_NAME)) {
				UserCharacterWeapon weapon = new UserCharacterWeapon();
				weapon.setCharWeaponUniqueID(DatabaseFile.Int(row[0]));
				weapon.setCharWeaponUniversialID(DatabaseFile.Int(row[1]));
				weapon.setCharWeaponElement(DatabaseFile.Int(row[2]));
				weapon.setCharWeaponName(row[3]);
				map.Add(weapon.getCharWeaponUniqueID(), weapon);
			}
			weaponMap = map;
		}
		return weaponMap;
	}
}
