using System.Collections.Generic;
using AssemblyCSharp;
using DataObject;

/// <summary>
/// The super bosses of the god challenge, one per mission id: the boss-only enemy of the mission's
/// region, taken in turn as the missions go on (its hit points come from the boss formula).
/// </summary>
public static class BossInfoController {

	/// <summary>
	/// Read by mission id; an id not asked for before is made from the enemy data and kept.
	/// </summary>
	public class SuperBossList {
		private Dictionary<int, GameEnemy> bosses = new Dictionary<int, GameEnemy> ();

		public GameEnemy this [int missionId] {
			get {
				if (!bosses.ContainsKey (missionId)) {
					bosses.Add (missionId, MakeBoss (missionId));
				}
				return bosses [missionId];
			}
		}

		public void Clear() {
			bosses.Clear ();
		}
	}

	private static SuperBossList superBossList = new SuperBossList ();

	public static SuperBossList GetSuperBossList() {
		return superBossList;
	}

	/// <summary>
	/// Called when the HUD is built: the list is made again from the loaded enemy data.
	/// </summary>
	public static void PreSetup() {
		superBossList.Clear ();
	}

	private static GameEnemy MakeBoss(int missionId) {
		int region = (int)(double)BackgroundManager.DetermineRegion (missionId);
		List<GameEnemy> candidates = new List<GameEnemy> ();
		foreach (GameEnemy enemy in EnemyDatabase.getInstance ().getEnemyMapByRegion () [region]) {
			if (enemy.getIsBossOnly ()) {
				candidates.Add (enemy);
			}
		}
		if (candidates.Count == 0) {
			candidates.AddRange (EnemyDatabase.getInstance ().getEnemyMapByRegion () [region]);
		}
		return candidates [(missionId / 10) % candidates.Count];
	}
}
