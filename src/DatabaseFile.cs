using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a database's data file, Resources/Data/&lt;name&gt;.txt: one record a line, fields split
/// by tabs. Empty lines and lines starting with '#' (the header comment) are skipped.
/// </summary>
public static class DatabaseFile
{
	public const string FOLDER = "Data/";

	/// <summary>
	/// Loads the file at once, for the databases that fill themselves on first use.
	/// </summary>
	public static List<string[]> ReadRows(string name)
	{
		TextAsset asset = Resources.Load(FOLDER + name) as TextAsset;
		if (asset == null) {
			Debug.LogError("Database file missing: " + FOLDER + name);
			return new List<string[]>();
		}
		return SplitRows(asset.text);
	}

	public static List<string[]> SplitRows(string text)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string rawLine in text.Split('\n')) {
			string line = rawLine.TrimEnd('\r');
			if (line.Trim().Length == 0 || line.StartsWith("#")) {
				continue;
			}
			string[] fields = line.Split('\t');
			for (int i = 0; i < fields.Length; i++) {
				fields[i] = fields[i].Trim();
			}
			rows.Add(fields);
		}
		return rows;
	}

	/// <summary>
	/// The coroutine behind every initDatabase: loads the file without blocking the frame, hands
	/// its rows to fill, then calls back (the callback may be null).
	/// </summary>
	public static System.Collections.IEnumerator Load(string name, Action<List<string[]>> fill, Action callback)
	{
		ResourceRequest request = Resources.LoadAsync(FOLDER + name);
		yield return request;
		TextAsset asset = request.asset as TextAsset;
		if (asset == null) {
			Debug.LogError("Database file missing: " + FOLDER + name);
			fill(new List<string[]>());
		} else {
			fill(SplitRows(asset.text));
		}
		if (callback != null) {
			callback();
		}
	}

	public static int Int(string field)
	{
		return int.Parse(field, System.Globalization.CultureInfo.InvariantCulture);
	}

	public static double Double(string field)
	{
		return double.Parse(field, System.Globalization.CultureInfo.InvariantCulture);
	}
}
