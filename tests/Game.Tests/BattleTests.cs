using System.Linq;
using AssemblyCSharp;
using DataObject;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	/// <summary>
	/// The battle: a saved game resumed by the scene set up as example/ does, the
	/// battle's taps delivered as input lines or the handler a click calls, the engine stepped, and
	/// the profile, the enemy's bar and the HUD read.
	/// </summary>
	[Collection("Engine")]
	public class BattleTests : GameTestBase
	{
		readonly ITestOutputHelper output;

		public BattleTests(ITestOutputHelper output) : base("battle-tests-") { this.output = output; }

		// A saved game (the girl) at the given mission, resumed by the start.
		void Start(int mission, double wave = 0) => ResumeSaved(p => {
			p.setUserCurrentMissionId(mission);
			p.setUserCurrentMissionWave(wave);
		}, 3f);

		static PlayerHpBar Bar() => PlayerHpBar.GetInstance();
		static string HpText() => Bar().hpValueLabel.text;

		// The HP the bar shows ("27 HP").
		static double Hp() => double.Parse(HpText().Split(' ')[0]);
		static double Kills() => Profile().getEnemyLibrary().Values.Sum(v => (double)v.getItemValue());
		static string[] Words() => UnityEngine.Object.FindObjectsOfType<ReuseDamageWord>()
			.Select(w => w.GetComponent<TextMeshPro>().text).ToArray();

		[Fact]
		public void TapAttack_DamagesKillsAndBringsTheNextEnemy()
		{
			// Mission 6: defeat 10 enemies.
			Start(6);
			double hp = Hp();
			Deliver("BigUI OnTapAttack");
			Assert.True(Hp() < hp);
			Assert.NotEmpty(Words());
			Assert.Equal(1d, Setting(109));

			// Tapping on until the enemy falls: the kill counts, the wave advances and a new enemy
			// with a full bar comes on.
			int taps = 1;
			while (Kills() == 0 && taps < 200) {
				BigUIScript.GetInstance().OnTapAttack();
				Engine.Step(0.2f);
				taps++;
			}
			Engine.Step(2f);
			Assert.Equal(1d, Kills());
			Assert.Equal((double)taps, Setting(109));
			Assert.Equal(1d, (double)Profile().getUserCurrentMissionWave());
			Assert.Equal(FormatUtils.FormatHP((double)Bar().GetTotalHp()) + " HP", HpText());
			Assert.True(Hp() > 0);
			NoErrors();
		}

		[Fact]
		public void LongPress_ChargesAndReleasesTheChargeAttack()
		{
			Start(6);
			double hp = Hp();
			// The press held two seconds fills the ring (1.5 s); the release strikes half a second
			// later.
			Deliver("TapAttackLongPress OnLongPress");
			Deliver("wait 1");
			Assert.True(UnityEngine.Object.FindObjectOfType<LongPressMovingBar>().isComplete);
			Deliver("TapAttackLongPress OnTouchExit");
			Assert.Contains(FormatUtils.FormatHP(100000), Words());
			Assert.True(Hp() < hp || Kills() == 1);
			NoErrors();
		}

		[Fact]
		public void ActiveSkill_StrikesCountsAndCoolsDown()
		{
			// Mission 6, the first skill learnt (its button shows).
			ResumeSaved(p => {
				p.setUserCurrentMissionId(6);
				p.getMainHeroMap()[1].getSkillMap()[1].setGameComboLevel(1);
			}, 3f);
			double hp = Hp();
			Deliver("BigUI OnSkillClick 1");
			// The super combo strikes, the skill counts, and its button cools down for the skill's
			// recharge time, kept in the profile.
			Assert.True(Hp() < hp || Kills() == 1);
			Assert.Equal(1d, Setting(124));
			Assert.Equal(1d, Setting(1002));
			CoolDownButton button = BigUIScript.GetInstance().skillButtons[0].GetComponent<CoolDownButton>();
			double recharge = FormulaUtils.GetSkillRechargeTime(1);
			Assert.Equal(recharge, (double)button.GetTotalCoolDownSec());
			Assert.False(button.targetButton.interactable);
			Deliver("wait 3");
			double left = Profile().getMainHeroMap()[1].getSkillMap()[1].getGameComboCoolDownSecond();
			Assert.InRange(left, recharge - 5, recharge - 1);
			// Taps work again after the combo.
			double taps = Setting(109);
			Deliver("BigUI OnTapAttack");
			Assert.Equal(taps + 1, Setting(109));

			BigUIScript.GetInstance().CdAllSkill();
			Assert.Equal(0d, (double)Profile().getMainHeroMap()[1].getSkillMap()[1].getGameComboCoolDownSecond());
			Assert.True(button.targetButton.interactable);
			NoErrors();
		}

		[Fact]
		public void HelperSkill_HitsWithItsEffect_WhichAnUpgradeRaises()
		{
			// Mission 60, whose enemy outlasts the strikes; the Archer hired, his strike (skill 3,
			// "Deals 100x damage" at level 1) learnt on the skill page.
			ResumeSaved(p => {
				p.setUserCurrentMissionId(60);
				p.getUserHeroMap()[1].setLevel(1);
			}, 3f);
			SkillControllerScript.GetInstance().Opening();
			var cell = SkillControllerScript.GetInstance().myScroller.GetActiveCellView().Cast<SkillObjectScript>()
				.First(c => c.GetSkillData().getGameComboId() == 3);
			cell.upLevel(1);
			cell.upLevel(1);
			// Ten hits deal the effect times the Archer's attack: a tenth each.
			double attack = (double)Profile().getUserHeroMap()[1].getFinalAttackValue() * SpecialEffectTag.totalHeroAttack;
			Deliver("BigUI OnSkillClick 3");
			Assert.Contains(FormatUtils.FormatHP(attack * 100 / 10), Words());
			// Level 2 raises the effect by its step (50).
			BigUIScript.GetInstance().CdAllSkill();
			cell.upLevel(1);
			Deliver("BigUI OnSkillClick 3");
			Assert.Contains(FormatUtils.FormatHP(attack * 150 / 10), Words());
			NoErrors();
		}

		static string Stage() => GameObject.Find("StageLabel").GetComponent<Text>().text;
		static bool CompleteShown() => MissionBoard.GetInstance().missionCompleteButton.gameObject.activeSelf;
		static string[] Backgrounds() => GameObject.Find("Background3D").transform.Cast<Transform>()
			.Select(t => t.name).Where(n => n.StartsWith("Region")).ToArray();
		static bool BossTimerShown() => Bar().countDownPart.activeSelf;
		static void TapUntilKilled()
		{
			double kills = Kills();
			for (int i = 0; i < 300 && Kills() == kills; i++) {
				BigUIScript.GetInstance().OnTapAttack();
				Engine.Step(0.1f);
			}
			Engine.Step(2f);
		}

		[Fact]
		public void KillsAdvanceTheMission_TheBossTimerFailsTheChallenge()
		{
			// Mission 9 (defeat 10 enemies) with 9 done: one more kill reaches it.
			Start(9, 9);
			Assert.False(CompleteShown());
			TapUntilKilled();
			Assert.Equal(10d, (double)Profile().getUserCurrentMissionWave());
			Assert.True(CompleteShown());

			// Collecting moves on to mission 10, a boss with a countdown.
			Deliver("MissionBoard OnCollectMission");
			Assert.Equal(10d, (double)Profile().getUserCurrentMissionId());
			Assert.Equal(0d, (double)Profile().getUserCurrentMissionWave());
			Assert.Equal("1", Stage());
			Assert.True(BossTimerShown());
			Assert.Equal(new[] { "Region1(Clone)" }, Backgrounds());

			// The countdown runs out: the challenge fails, plain enemies come back and the button
			// offers the boss again.
			Deliver("wait 50");
			Assert.False(BossTimerShown());
			Assert.True(CompleteShown());
			Assert.Equal(10d, (double)Profile().getUserCurrentMissionId());
			Deliver("MissionBoard OnCollectMission");
			Assert.True(BossTimerShown());

			// The boss falls: mission 11 opens in the next region, with its own background.
			// (a boss's fall plays for seven seconds.)
			BattleManager.GetInstance().KillCurrentEnemyNow();
			Deliver("wait 10");
			Assert.Equal(11d, (double)Profile().getUserCurrentMissionId());
			Assert.Equal("2", Stage());
			Assert.Equal(new[] { "Region2(Clone)" }, Backgrounds());
			NoErrors();
		}

		[Fact]
		public void CrushAndBonusGlassMissions_StartWithTheirItem_TapsBreakItAndMoveOn()
		{
			// Mission 25 crushes the titanium boxes (enemy 54), 35 the mithril ones (55), 45 breaks a
			// bonus glass box (56): each resumed game starts with its item, whose parts the taps break.
			foreach ((int mission, int item) in new[] { (25, 54), (35, 55), (45, 56) }) {
				folder = TempFolder("battle-tests-");
				Start(mission);
				EnemyModel target = BattleManager.GetInstance().GetMainBoss();
				Assert.NotNull(target);
				Assert.True(target.CheckIfCrushObject());
				Assert.Equal(item, (int)target.GetEnemyId());
				Assert.True(target.getCrueshItemsHP() > 0);
				for (int i = 0; i < 100 && Profile().getUserCurrentMissionId() == mission; i++) {
					BigUIScript.GetInstance().OnTapAttack();
					Engine.Step(0.1f);
				}
				Engine.Step(2f);
				// The broken item completes the mission, and the next one comes with a plain enemy.
				Assert.Equal(0d, (double)target.getCrueshItemsHP());
				Assert.Equal(mission + 1d, (double)Profile().getUserCurrentMissionId());
				Assert.Equal(0d, (double)Profile().getUserCurrentMissionWave());
				EnemyModel next = BattleManager.GetInstance().GetMainBoss();
				Assert.False(next.CheckIfCrushObject());
				Assert.True(next.gameObject.activeSelf && next.CheckIfNotKO());
				NoErrors();
			}
		}

		[Fact]
		public void KillDropsCoinsThatReachTheProfileAndTheHud()
		{
			Start(6);
			Assert.Equal(0d, (double)Profile().getUserCoins());
			TapUntilKilled();
			Deliver("wait 5");
			double coins = Profile().getUserCoins();
			Assert.True(coins > 0);
			Assert.Equal(FormatUtils.FormatDPS(coins), GameObject.Find("BigUI/BigUI_Canvas/Coins/CoinLabel").GetComponent<TextMeshProUGUI>().text);

			// Mission 55 is against the clock; its kill pays at least the enemy's coin value too.
			folder = TempFolder("battle-tests-");
			Start(55);
			BattleManager.GetInstance().KillCurrentEnemyNow();
			Deliver("wait 5");
			Assert.True(Profile().getUserCoins() >= FormulaUtils.GetCoinsValueForEnemy(55));
			NoErrors();
		}

		// Keeps the last co-op hit this game sent: an RPC to all reaches the sender's page too.
		class SentHits : MonoBehaviour
		{
			public string last;
			[RPC] void MultiPlayer_Attack(string hit) { last = hit; }
		}

		[Fact]
		public void CoopHit_GoesOutAsItsDamage_WhichTheOtherGameReadsBack()
		{
			Start(6);
			// The co-op page open, the network up (on a port the system picks).
			Deliver("BigUI UiCenter FriendMenu");
			MultiPlayer_OpenOrJoinRoom_Manager room = BigUIScript.GetInstance().GetMultiPlayerManager();
			SentHits sent = room.gameObject.AddComponent<SentHits>();
			Network.InitializeServer(4, 0, false);
			// A bomb's or gun's hit of 1,234.5 goes to the team as its damage, in full.
			BattleManager.GetInstance().ApplyDamageWithWord(1234.5, true, false);
			Engine.Step(2f);
			string[] hit = sent.last.Split('=');
			Assert.Equal(1234.5, double.Parse(hit[3]));
			// The other game (code bob1) reads it back: its enemy falls to it.
			double kills = Kills();
			room.MultiPlayer_Attack("bob1=Bob=" + hit[2] + "=" + hit[3]);
			Engine.Step(1f);
			Assert.True(Kills() > kills);
			NoErrors();
		}
	}
}
