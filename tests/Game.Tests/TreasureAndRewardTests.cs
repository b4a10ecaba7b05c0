using System;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The treasure room, the resets and rewards and the achievements, from the
	/// start's scene: a saved profile resumed, the taps delivered as input lines, the engine stepped,
	/// and the profile, the saved file and the labels read.
	/// </summary>
	[Collection("Engine")]
	public class TreasureAndRewardTests : GameTestBase
	{
		public TreasureAndRewardTests() : base("treasure-tests-") { }

		/// <summary>
		/// A new profile at the given mission with the given cubes and diamonds, its exit time now (no
		/// offline reward), saved; then the start resumes it.
		/// </summary>
		void Start(double mission, double cubes = 0, double diamonds = 0, Action<GameProfile> more = null) => ResumeSaved(profile => {
			profile.setUserCurrentMissionId(mission);
			profile.setUserCoinExpo(cubes);
			profile.setUserDiamond(diamonds);
			profile.setUserLastExitTime(DateTime.Now.ToOADate());
			StaticDataManager.setUserSettingMapValue(114, mission);
			more?.Invoke(profile);
		}, 2f);

		[Fact]
		public void EnterSwitchAndLeaveTheTreasureRoom()
		{
			Start(650);
			var bigUI = BigUIScript.GetInstance();
			Deliver("BigUI OnClickBase");
			var room = TreasureRoomScript.GetInstance();
			Assert.True(bigUI.treasureRoom.activeSelf);
			Assert.True(bigUI.treasureRoomUI.activeSelf);
			Assert.Equal("Treasure Hall", room.roomNameLabel.text);
			// Mission 650: rooms 2 and 3 open, 4 locked; room 2 is announced (setting 147), once.
			Assert.True(room.room2Button.GetComponent<Button>().interactable);
			Assert.True(room.room3Button.GetComponent<Button>().interactable);
			Assert.False(room.room4Button.GetComponent<Button>().interactable);
			Assert.Equal(1d, Setting(147));
			Assert.Equal(0d, Setting(148));
			Assert.True(room.gainInfo.gameObject.activeSelf);
			Deliver("TreasureRoom/GainInfo OnClickConfirm");
			Deliver("wait 2");
			Assert.False(room.gainInfo.gameObject.activeSelf);
			Assert.All(room.treasureParts, p => Assert.Equal(p.roomId == 1, p.gameObject.activeSelf));

			Deliver("TreasureRoom SwitchToNextRoom 3");
			Assert.Equal("Guild Trophy Room", room.roomNameLabel.text);
			// The background is the sprite of the view sprites/TreasureRoom3.
			Assert.Equal("TreasureRoom3", room.mainBackground.sprite.name);
			Assert.True(room.room3ButtonLight.activeSelf);
			Assert.False(room.room1ButtonLight.activeSelf);
			Assert.All(room.treasureParts, p => Assert.Equal(p.roomId == 3, p.gameObject.activeSelf));

			Deliver("BigUI OnClickReturnToBattle");
			Assert.False(bigUI.treasureRoom.activeSelf);
			Assert.False(bigUI.treasureRoomUI.activeSelf);
			// The next visit announces room 3 (setting 148); room 2 is not announced again.
			Deliver("BigUI OnClickBase");
			Assert.Equal(1d, Setting(148));
			Assert.Equal(0d, Setting(151));
			NoErrors();
		}

		[Fact]
		public void FirstEntryAtMission41_ShowsTheRoomsIntro()
		{
			Start(41);
			var bigUI = BigUIScript.GetInstance();
			Assert.False(bigUI.treasureRoom.activeSelf);
			Deliver("BigUI OnClickBase");
			var room = TreasureRoomScript.GetInstance();
			Assert.True(bigUI.treasureRoom.activeSelf);
			Assert.True(room.notEnoughBanner.gameObject.activeSelf);
			Assert.Equal(GameText.getInstance().Text_IntroduceRoom, room.notEnoughCubeLabel.text);
			NoErrors();
		}

		[Fact]
		public void UnlockAndUpgradeATreasureWithCubes()
		{
			Start(650, cubes: 100);
			Deliver("BigUI OnClickBase");
			File.Delete(SaveFile());
			// Treasure 1 is locked: the first unlock costs 1 cube.
			Deliver("TreasureRoom/Parts/Part1 OnUpgradeClick");
			NoErrors();
			GameWeapon item = Profile().getUserItemLibrary()[1];
			Assert.Equal(1d, (double)item.getGameWeaponLevel());
			Assert.Equal(99d, (double)Profile().getUserCoinExpo());
			Assert.Equal(1d, Setting(144));
			Assert.Equal(1d, Setting(146));
			// The stars flown by the unlock land on the treasure level (setting 143).
			Deliver("wait 3");
			NoErrors();
			Assert.True(Profile().getUserCurrentEnergy() > 0 || Profile().getUserLv() > 1);
			Assert.Equal((double)(int)Profile().getUserLv(), Setting(143));
			// Level 1 to 2 costs CostOfUpgrade(1, 1) = 2 cubes, through the info bar's button.
			Deliver("TreasureRoom OnTouchItem 1");
			Deliver("TreasureRoom ClickCurrentPageUpgrade");
			Assert.Equal(2d, (double)item.getGameWeaponLevel());
			Assert.Equal(97d, (double)Profile().getUserCoinExpo());
			Assert.Equal(2d, Setting(146));
			Assert.Equal("Lv. 2", TreasureRoomScript.GetInstance().treasureParts[0].levelLabel.text);
			Assert.Equal(FormatUtils.FormatNoDecimal(97), TreasureRoomScript.GetInstance().cubeLabel.text);

			// Without the cubes: the banner, nothing taken.
			Profile().setUserCoinExpo(1d);
			Deliver("TreasureRoom/Parts/Part1 OnUpgradeClick");
			Assert.Equal(2d, (double)item.getGameWeaponLevel());
			Assert.Equal(1d, (double)Profile().getUserCoinExpo());
			Assert.True(TreasureRoomScript.GetInstance().notEnoughBanner.gameObject.activeSelf);
			Deliver("TreasureRoom OnQuitNotEnoughBanner");
			Assert.False(TreasureRoomScript.GetInstance().notEnoughBanner.gameObject.activeSelf);
			NoErrors();

			GameProfile saved = Saved();
			Assert.Equal(2d, (double)saved.getUserItemLibrary()[1].getGameWeaponLevel());
			Assert.Equal(2d, (double)saved.getUserSettingMap()[146].getItemValue());
		}

		// The reward of ReBornScript: the reborn cubes, raised by the conversion effect and 5% per
		// time travel made.
		static double RebornReward() =>
			(double)FormulaUtils.GetRebornCube() * (double)FormulaUtils.GetCubeConversionAdditionalEffect()
			+ (double)FormulaUtils.GetRebornCube() * (1 + Setting(149) * 5 / 100);

		[Fact]
		public void TimeTravel_ResetsTheMissionAndAddsTheCubes()
		{
			// Mission 150 is a boss fight, which the start brings on with no next enemy queued.
			Start(150, cubes: 3, more: p => p.setUserCoins(5000d));
			Assert.True(BigUIScript.GetInstance().timeTravelButton.activeSelf);
			double reward = RebornReward();
			Assert.True(reward > 0);
			Deliver("BigUI ActivateTimeTravel");
			// The box shows the tiers with their multipliers (floats: 1.8 is 1.79999995), the reward
			// 150 × 1.8 and the diamond cost (300 below mission 200).
			ReBornScript box = GameObject.Find("RebornBox(Clone)").GetComponent<ReBornScript>();
			TextInputter labels = box.TI;
			Assert.Equal("140(x1.8)", box.TI2.TextItems[1].GetComponent<Text>().text);
			Assert.Equal("160(x2.3)", box.TI2.TextItems[3].GetComponent<Text>().text);
			Assert.Equal("270", labels.TextItems[12].GetComponent<Text>().text);
			Assert.Equal("300", labels.TextItems[21].GetComponent<Text>().text);
			Deliver("RebornBox(Clone) DecideToGo");
			NoErrors();
			Assert.Null(GameObject.Find("RebornBox(Clone)"));
			Assert.Equal(1d, (double)Profile().getUserCurrentMissionId());
			Assert.Equal(0d, (double)Profile().getUserCoins());
			Assert.Equal(1d, Setting(149));
			// The cubes land after the effect and the notice's flight.
			Deliver("wait 4");
			Assert.Equal(3 + reward, (double)Profile().getUserCoinExpo(), 6);
			NoErrors();

			// With diamonds: the cubes without the reset, for 300 + 50 per 100 missions above 100.
			Profile().setUserCurrentMissionId(300d);
			Profile().setUserDiamond(1000d);
			double cubes = Profile().getUserCoinExpo();
			reward = RebornReward();
			Deliver("BigUI ActivateTimeTravel");
			Deliver("RebornBox(Clone) DecideToGoWithDiamond");
			Deliver("wait 3");
			Assert.Equal(300d, (double)Profile().getUserCurrentMissionId());
			Assert.Equal(600d, (double)Profile().getUserDiamond());
			Assert.Equal(2d, Setting(149));
			Assert.Equal(cubes + reward, (double)Profile().getUserCoinExpo(), 6);
			NoErrors();
		}

		[Fact]
		public void TheStartsQuit_KeepsTheTimeTravelAndTheExitTime()
		{
			// The start as its own process: a time travel at mission 150, the hero page left open,
			// then the end of input, the quit, and the end of the process.
			UseDataFolder();
			StaticDataManager.BuildNewProfile("Ann", 1);
			Profile().setUserCurrentMissionId(150d);
			Profile().setUserLastExitTime(DateTime.Now.ToOADate());
			StaticDataManager.SaveGameProfile_Locally();
			DateTime started = DateTime.Now;
			var start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
			foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), folder, "2" }) start.ArgumentList.Add(arg);
			using (var run = System.Diagnostics.Process.Start(start)) {
				run.StandardInput.Write("wait 2\nBigUI ActivateTimeTravel\nRebornBox(Clone) DecideToGo\nwait 4\nBigUI UiCenter Hero\n");
				run.StandardInput.Close();
				string output = run.StandardOutput.ReadToEnd();
				run.WaitForExit();
				Assert.DoesNotContain("Error:", output);
			}
			Assert.True(StaticDataManager.LoadGameProfile_Locally());
			Assert.Equal(1d, (double)Profile().getUserCurrentMissionId());
			Assert.Equal(1d, Setting(149));
			Assert.True((double)Profile().getUserCoinExpo() > 0);
			Assert.True(DateTime.FromOADate(Profile().getUserLastExitTime()) > started);
		}

		/// <summary>The coins paid for the given time away (mission 50), read from a fresh start.</summary>
		double OfflineCoins(TimeSpan away)
		{
			Start(50, more: p => {
				p.setUserCoins(100d);
				// A helper hero, whose damage kills the enemies while away.
				p.getUserHeroMap()[1].setLevel(20d);
				p.setUserLastExitTime(DateTime.Now.Subtract(away).ToOADate());
			});
			NoErrors();
			Assert.NotNull(GameObject.Find("OfflineRewardBox(Clone)"));
			File.Delete(SaveFile());
			Deliver("OfflineReward GetCoin");
			Deliver("OfflineRewardBox(Clone) Exit");
			Assert.Null(GameObject.Find("OfflineRewardBox(Clone)"));
			NoErrors();
			return Profile().getUserCoins() - 100;
		}

		[Fact]
		public void OfflineReward_PaysTheTimeAwayAndStoresTheExitTime()
		{
			double coins = OfflineCoins(TimeSpan.FromHours(2));
			Assert.True(coins > 2.04);
			double exit = Profile().getUserLastExitTime();
			Assert.True(DateTime.Now.Subtract(DateTime.FromOADate(exit)).TotalSeconds < 10);
			GameProfile saved = Saved();
			Assert.Equal(exit, (double)saved.getUserLastExitTime(), 6);
			Assert.Equal(100 + coins, (double)saved.getUserCoins(), 3);
		}

		// The app quits while the offline bag is up: the game is saved, the old exit time kept.
		[Fact]
		public void QuitWithTheBagUncollected_SavesTheGameButNotTheExitTime()
		{
			double exit = DateTime.Now.AddHours(-2).ToOADate();
			Start(50, more: p => {
				p.getUserHeroMap()[1].setLevel(20d);
				p.setUserLastExitTime(exit);
			});
			Assert.True(OfflineRewardScript.GetInstance().IsShowingCoin());
			Profile().setUserCoins(12345d);
			File.Delete(SaveFile());
			Engine.SendToAll("OnApplicationQuit");
			GameProfile saved = Saved();
			Assert.Equal(12345d, (double)saved.getUserCoins());
			Assert.Equal(exit, (double)saved.getUserLastExitTime(), 6);
		}

		[Fact]
		public void ABossBeatenForTheFirstTime_PaysTheCoinsAndTheCurrenciesShown()
		{
			// Mission 200 is a boss, not yet beaten; the highest mission reached (setting 114) is 200.
			Start(200, cubes: 10, diamonds: 20, more: p => p.setUserCurrentMissionWave(0d));
			BattleManager.GetInstance().KillCurrentEnemyNow();
			Deliver("wait 10");
			Assert.Equal(201d, Setting(114));
			Assert.NotNull(GameObject.Find("NewBossReward(Clone)"));
			double coins = Profile().getUserCoins();
			Deliver("NewBossReward(Clone) GetReward");
			Deliver("wait 2");
			Assert.Equal(coins + FormulaUtils.GetCoinsValueForBoss(200), (double)Profile().getUserCoins(), 6);
			Assert.Equal(11d, (double)Profile().getUserCoinExpo());
			Assert.Equal(25d, (double)Profile().getUserDiamond());
			Assert.Null(GameObject.Find("NewBossReward(Clone)"));
			NoErrors();

			// A boss beaten again below the highest mission reached (after a time travel) opens no board.
			folder = TempFolder("treasure-tests-");
			Start(200, more: p => {
				p.setUserCurrentMissionWave(0d);
				StaticDataManager.setUserSettingMapValue(114, 300);
			});
			BattleManager.GetInstance().KillCurrentEnemyNow();
			Deliver("wait 10");
			Assert.Equal(201d, (double)Profile().getUserCurrentMissionId());
			Assert.Null(GameObject.Find("NewBossReward(Clone)"));
			Assert.Equal(300d, Setting(114));

			// Mission 20: the diamonds' icon shows (from mission 18), the cubes' not yet (24), so
			// the cube row hides and no cube is paid.
			folder = TempFolder("treasure-tests-");
			Start(20, diamonds: 20);
			BattleManager.GetInstance().KillCurrentEnemyNow();
			Deliver("wait 10");
			var board = GameObject.Find("NewBossReward(Clone)").GetComponent<FilmAdDrawScript>();
			Assert.True(board.Diamond.activeSelf);
			Assert.False(board.Cube.activeSelf);
			Deliver("NewBossReward(Clone) GetReward");
			Deliver("wait 2");
			Assert.Equal(25d, (double)Profile().getUserDiamond());
			Assert.Equal(0d, (double)Profile().getUserCoinExpo());
			NoErrors();
		}

		static ArchObjectScript Cell(int type) => UnityEngine.Object.FindObjectsOfType<ArchObjectScript>()
			.First(c => c.gameObject.activeInHierarchy && c.casheGA != null && c.casheGA.getGameAchievementType() == type);

		[Fact]
		public void Achievement_PaysTheDiamondsAndMovesToTheNextTier()
		{
			// Taps (setting 109): 600 of the first tier's 500; boss kills (111): none of 10.
			Start(100, more: p => StaticDataManager.setUserSettingMapValue(109, 600));
			Assert.Equal(1001, Profile().getUserAchievementMap()[109].getGameAchievementId());
			Deliver("BigUI UiCenter Archievement");
			Assert.Equal("Archievement", BigUIScript.GetInstance().GetCurrrentUI());
			Assert.True(Cell(109).LvUpBtn.interactable);
			Assert.False(Cell(111).LvUpBtn.interactable);
			File.Delete(SaveFile());
			Cell(109).GetGift();
			Cell(111).GetGift();
			Deliver("wait 2");
			Assert.Equal(5d, (double)Profile().getUserDiamond(), 2);
			Assert.Equal(1002, Profile().getUserAchievementMap()[109].getGameAchievementId());
			Assert.Equal(2001, Profile().getUserAchievementMap()[111].getGameAchievementId());
			Assert.False(Cell(109).LvUpBtn.interactable);
			Deliver("ArchMenu/ObjectList/ObjectListController Exit");
			Assert.Equal("None", BigUIScript.GetInstance().GetCurrrentUI());
			NoErrors();
			Assert.Equal(1002, Saved().getUserAchievementMap()[109].getGameAchievementId());
		}

		[Fact]
		public void MonsterCollection_ShowsTheCountAndPaysTheGoal()
		{
			// Ten kinds killed: the first goal of achievement 120.
			Start(100, more: p => {
				for (int kind = 1; kind <= 10; kind++) {
					UserSetting kills = new UserSetting();
					kills.setItemValue(3);
					p.getEnemyLibrary().Add(kind, kills);
				}
			});
			Deliver("BigUI UiCenter MonsterCollection");
			var collection = MonsterCollectionScript.GetInstance();
			Assert.NotNull(collection);
			Assert.StartsWith("10/", collection.collectMonsterLabel.text);
			Assert.EndsWith(": 10/10", collection.KilledText.text);
			Assert.True(collection.GetAchBtn.GetComponent<Button>().interactable);
			File.Delete(SaveFile());
			Deliver("MonsterCollection(Clone) GetAchievementRewrad");
			Deliver("wait 2");
			Assert.Equal(5d, (double)Profile().getUserDiamond(), 2);
			Assert.Equal(11002, Profile().getUserAchievementMap()[120].getGameAchievementId());
			Assert.False(collection.GetAchBtn.GetComponent<Button>().interactable);
			Assert.EndsWith(": 10/30", collection.KilledText.text);
			Deliver("MonCollController#1 ExitPage");
			Assert.Null(MonsterCollectionScript.GetInstance());
			NoErrors();
			Assert.Equal(11002, Saved().getUserAchievementMap()[120].getGameAchievementId());
		}

		[Fact]
		public void Rules_RoomsOpenAtMissions200_600_1000()
		{
			foreach (var (mission, open) in new[] { (199, 1), (200, 2), (599, 2), (600, 3), (999, 3), (1000, 4) }) {
				Start(mission);
				Deliver("BigUI OnClickBase");
				var room = TreasureRoomScript.GetInstance();
				GameObject[] buttons = { room.room2Button, room.room3Button, room.room4Button };
				for (int r = 2; r <= 4; r++)
					Assert.Equal(r <= open, buttons[r - 2].GetComponent<Button>().interactable);
				Assert.Equal(open >= 2 ? 1d : 0d, Setting(147));
				NoErrors();
			}
			// A room tile: locked, the notice; open, it enters the room.
			var tile = new GameObject("Tile").AddComponent<TreasureUnlockLevel>();
			tile.buildId = 2;
			tile.minimumStarLevelToUnlock = 99;
			tile.ShowUp(TreasureRoomScript.GetInstance());
			tile.OnTouchItselfForUnlock();
			Assert.EndsWith(GameText.getInstance().Common_Locked, TreasureRoomScript.GetInstance().notEnoughCubeLabel.text);
			tile.minimumStarLevelToUnlock = 0;
			tile.RefreshData();
			tile.OnTouchItselfForUnlock();
			Assert.Equal("Glory House", TreasureRoomScript.GetInstance().roomNameLabel.text);
		}

		[Fact]
		public void Rules_OfflineTimeIsCappedAtOneDay()
		{
			double twoDays = OfflineCoins(TimeSpan.FromDays(2));
			double threeDays = OfflineCoins(TimeSpan.FromDays(3));
			double oneHour = OfflineCoins(TimeSpan.FromHours(1));
			Assert.Equal(twoDays, threeDays, 3);
			Assert.True(oneHour < twoDays);
		}
	}
}
