using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tournament's rewards: the diamonds for each band of ranks, read from
/// Resources/Data/TournamentGiftDatabase.txt when the game starts.
/// </summary>
public class TournamentGiftDatabase
{
	public const string FILE_NAME = "TournamentGiftDatabase";

	private static TournamentGiftDatabase instance = new TournamentGiftDatabase();

	/// <summary>
	/// Rank → diamonds, one entry for every rank of every band.
	/// </summary>
	private Dictionary<int, int> giftByRank;

	private TournamentGiftDatabase()
	{
	}

	public static TournamentGiftDatabase getInstatnce()
	{
		return instance;
	}

	/// <summary>
	/// The diamonds for a final rank; 0 for a rank no band holds.
	/// </summary>
	public int getGiftDiamonds(int rank)
	{
		int diamonds;
		return giftByRank != null && giftByRank.TryGetValue(rank, out diamonds) ? diamonds : 0;
	}

	/// <summary>
	/// Columns: first rank, last rank, diamonds.
	/// </summary>
	public void initDatabase(MonoBehaviour mm, Action callback)
	{
		mm.StartCoroutine(DatabaseFile.Load(FILE_NAME, delegate(List<string[]> rows) {
			Dictionary<int, int> table = new Dictionary<int, int>();
			foreach (string[] row in rows) {
				for (int rank = DatabaseFile.Int(row[0]); rank <= DatabaseFile.Int(row[1]); rank++) {
					table[rank] = DatabaseFile.Int(row[2]);
				}
			}
			giftByRank = table;
		}, callback));
	}
}
