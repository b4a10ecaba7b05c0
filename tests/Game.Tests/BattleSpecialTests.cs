using System;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The battle's special parts: the flying angel chest, reviving helpers, the
	/// devil challenge, the super-boss and star panels, element and daily missions. A saved game is
	/// resumed by the scene set up as example/ does, the taps are delivered as input lines or the
	/// handler a click calls, the engine is stepped, and the profile, the views and labels are read.
	/// </summary>
	[Collection("Engine")]
	public class BattleSpecialTests : GameTestBase
	{
		public BattleSpecialTests() : base("battle-special-tests-") { }

		// A saved game (the girl) at the given mission, resumed by the start; change edits the new
		// profile before it is saved.
		void Start(int mission, Action<GameProfile> change = null) => ResumeSaved(p => {
			p.setUserCurrentMissionId(mission);
			change?.Invoke(p);
		}, 3f);

		static FlyingTreasureAngel Angel() => FlyingAngelCarrier.GetInstance().angel;

		[Fact]
		public void AngelChest_FliesInAndATapBurstsCoins()
		{
			Start(6);
			var battle = BattleManager.GetInstance();
			Assert.False(Angel().gameObject.activeSelf);
			// The first angel comes 500 s into the battle.
			Engine.Step(501f);
			Assert.True(battle.isAnyAngelShowing);
			Assert.True(Angel().gameObject.activeInHierarchy);

			double coins = Profile().getUserCoins();
			Deliver("AngelHitBox OnTouch");
			Deliver("wait 3");
			Assert.Equal(1d, Setting(113));
			Assert.True(Profile().getUserCoins() > coins);
			Assert.False(Angel().gameObject.activeSelf);
			Assert.False(battle.isAnyAngelShowing);
			NoErrors();
		}

		[Fact]
		public void LevelTwoChest_AsksForAnAdAndGivesItsPrize()
		{
			// Mission 21 (past the shop tab): a level 2 chest offers coins or diamonds for an ad.
			Start(21);
			BattleManager.GetInstance().LanuchAngelIfReady(true);
			Engine.Step(1f);
			Angel().InitOutlook(2);
			double coins = Profile().getUserCoins(), diamonds = Profile().getUserDiamond();
			Deliver("AngelHitBox OnTouch");
			Deliver("wait 1");
			Assert.NotNull(GameObject.Find("NoticeBox(Clone)"));
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.True(Profile().getUserCoins() > coins || Profile().getUserDiamond() == diamonds + 5);
			Assert.Equal(1d, Setting(113));
			Assert.False(BattleManager.GetInstance().isAnyAngelShowing);
			Assert.False(Angel().gameObject.activeSelf);

			// Declined, the next chest gives nothing.
			BattleManager.GetInstance().LanuchAngelIfReady(true);
			Engine.Step(1f);
			Angel().isCollected = false;
			Angel().InitOutlook(2);
			coins = Profile().getUserCoins();
			diamonds = Profile().getUserDiamond();
			Deliver("AngelHitBox OnTouch");
			Deliver("wait 1");
			Deliver("NoticeBoxScript#1 Cancel");
			Assert.Equal(coins, (double)Profile().getUserCoins());
			Assert.Equal(diamonds, (double)Profile().getUserDiamond());
			Assert.False(BattleManager.GetInstance().isAnyAngelShowing);
			NoErrors();
		}

		// Helper 1 at level 1, fallen with the given seconds left before it gets up by itself.
		static Action<GameProfile> FallenHelper(double secondsLeft, double diamonds) => p => {
			p.getUserHeroMap()[1].setLevel(1);
			p.getUserHeroMap()[1].setHp(UnbiasedTime.Instance.Now().AddSeconds(secondsLeft).ToOADate());
			p.setUserDiamond(diamonds);
		};

		static HeroHelper Helper1() => HeroHelperManager.GetInstance().helperModels[0];

		[Fact]
		public void ReviveDeadHelper_WithDiamonds()
		{
			Start(6, FallenHelper(600, 100));
			Assert.True(Helper1().CheckIfDead());
			Assert.False(HeroHelperManager.GetInstance().heroGameObjects[0].activeSelf);
			GraveStoneScript grave = UnityEngine.Object.FindObjectsOfType<GraveStoneScript>().Single();

			Deliver("CharacterHelpers CallKillBox");
			Assert.NotNull(GameObject.Find("HeroKillBox(Clone)"));
			// 600 s left: 20 diamonds, 30 % off.
			string cost = GameObject.Find("HeroKillBox(Clone)/Labels/Cost").GetComponent<Text>().text;
			Assert.True(cost == "13" || cost == "14", cost);
			Deliver("HeroKillBoxScript#1 ReviveNow");
			Assert.False(Helper1().CheckIfDead());
			Assert.True(HeroHelperManager.GetInstance().heroGameObjects[0].activeSelf);
			Assert.False(grave.gameObject.activeSelf);
			double diamonds = Profile().getUserDiamond();
			Assert.True(diamonds == 86 || diamonds == 87, "diamonds " + diamonds);
			Assert.Null(GameObject.Find("HeroKillBox(Clone)"));
			NoErrors();
		}

		[Fact]
		public void NotEnoughDiamonds_OpensTheDiamondBoxAndKeepsTheHeroDown()
		{
			Start(6, FallenHelper(600, 3));
			Deliver("CharacterHelpers CallKillBox");
			Deliver("HeroKillBoxScript#1 ReviveNow");
			Assert.True(Helper1().CheckIfDead());
			Assert.Equal(3d, (double)Profile().getUserDiamond());
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<PopDiamondController>());
			NoErrors();
		}

		[Fact]
		public void AdRevivesOneHelper_AndTheTimerRevivesByItself()
		{
			Start(6, FallenHelper(600, 0));
			Deliver("CharacterHelpers CallKillBox");
			Deliver("HeroKillBoxScript#1 SeeAds");
			Engine.Step(1f);
			Assert.False(Helper1().CheckIfDead());
			Assert.Equal(0d, (double)Profile().getUserDiamond());

			// The gravestone's timer: 5 s left, and the helper is up again after them.
			Start(6, FallenHelper(5, 0));
			Assert.True(Helper1().CheckIfDead());
			Engine.Step(6f);
			Assert.Equal(0d, (double)Profile().getUserHeroMap()[1].getHp());
			Assert.True(HeroHelperManager.GetInstance().heroGameObjects[0].activeSelf);

			// The revived hero's box: its confirm puts the hero on and closes.
			HeroHelperManager.GetInstance().CallReiveBox(Profile().getUserHeroMap()[1]);
			Engine.Step(1f);
			Assert.Equal("Lv.", GameObject.Find("HeroReiveBox(Clone)/Labels/Level").GetComponent<Text>().text.Substring(0, 3));
			Deliver("HeroReiveBoxScript#1 ReviveNow");
			Assert.Null(GameObject.Find("HeroReiveBox(Clone)"));
			Assert.False(Helper1().CheckIfDead());
			NoErrors();
		}

		[Fact]
		public void Devil_CountdownFightAndReschedule()
		{
			Start(21);
			DevilReady devil = DevilReady.GetInstance();
			// The start schedules the first devil 8 h ahead: the deadline goes into userRemark,
			// the button waits.
			Assert.InRange((DateTime.Parse(Profile().getUserRemark()) - DateTime.Now).TotalHours, 7.9, 8.1);
			Assert.Equal(1, PlayerPrefs.GetInt("HAS_NEW_DEVIL"));
			Assert.Equal("Lv.1", devil.levelText.text);
			Engine.Step(0.5f);
			Assert.False(devil.DevilButton.enabled);
			Assert.True(devil.TimeBar.activeSelf);
			// The debug hook brings the deadline to a second from now.
			devil.TestBattleNow();
			Engine.Step(2f);
			Assert.True(devil.DevilButton.enabled);
			Assert.True(devil.warningIcon.gameObject.activeSelf);

			// The fight: the devil boss of level 1.
			Deliver("BigUI GoToDevil");
			Assert.Equal(1, MissionBoard.GetInstance().IsChallengeDevil());
			Assert.Equal((int)MissionBoard.ConditionType.ChallengeGod, MissionBoard.GetInstance().GetCurrentMissionType());
			// The entrance (the banner and the camera's flight round the devil) holds the fight
			// for some 13 s.
			Deliver("wait 14");
			// Won (a hit beyond its hp): the win counts (setting 170), the regular mission comes
			// back and schedules the next devil, one level up.
			BattleManager.GetInstance().ApplyDamageWithWord(1e300, false, false);
			Deliver("wait 3");
			// The devil's fall plays for seven seconds before the regular mission comes back.
			Assert.Equal(1, MissionBoard.GetInstance().IsChallengeDevil());
			Deliver("wait 5");
			Assert.Equal(1d, Setting((int)Type_OtherUserInfo.FightBossNowCount));
			Assert.Equal(0, MissionBoard.GetInstance().IsChallengeDevil());
			Assert.Equal(21d, (double)Profile().getUserCurrentMissionId());
			Assert.InRange((DateTime.Parse(Profile().getUserRemark()) - DateTime.Now).TotalHours, 7.9, 8.1);
			Assert.Equal("Lv.2", devil.levelText.text);

			// Lost: the warning goes.
			devil.TestBattleNow();
			Engine.Step(2f);
			Deliver("BigUI GoToDevil");
			Deliver("wait 14");
			MissionBoard.GetInstance().OnFailedChallenge();
			Assert.Equal(0, PlayerPrefs.GetInt("HAS_NEW_DEVIL"));
			Assert.False(devil.warningIcon.gameObject.activeSelf);
			Assert.Equal(0, MissionBoard.GetInstance().IsChallengeDevil());
			NoErrors();
		}

		[Fact]
		public void SuperBossInfo_OpensWithTheMissionsBossAndCloses()
		{
			Start(21);
			BigUIScript.GetInstance().UiCenter("SuperBossInfo");
			Engine.Step(1f);
			Assert.Equal("SuperBossInfo", BigUIScript.GetInstance().GetCurrrentUI());
			var labels = UnityEngine.Object.FindObjectOfType<SuperBossInfoScript>().TI;
			Assert.Equal("21", labels.TextItems[0].GetComponent<Text>().text);
			// Mission 21 is in region 4, whose boss is character 10 (Enemy_Name 9): its name in EnemyDatabase.
			Assert.Equal(EnemyDatabase.getInstance().getEnemyMap()[10].getCharacterDisplayName(), labels.TextItems[1].GetComponent<Text>().text);
			Assert.Equal("4", labels.TextItems[2].GetComponent<Text>().text);

			BigUIScript.GetInstance().UiCenter("None");
			Engine.Step(1f);
			Assert.Null(UnityEngine.Object.FindObjectOfType<SuperBossInfoScript>());
			Assert.True(HeroHelperManager.GetInstance().gameObject.activeSelf);
			NoErrors();
		}

		[Fact]
		public void ElementMission_ChosenFromTheListFoughtAndItsProgressShown()
		{
			Start(6, p => p.setUserCurrentMissionWave(4));
			// At mission 6 only the first event is open: its row, no progress yet.
			Deliver("BigUI UiCenter ElementStage");
			Assert.Equal("0", ElementRowLabel(1));
			Assert.Equal("input: no active object ElementStageRow#2", Scene.Deliver("ElementStageRow#2 OnTap"));
			Deliver("ElementStageRow#1 OnTap");
			Assert.Equal("None", BigUIScript.GetInstance().GetCurrrentUI());
			Assert.Equal((int)MissionBoard.ConditionType.ElementMission, MissionBoard.GetInstance().GetCurrentMissionType());
			Assert.Equal(0d, (double)Profile().getUserCurrentMissionWave());
			// Ten enemies, then back to the regular mission and its progress.
			for (int kill = 0; kill < 12; kill++) {
				BattleManager.GetInstance().ApplyDamageWithWord(1e300, false, false);
				Engine.Step(3f);
			}
			Assert.Equal((int)MissionBoard.ConditionType.KillEnemy, MissionBoard.GetInstance().GetCurrentMissionType());
			Assert.Equal(6d, (double)Profile().getUserCurrentMissionId());
			Assert.Equal(6d, (double)Profile().getUserCurrentMissionWave());
			Deliver("BigUI UiCenter ElementStage");
			Assert.Equal("10", ElementRowLabel(1));
			NoErrors();

			// Chosen while a crush mission's box (no animator) is up, the box fades and the event starts.
			folder = TempFolder("battle-special-tests-");
			Start(25);
			Assert.True(BattleManager.GetInstance().GetMainBoss().CheckIfCrushObject());
			Deliver("BigUI UiCenter ElementStage");
			Deliver("ElementStageRow#1 OnTap");
			Assert.Equal((int)MissionBoard.ConditionType.ElementMission, MissionBoard.GetInstance().GetCurrentMissionType());
			Assert.False(BattleManager.GetInstance().GetMainBoss().CheckIfCrushObject());
			NoErrors();
		}

		static string ElementRowLabel(int row) =>
			UnityEngine.Object.FindObjectsOfType<ElementStageRow>().Where(r => r.gameObject.activeInHierarchy)
				.ElementAt(row - 1).TI.TextItems[1].GetComponent<Text>().text;

		[Fact]
		public void QuestDone_GivesItsStarsInTheBoxAndThePanelKeepsThem()
		{
			// Mission 10's boss ends the quest of missions 1-10.
			Start(10, p => p.setUserCurrentMissionWave(0d));
			System.IO.File.Delete(SaveFile());
			BattleManager.GetInstance().KillCurrentEnemyNow();
			Deliver("wait 10");
			var box = UnityEngine.Object.FindObjectOfType<QuestCompleteBoxScript>();
			Assert.True(box.Star.All(star => star.activeSelf));
			Deliver("QuestCompleteBoxScript#1 Exit");
			Deliver("wait 2");
			Assert.Null(UnityEngine.Object.FindObjectOfType<QuestCompleteBoxScript>());

			Deliver("BigUI UiCenter StarProgress");
			var panel = UnityEngine.Object.FindObjectOfType<QuestProgressScript>();
			Assert.Equal("3", panel.TI.TextItems[0].GetComponent<Text>().text);
			Assert.Equal("11", panel.TI.TextItems[1].GetComponent<Text>().text);
			Assert.Equal(3, panel.stars.Count(star => star.activeSelf));
			NoErrors();
			Assert.Equal(3, (int)Saved().getMissionStars()[10].getGameMissionStar());
		}

		[Fact]
		public void DailyCounters_KillsAndAds()
		{
			Start(6);
			BattleManager.GetInstance().ApplyDamageWithWord(1e300, false, false);
			Engine.Step(3f);
			Assert.Equal(1d, Setting((int)DAILY_MISSION.TOTAL_KILL));
			AdsManager.GetInstance().ShowAds_Reward_Video(ok => { });
			Engine.Step(1f);
			Assert.Equal(1d, Setting((int)DAILY_MISSION.WATCH_ADS));
			NoErrors();
		}
	}
}
