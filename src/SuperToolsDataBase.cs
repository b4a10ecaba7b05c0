using System.Collections.Generic;

/// <summary>
/// The super tools' resources: tool id → the mission from which its resource can drop, read on
/// first use from Resources/Data/SuperToolsDataBase.txt.
/// </summary>
public class SuperToolsDataBase
{
	public const string FILE_NAME = "SuperToolsDataBase";

	private static SuperToolsDataBase instance = new SuperToolsDataBase();

	private Dictionary<int, int> superToolResourceMap;

	private SuperToolsDataBase()
	{
	}

	public static SuperToolsDataBase getInstance()
	{
		return instance;
	}

	public Dictionary<int, int> getSuperToolResourceMap()
	{
		if (superToolResourceMap == null) {
			Dictionary<int, int> map = new Dictionary<int, int>();
			foreach (string[] row in DatabaseFile.ReadRows(FILE_NAME)) {
				map.Add(DatabaseFile.Int(row[0]), DatabaseFile.Int(row[1]));
			}
			superToolResourceMap = map;
		}
		return superToolResourceMap;
	}
}
