/*
 * Checks StaticDataManager's state rules against a new "Ann" profile: a save written through
 * SaveDataManager and read back by LoadGameProfile_Locally, including the fall back to the backup
 * file; listeners subscribed to currency changes and how often each is called; and the values
 * ResetDataForReBoot clears or keeps. xUnit builds a new instance per test, so each test starts
 * from the profile the constructor builds. The save test adds a SaveDataManager to the scene
 * before calling SaveGame_Now and polls for the file, because the write happens on another thread.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// StaticDataManager's rules: the local save, the listeners, the user-setting map and the
	/// time-travel reset.
	/// </summary>
	[Collection("Engine")]
	public class CoreStateTests : GameTestBase
	{
		/// <summary>
		/// A label-like listener: it counts the calls, and being a component it is dropped once
		/// destroyed.
		/// </summary>
		public class CoreStateListener : MonoBehaviour
		{
			/// <summary>
			/// Per-event call counters; the tests compare them with expected counts, e.g. coins
			/// stays at 1 after one add although OnCoins was subscribed twice.
			/// </summary>
			public int coins, autoCoins, diamonds, cubes, heroes, missions;
			public void OnCoins() { coins++; }
			public void OnAutoCoins() { autoCoins++; }
			public void OnDiamonds() { diamonds++; }
			public void OnCubes() { cubes++; }
			public void OnHeroes() { heroes++; }
			public void OnMission() { missions++; }
		}

		public CoreStateTests() : base("corestate-")
		{
			UseDataFolder();
			StaticDataManager.BuildNewProfile("Ann", 1);
		}

		// The save thread writes the file atomically (a temp file moved in place): wait until it is there.
		static string WaitForAtomicFile(string name)
		{
			string file = Path.Combine(Application.persistentDataPath, name);
			var watch = Stopwatch.StartNew();
			// Polls every 10 ms and stops either when the file appears or after 5 seconds,
			// whichever comes first.
			while (!File.Exists(file) && watch.ElapsedMilliseconds < 5000) {
				Thread.Sleep(10);
			}
			// Only existence is checked: since the file appears only once it is moved into place,
			// its presence is enough for the load that follows.
			Assert.True(File.Exists(file), name + " was not written");
			return file;
		}

		[Fact]
		public void SavedGameLoadsBackLocallyAndTheBackupToo()
		{
			// The SaveDataManager component is created in the scene before SaveGame_Now is called.
			new GameObject("SaveData").AddComponent<SaveDataManager>();
			StaticDataManager.getInstance().UpdateCoinsValue(1234.5);
			StaticDataManager.getInstance().AddDiamondValue(42);
			Profile().getUserHeroMap()[3].setLevel(17);
			Profile().getMainHeroMap()[1].setLevel(8);
			Profile().setUserCurrentMissionId(12);

			// The call without an argument writes only the main save, as the assert two lines
			// below shows.
			SaveDataManager.SaveGame_Now();
			string saved = WaitForAtomicFile("savedGames");
			Assert.False(File.Exists(Path.Combine(folder, "savedGamesBackup")));

			// A profile with other values replaces the saved one, and zero coins proves it, so
			// every value checked next must come from the file.
			StaticDataManager.BuildNewProfile("Other", 0);
			Assert.Equal(0d, (double)Profile().getUserCoins());

			Assert.True(StaticDataManager.LoadGameProfile_Locally());
			Assert.Equal("Ann", Profile().getUserDisplayName());
			Assert.Equal(1234.5, (double)Profile().getUserCoins());
			Assert.Equal(42d, (double)Profile().getUserDiamond());
			Assert.Equal(17d, (double)Profile().getUserHeroMap()[3].getLevel());
			Assert.Equal(8d, (double)Profile().getMainHeroMap()[1].getLevel());
			// The element type is not set in this test, so this checks a value carried by the
			// constructor's profile survives the round trip.
			Assert.Equal(1d, (double)Profile().getMainHeroMap()[1].getElementType());
			Assert.Equal(12d, (double)Profile().getUserCurrentMissionId());

			// The backup save writes its own file, and a game whose main save is gone loads from it.
			StaticDataManager.getInstance().UpdateCoinsValue(77);
			// Passing true writes savedGamesBackup; its 77 coins differ from the main save's
			// 1234.5, so reading 77 after the main file is deleted proves the load used the
			// backup.
			SaveDataManager.SaveGame_Now(true);
			WaitForAtomicFile("savedGamesBackup");
			File.Delete(saved);
			StaticDataManager.BuildNewProfile("Other", 0);
			Assert.True(StaticDataManager.LoadGameProfile_Locally());
			Assert.Equal(77d, (double)Profile().getUserCoins());
			Assert.Equal(17d, (double)Profile().getUserHeroMap()[3].getLevel());

			File.Delete(Path.Combine(folder, "savedGamesBackup"));
			// With both files gone the load reports false.
			Assert.False(StaticDataManager.LoadGameProfile_Locally());
		}

		[Fact]
		public void CurrencyChangesCallTheirListenersAndCountTheTotals()
		{
			var listener = new GameObject("Labels").AddComponent<CoreStateListener>();
			var manager = StaticDataManager.getInstance();
			manager.SubscribeUpdateCoins(listener.OnCoins);
			// The duplicate subscription is ignored: one add raises coins to 1, not 2.
			manager.SubscribeUpdateCoins(listener.OnCoins);   // kept once
			manager.SubscribeAutoGenCoins(listener.OnAutoCoins);
			manager.SubscribeUpdateDiamond(listener.OnDiamonds);
			manager.SubscribeUpdateCube(listener.OnCubes);

			manager.AddCoinsValue(100);
			Assert.Equal(1, listener.coins);
			Assert.Equal(100d, (double)Profile().getUserCoins());
			manager.AddCoinsValue(-30);
			Assert.Equal(2, listener.coins);
			Assert.Equal(70d, (double)Profile().getUserCoins());
			// Worked: 70 + 5 = 75 coins, the coin counter stays at 2, and the gold total is 100 +
			// 5 = 105 because the -30 is not counted.
			manager.AddCoinValueWithoutEffect(5);   // idle coins: only the idle listeners
			Assert.Equal(2, listener.coins);
			Assert.Equal(1, listener.autoCoins);
			Assert.Equal(105d, Setting(GameKey.UserSettingMapItem.GameAchiOrStatis_TotalGold));   // gains only
			// UpdateCoinsValue sets rather than adds (it gave 1234.5 and 77 in the save test), so
			// 75 coins become 0, not 65.
			manager.UpdateCoinsValue(-10);
			Assert.Equal(3, listener.coins);
			Assert.Equal(0d, (double)Profile().getUserCoins());

			manager.AddDiamondValue(50);
			Assert.Equal(1, listener.diamonds);
			// Also sets: 50 diamonds become 20 with no listener call.
			manager.UpdateDiamondValue(20, false);   // told not to notify
			Assert.Equal(1, listener.diamonds);
			Assert.Equal(20d, (double)Profile().getUserDiamond());

			// Cubes end at 3 - 1 = 2, the listener runs for both calls, and the collected counter
			// keeps 3 because the loss is not subtracted.
			manager.AddSpaceCube(3);
			manager.AddSpaceCube(-1);
			Assert.Equal(2, listener.cubes);
			Assert.Equal(2d, (double)Profile().getUserCoinExpo());
			Assert.Equal(3d, Setting(GameKey.UserSettingMapItem.GameAchiOrStatis_CubeCollected));

			// A destroyed label is dropped, not called.
			UnityEngine.Object.Destroy(listener.gameObject);
			// Unity destroys objects at the end of the frame, so one step is needed before the
			// next add for the listener to be gone.
			Engine.Step(Engine.FrameSeconds);
			manager.AddCoinsValue(1);
			Assert.Equal(3, listener.coins);
			Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Error: "));
		}

		[Fact]
		public void TimeTravelResetsTheRoundAndKeepsWhatWasBought()
		{
			var listener = new GameObject("Labels").AddComponent<CoreStateListener>();
			StaticDataManager.getInstance().SubscribeHeroChange(listener.OnHeroes);
			StaticDataManager.getInstance().SubscribeMissionId(listener.OnMission);
			GameProfile profile = Profile();
			profile.setUserCurrentMissionId(120);
			profile.setUserCurrentMissionWave(7);
			profile.setUserDiamond(300);
			profile.setUserCoinExpo(44);
			GameCharacter mainHero = profile.getMainHeroMap()[1];
			mainHero.setLevel(90);
			mainHero.getSkillMap()[1].setGameComboLevel(4);
			mainHero.getSkillMap()[1].setGameComboCoolDownSecond(12);
			mainHero.getWeaponMap()[1].setGameWeaponLevel(3);   // the equipped look, bought
			GameCharacter archer = profile.getUserHeroMap()[1];
			archer.setLevel(60);
			archer.setHp(30);   // waiting to revive
			archer.getSkillMap()[2].setGameComboLevel(2);
			archer.getWeaponMap()[1].setGameWeaponLevel(5);
			var tool = new GameWeapon();
			tool.setGameWeaponLevel(2);
			profile.getSuperToolMap().Add(700, tool);
			var treasure = new GameWeapon();
			treasure.setGameWeaponLevel(4);
			profile.getUserItemLibrary().Add(1, treasure);
			// The round count is 1 before the reset and asserted 1 after, so the reset neither
			// clears nor increments it.
			StaticDataManager.setUserSettingMapValue(GameKey.UserSettingMapItem.Game_TimeTravelRound, 1);
			StaticDataManager.setUserSettingMapValue(109, 500);   // taps, an achievement counter
			StaticDataManager.setUserSettingMapValue((int)USER_RECORD_IN_SETTING.Final_enemy_defeated, 9);
			StaticDataManager.setUserSettingMapValue((int)USER_RECORD_IN_SETTING.Final_boss_defeated, 2);

			// The asserts below still read profile, mainHero and archer, so they rely on the reset
			// changing these objects in place.
			StaticDataManager.ResetDataForReBoot();

			// Reset: the mission, the levels and skills, the cool-downs and revive timers, the round's kills.
			Assert.Equal(1d, (double)profile.getUserCurrentMissionId());
			Assert.Equal(0d, (double)profile.getUserCurrentMissionWave());
			Assert.Equal(1d, (double)mainHero.getLevel());
			// The main hero's skill goes to -1 while the archer's skill goes to 0: the two maps
			// reset to different values.
			Assert.Equal(-1d, (double)mainHero.getSkillMap()[1].getGameComboLevel());   // not learnt
			Assert.Equal(0d, (double)mainHero.getSkillMap()[1].getGameComboCoolDownSecond());
			Assert.Equal(0d, (double)archer.getLevel());
			Assert.Equal(0d, (double)archer.getHp());
			Assert.Equal(0d, (double)archer.getSkillMap()[2].getGameComboLevel());
			Assert.Equal(0d, (double)archer.getWeaponMap()[1].getGameWeaponLevel());
			Assert.Equal(0d, Setting((int)USER_RECORD_IN_SETTING.Final_enemy_defeated));
			Assert.Equal(0d, Setting((int)USER_RECORD_IN_SETTING.Final_boss_defeated));
			// Kept: diamonds, cubes, bought looks, tools, treasures, the round count and the counters.
			Assert.Equal(300d, (double)profile.getUserDiamond());
			Assert.Equal(44d, (double)profile.getUserCoinExpo());
			Assert.Equal(3d, (double)mainHero.getWeaponMap()[1].getGameWeaponLevel());
			Assert.Equal(2d, (double)profile.getSuperToolMap()[700].getGameWeaponLevel());
			Assert.Equal(4d, (double)profile.getUserItemLibrary()[1].getGameWeaponLevel());
			Assert.Equal(1d, Setting(GameKey.UserSettingMapItem.Game_TimeTravelRound));
			Assert.Equal(500d, Setting(109));
			// The screens are told.
			Assert.Equal(1, listener.heroes);
			// Hero listeners run exactly once; mission listeners at least once, so extra mission
			// notices still pass.
			Assert.True(listener.missions >= 1);
		}
	}
}
