using System.Collections.Generic;
using DataObject;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The databases read their files from Resources/Data in a coroutine of the host script and
	/// then call back, as MissionManager.StartMission chains them.
	/// </summary>
	[Collection("Engine")]
	public class DatabaseTests
	{
		/// <summary>
		/// A host script for the loading coroutines.
		/// </summary>
		class Host : MonoBehaviour
		{
		}

		[Fact]
		public void InitDatabaseCallsBackWithTheRows()
		{
			Engine.Reset();
			Host host = new GameObject("Host").AddComponent<Host>();
			bool enemiesReady = false;
			bool achievementsReady = false;

			EnemyDatabase.getInstance().initDatabase(host, delegate {
				enemiesReady = true;
			});
			AchievementDatabase.getInstatnce().initDatabase(host, delegate {
				achievementsReady = true;
			});
			Engine.Step(0.5f);

			Assert.True(enemiesReady);
			Assert.True(achievementsReady);

			// Every region has waves: normal enemies first, its boss last.
			Dictionary<int, List<GameEnemy>> regions = EnemyDatabase.getInstance().getEnemyMapByRegion();
			for (int region = 1; region <= 10; region++) {
				List<GameEnemy> enemies = regions[region];
				Assert.True(enemies[enemies.Count - 1].getIsBossOnly());
				Assert.False(enemies[0].getIsBossOnly());
			}
			Assert.Equal((int)EnemyDatabase.EnemyId.BonusChest, EnemyDatabase.getInstance().getEnemyMap()[(long)EnemyDatabase.EnemyId.BonusChest].getCharacterId());
			Assert.Equal(3, EnemyDatabase.getInstance().getCrushItems().Count);
			Assert.NotEmpty(EnemyDatabase.getInstance().getBonusGlassItems());

			// Taps: the first tier opens at 0, each next tier opens at the finish of the one
			// before, and the last is the finished tier "-1".
			List<GameAchievement> taps = new List<GameAchievement>(AchievementDatabase.getInstatnce().getAchieveTableByType(109).Values);
			Assert.Equal("0", taps[0].getGameAchievementOpenCondition());
			Assert.Equal(taps[0].getGameAchievementFinishCondition(), taps[1].getGameAchievementOpenCondition());
			Assert.Equal("-1", taps[taps.Count - 1].getGameAchievementFinishCondition());

			GameWeapon building = AchievementDatabase.getInstatnce().getMainBuildingTable()[1];
			Assert.Equal(0d, (double)building.getGameWeaponLevel());
			Assert.True(building.getGameWeaponMaxLevel() > 1);
		}

		[Fact]
		public void LazyDatabasesLoadOnFirstUse()
		{
			Assert.Equal(12, SuperToolsDataBase.getInstance().getSuperToolResourceMap().Count);

			// Mission 2 gives two of resource 2 and ten diamonds ("E2:2=D:10").
			var gifts = MultiPlayerMissionDatabase.getInstatnce().getMissionGiftTable(2);
			Assert.Equal(2d, (double)gifts[2]);
			Assert.Equal(10d, (double)gifts[MultiPlayerMissionDatabase.GIFT_DIAMOND]);

			// Hero 1's bow at level 2 needs a higher hero level than at level 1; skills run 1..6.
			var bow = HeroStableEqDataBase.getInstance().getStableEqMap()[1];
			Assert.True(bow[2].getGameWeaponNextLevelAddValueE1() > bow[1].getGameWeaponNextLevelAddValueE1());
			Assert.Equal(6, HeroStableEqDataBase.getInstance().getStableSkillMap()[1][3].Count);
		}
	}
}
