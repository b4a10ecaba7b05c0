/*
 * Builds a wave-by-wave enemy roster for a mission and hands out one enemy per call.
 * GenerateMission fills the shared currentEnemy map, keyed by wave numbers starting at 1, and
 * resets the wave counter. GetNextWave reads that map, creating it on first use, and picks an
 * enemy by game mode, advancing the counter in every mode except SuperBoss. Because there is a
 * single shared instance, the roster and counter persist across callers until GenerateMission runs
 * again.
 */
using System;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace AssemblyCSharp
{
	public class EnemyInventory
	{
		
		/**
		 * Seed to spawn enemy
		 */
		private const int SeedOfEnemy = 703681083;
		
		/// <summary>
		/// Wave number (from 1 up to the total) mapped to the enemy chosen for it; null until the
		/// first GenerateMission.
		/// </summary>
		private Dictionary<int, GameEnemy> currentEnemy;
		
		private System.Random random  = new System.Random(SeedOfEnemy);
		
		/// <summary>
		/// Enemies handed out since the last GenerateMission; used as the rotating index into
		/// normalEnemy.
		/// </summary>
		private ObscuredInt wave = 0;

		private EnemyInventory ()
		{
		}

		private static EnemyInventory instance = new EnemyInventory();
		public static EnemyInventory GetInstance () {
			return instance;
		}
		
		/// <summary>
		/// Scratch lists rebuilt on every GetNextWave call; they hold the roster's own entries.
		/// </summary>
		List<GameEnemy> bossEnemy = new List<GameEnemy>();
		List<GameEnemy> normalEnemy = new List<GameEnemy>();

		public GameEnemy GetNextWave(ObscuredDouble missionId,  ObscuredInt gameMode) {
			if (currentEnemy == null) {
				GenerateMission(missionId);
			}
			
			bossEnemy.Clear();
			normalEnemy.Clear();

			// Bonus chests go into neither list; boss-only entries go to bossEnemy and the rest to
			// normalEnemy.
			foreach (GameEnemy enemy in currentEnemy.Values){
				if (enemy.getCharacterId() == (int) EnemyDatabase.EnemyId.BonusChest){
					continue;
				}

				if(enemy.getIsBossOnly()){
					bossEnemy.Add(enemy);
				}else{
					normalEnemy.Add(enemy);
				}
			}
			
            // A roster of only boss-only entries still needs something to cycle through, so every
            // non-chest entry, boss-only included, is used.
            if (normalEnemy.Count == 0)
            {
                foreach (GameEnemy enemy in currentEnemy.Values)
                {
                    if (enemy.getCharacterId() == (int)EnemyDatabase.EnemyId.BonusChest)
                    {
                        continue;
                    }

                    normalEnemy.Add(enemy);
                }
            }

			if (gameMode == (int)BattleManager.GameMode.Normal){
				// Range(0, 100) yields 0 to 99, so with a chance of 5 the rolls 0 to 5 give the
				// chest. The chest still advances wave, so the rotation skips one roster slot.
				if(UnityEngine.Random.Range(0, 100) <= FormulaUtils.GetChestMonsterChanceInPercent()){
					wave++;
					return EnemyDatabase.getInstance().getEnemyMap()[(long)EnemyDatabase.EnemyId.BonusChest];
				}
				// With 4 normal enemies and wave 5 the index is 5 % 4 = 1. An empty normalEnemy
				// makes the modulo throw.
				GameEnemy enemy = normalEnemy[(int)wave % normalEnemy.Count];
				wave ++;
				return enemy; 
			}else if (gameMode == (int)BattleManager.GameMode.SuperBoss){
			 	// ChallengeGod missions bypass the roster: a fresh 100-HP Devil when
			 	// IsChallengeDevil() returns 1, otherwise the super-boss entry indexed by the
			 	// mission id truncated to int.
			 	if(MissionBoard.GetInstance().GetCurrentMissionType() == (int)MissionBoard.ConditionType.ChallengeGod){
                    if ((double)MissionBoard.GetInstance().IsChallengeDevil() == 1d)
                    {
                        var devil = new GameEnemy();
                        devil.setCharacterId((int)EnemyDatabase.EnemyId.Devil);
                        devil.setBaseHp(100);
                        devil.setHp(100);
                        devil.setCharacterDisplayName("Devil");
                        return devil;
                    }
                    
					return BossInfoController.GetSuperBossList()[((int) missionId)];
				}
				// With no boss-only entry in the roster, the region's boss-only enemies are used
				// instead; the pick is random and leaves wave unchanged.
				if(bossEnemy.Count == 0){
					ObscuredDouble currentRegion = BackgroundManager.DetermineRegion(missionId);
					List<GameEnemy> enemyListOfRegion = EnemyDatabase.getInstance().getEnemyMapByRegion()[(int)currentRegion];
					foreach (GameEnemy enemy in enemyListOfRegion){
						if(enemy.getIsBossOnly()){
							bossEnemy.Add(enemy);
						}
					}
				}
				GameEnemy boss = bossEnemy[UnityEngine.Random.Range(0, bossEnemy.Count)];
				return boss;
			}
			// Any other mode cycles the roster as Normal mode does, without the chest roll.
			GameEnemy enemyOnNormalMode = normalEnemy[(int)wave % normalEnemy.Count];
			wave ++;
			return enemyOnNormalMode;
		}

		public ObscuredDouble GenerateMission (ObscuredDouble missionId)
		{
			return GenerateMission (missionId, 0, 0);
		}
		
		/// <summary>
		/// Each wave is drawn at random from the mission's region. A rejected draw decrements
		/// currentWave so the loop retries the same wave. Returns the number of waves built.
		/// </summary>
		public ObscuredDouble GenerateMission (ObscuredDouble missionId, int gameMode, int _totalWave)
		{
			wave = 0;
			Dictionary<int, GameEnemy> mission = new Dictionary<int, GameEnemy> ();
			/**
			 * to cache for boss only checking
			 */
			HashSet<int> cache = new HashSet<int> ();
			
			ObscuredDouble region = (ObscuredDouble)BackgroundManager.DetermineRegion (missionId);
			
			// Ten waves by default. Map3D takes the caller's count, and Boss, Crush and BonusGlass
			// build one wave, so their draw is never checked.
			ObscuredDouble totalWave =  10d;
			
			
			if(gameMode == (int)BattleManager.GameMode.Map3D){
				totalWave = _totalWave;
			}else if(gameMode == (int)BattleManager.GameMode.Boss
						|| gameMode == (int)BattleManager.GameMode.Crush
						|| gameMode == (int)BattleManager.GameMode.BonusGlass){
				totalWave = 1;
			}
			
			for (int currentWave = 1; currentWave <= totalWave; currentWave++) {
				Dictionary<int, List<GameEnemy>> enemyRegionMap = EnemyDatabase.getInstance ().getEnemyMapByRegion ();
				List<GameEnemy> enemyList = EnemyDatabase.getInstance ().getEnemyMapByRegion () [(int)region];
				GameEnemy enemy = enemyList [UnityEngine.Random.Range (0, enemyList.Count)];
				
				// bosss level
				if(gameMode == (int)BattleManager.GameMode.Boss ){
					// Boss mode always takes the last entry of the region list.
					enemy = enemyList[enemyList.Count - 1];
				}
				
				/**
				 * In case it is mode 3 (break chest)
				 * break chest enemy will different from normal enemy
				 */
				if(gameMode == (int)BattleManager.GameMode.Crush ){
					enemyList = EnemyDatabase.getInstance ().getCrushItems();
					int missionType = MissionBoard.GetInstance().GetCurrentMissionType();
					
					// Crush items are chosen by position: index 1 for titanium, 2 for mithril, 0
					// otherwise.
					if(missionType == (int)MissionBoard.ConditionType.CrushTitanium){
						enemy = enemyList[1];
					}else if(missionType == (int)MissionBoard.ConditionType.CrushMithril){
						enemy = enemyList[2];
					}else{
						enemy = enemyList[0];
					}
				}
				
				
				/**
				 * mode bonus glass need to find current plain, then pring equal item of that plain
				 */
				if(gameMode == (int)BattleManager.GameMode.BonusGlass ){
					/**
					 * override enemyList with another BONUS GLASS table
					 */
					enemyList = EnemyDatabase.getInstance ().getBonusGlassItems();
					
					// The item rotates with the mission id; for example, id 7 over 3 items gives
					// index 1.
					enemy = enemyList[((int)missionId) % enemyList.Count];
				}
                
				if (currentWave > 1) {
					// A draw is retried when it repeats the previous wave's character, when three
					// or more ids are cached and this one is new, when its appear-after value
					// exceeds missionId, or when it is boss-only and not on the last wave. Wave 1
					// skips these checks and is never cached.
					if (mission [currentWave - 1].getCharacterId () == enemy.getCharacterId ()) {
						currentWave--;
					} else if (cache.Count > 2 && !cache.Contains(enemy.getCharacterId ()) || enemy.getAppearAfterMission () > missionId
                                || ((enemy.getIsBossOnly() && totalWave > currentWave))) { 
							currentWave -- ;
					} else {
						if (!cache.Contains (enemy.getCharacterId ())) {
							cache.Add (enemy.getCharacterId ());
						}

						mission.Add (currentWave, enemy);
					}
				} else {
					mission.Add (currentWave, enemy);
                }
			}
			// Replaces the whole roster that GetNextWave reads.
			currentEnemy = mission;
			
			cache.Clear();
			return totalWave;
		}


	}
}
