using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Time zone → country code, read from Resources/Data/TimeZoneCountryDatabase.txt when the game
/// starts.
/// </summary>
public class TimeZoneCountryDatabase
{
	public const string FILE_NAME = "TimeZoneCountryDatabase";

	private static TimeZoneCountryDatabase instance = new TimeZoneCountryDatabase();

	private Dictionary<string, string> countryByTimeZone;

	private TimeZoneCountryDatabase()
	{
	}

	public static TimeZoneCountryDatabase getInstatnce()
	{
		return instance;
	}

	/// <summary>
	/// Columns: time zone id, country code.
	/// </summary>
	public void initDatabase(MonoBehaviour mm, Action callback)
	{
		mm.StartCoroutine(DatabaseFile.Load(FILE_NAME, delegate(List<string[]> rows) {
			Dictionary<string, string> table = new Dictionary<string, string>();
			foreach (string[] row in rows) {
				table[row[0]] = row[1];
			}
			countryByTimeZone = table;
		}, callback));
	}
}
