using System;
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
	/// The tool-drop box, the tools bar's on-screen tools and the drops besides the kill
	/// coins (cubes, diamonds, idle coins): a saved game resumed by the scene set up as example/
	/// does, the taps delivered as input lines or the handler a click calls, the engine stepped, and
	/// the profile, the tool labels and the HUD read.
	/// </summary>
	[Collection("Engine")]
	public class ToolTests : GameTestBase
	{
		readonly ITestOutputHelper output;

		public ToolTests(ITestOutputHelper output) : base("tool-tests-") { this.output = output; }

		// A saved game (the girl) at the given mission, resumed by the start; the given settings
		// (tool levels 70x, charges 75x) are saved with it.
		void Start(int mission, params (int key, double value)[] settings) => ResumeSaved(p => {
			p.setUserCurrentMissionId(mission);
			foreach (var s in settings) StaticDataManager.setUserSettingMapValue(s.key, s.value);
		}, 3f);

		const string ToolsBar = "BigUI/BigUI_Canvas/ToolsUser/Tool";
		static ToolsUserScript Tool(int slot) => GameObject.Find("BigUI/BigUI_Canvas/ToolsUser").GetComponent<ChildRedirector>().GetObject(slot).GetComponent<ToolsUserScript>();
		static ToolDropScript Drop() => UnityEngine.Object.FindObjectOfType<ToolDropScript>();
		static double Hp() => double.Parse(PlayerHpBar.GetInstance().hpValueLabel.text.Split(' ')[0]);
		static double Kills() => Profile().getEnemyLibrary().Values.Sum(v => (double)v.getItemValue());
		static bool Effect(int type) => SpecialEffectTag.GetInstance().CheckIfHasEffect(type);
		static string CoinLabel() => GameObject.Find("BigUI/BigUI_Canvas/Coins/CoinLabel").GetComponent<TextMeshProUGUI>().text;

		[Fact]
		public void ToolDropBox_GivesAToolChargeAutoTapOrTheTheater()
		{
			Start(6);
			Assert.Equal("x0", Tool(0).amount.text);

			// A defeated enemy drops the bomb's box (EnemyModel.RunKO); the tap opens it, the bomb
			// flies to its slot of the tools bar and the box goes.
			PopUpBoardScript.CallToolsDrop(0);
			Assert.True(Drop().TheBox.activeSelf);
			Deliver("ToolDropScript#1 OnTouchDown");
			Deliver("wait 2");
			Assert.Null(Drop());
			Assert.Equal(1d, Setting(750));
			Assert.Equal("x1", Tool(0).amount.text);
			Assert.Equal(1d, Setting(113));

			// The auto-tap box: half a minute of taps by themselves, shown in the effects bar.
			double taps = Setting(109);
			PopUpBoardScript.CallToolsDrop(-2);
			Deliver("ToolDropScript#1 OnTouchDown");
			Deliver("wait 2");
			Assert.Null(Drop());
			Assert.True(Effect(9));
			Assert.InRange(Setting(201), 25, 30);
			Deliver("wait 2");
			Assert.True(Setting(109) > taps);

			// The offer box opens the theater.
			PopUpBoardScript.CallToolsDrop(6);
			Deliver("ToolDropScript#1 OnTouchDown");
			Deliver("wait 2");
			Assert.Null(Drop());
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<TheaterScript>());
			Assert.Equal(3d, Setting(113));
			// The screen's coin emitter stays the shared one the money bag throws through.
			Assert.Same(GameObject.Find("BigUI/BigUI_Canvas/CoinsEmitter2D").GetComponent<CoinsEmitterManager2D>(), CoinsEmitterManager2D.GetInstance());
			NoErrors();
		}

		[Fact]
		public void Rules_TheCoinBoxPaysItsAmount_AFullStackTakesNoMore()
		{
			Start(6, (750, 5), (702, 1), (752, 4));
			// The coin box pays what it was set up with (in 12 parts) into the coins and the HUD.
			PopUpBoardScript.CallToolsDrop(-1);
			Drop().Setup(-1, 1200);
			Deliver("ToolDropScript#1 OnTouchDown");
			Assert.Equal(1200d, (double)Profile().getUserCoins(), 6);
			Deliver("wait 1");
			Assert.Equal(FormatUtils.FormatDPS(Profile().getUserCoins()), CoinLabel());

			// A second box while one is up is not opened; the bomb's stack is full at level 1
			// (5 charges), so its box gives nothing more.
			PopUpBoardScript.CallToolsDrop(0);
			PopUpBoardScript.CallToolsDrop(1);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<ToolDropScript>());
			Deliver("ToolDropScript#1 OnTouchDown");
			Deliver("wait 2");
			Assert.Equal(5d, Setting(750));
			Assert.Equal(0d, Setting(751));
			Assert.Equal(Color.cyan, Tool(0).amount.color);
			// The money bag's stack at level 1 holds its own 10 charges.
			Deliver(ToolsBar + "3 GetNew 1");
			Assert.Equal(5d, Setting(752));
			Assert.Equal(Color.white, Tool(3).amount.color);
			NoErrors();
		}

		[Fact]
		public void OnScreenTools_UseAChargeAndStrikeThrowCoinsOrShield()
		{
			// Every tool at level 1 with three charges.
			Start(6, (703, 1), (704, 1), (705, 1), (750, 3), (751, 3), (752, 3), (753, 3), (754, 3), (755, 3));
			for (int slot = 0; slot < 6; slot++) {
				Assert.True(Tool(slot).gameObject.activeInHierarchy);
				Assert.Equal("x3", Tool(slot).amount.text);
			}
			OnScreenBomb bomb = BattleManager.GetInstance().onScreenBomb;
			OnScreenBomb gun = BattleManager.GetInstance().onScreenGun;

			// The bomb: a charge goes, the bomb comes on screen; held and let go, it strikes.
			double hp = Hp();
			Deliver(ToolsBar + "0 OnClickTools");
			Assert.Equal(2d, Setting(750));
			Assert.Equal("x2", Tool(0).amount.text);
			Assert.True(bomb.gameObject.activeSelf);
			// While it is up the other tools wait.
			Deliver(ToolsBar + "4 OnClickTools");
			Assert.Equal(3d, Setting(753));
			Deliver("OnScreenBomb OnLongPress");
			Deliver("wait 1");
			Assert.False(bomb.gameObject.activeSelf);
			Assert.True(Hp() < hp || Kills() > 0);
			Assert.True(OnScreenManager.GetInstance().IsAvailableNow());

			// The gun fires while it is held, for its time (8 s at level 1).
			double kills = Kills();
			double taps = Setting(109);
			hp = Hp();
			Deliver(ToolsBar + "1 OnClickTools");
			Assert.Equal(2d, Setting(751));
			Assert.True(gun.gameObject.activeSelf);
			Deliver("OnScreenGun OnLongPress");
			Assert.True(Setting(109) > taps);
			Assert.True(Hp() < hp || Kills() > kills);
			Deliver("wait 8");
			Assert.False(gun.gameObject.activeSelf);

			// The money bag throws coins into the profile and the HUD.
			double coins = Profile().getUserCoins();
			Deliver(ToolsBar + "3 OnClickTools");
			Deliver("wait 1");
			Assert.True(Profile().getUserCoins() > coins);
			Assert.Equal(FormatUtils.FormatDPS(Profile().getUserCoins()), CoinLabel());

			// The energy ball strikes at once; the drink shields the helpers and the food speeds
			// them up, each with its timer in the effects bar.
			kills = Kills();
			hp = Hp();
			Deliver(ToolsBar + "2 OnClickTools");
			Assert.True(Hp() < hp || Kills() > kills);
			Deliver(ToolsBar + "4 OnClickTools");
			Assert.True(Effect(10));
			Deliver(ToolsBar + "5 OnClickTools");
			Assert.True(Effect(11));
			for (int slot = 0; slot < 6; slot++) Assert.Equal("x2", Tool(slot).amount.text);
			Assert.Equal(new[] { 2d, 2d, 2d, 2d, 2d, 2d }, Enumerable.Range(750, 6).Select(k => Setting(k)));
			Assert.Equal(6d, Setting(118));

			// The bar closed masks every tool, opened unmasks them.
			SmallUIScript.GetInstance().CloseToolsUser();
			Assert.True(Tool(0).mask.activeSelf);
			SmallUIScript.GetInstance().OpenToolsUser();
			Assert.False(Tool(0).mask.activeSelf);
			NoErrors();
		}

		[Fact]
		public void Rules_NoChargeNoUse_TheBombGoesOffByItself()
		{
			Start(6, (750, 1));
			// Tools not bought (level 0) stay off the bar.
			Assert.False(Tool(2).gameObject.activeInHierarchy);
			Assert.True(Tool(0).gameObject.activeInHierarchy);
			Assert.True(Tool(1).mask.activeSelf);
			// The last charge masks the slot; with none left a tap does nothing.
			Deliver(ToolsBar + "0 OnClickTools");
			Assert.Equal(0d, Setting(750));
			Assert.True(Tool(0).mask.activeSelf);
			// Not held, the bomb goes off when its fuse (8 s) runs out.
			double hp = Hp();
			Deliver("wait 8");
			Assert.False(BattleManager.GetInstance().onScreenBomb.gameObject.activeSelf);
			Assert.True(Hp() < hp || Kills() > 0);
			Deliver(ToolsBar + "0 OnClickTools");
			Assert.False(BattleManager.GetInstance().onScreenBomb.gameObject.activeSelf);
			Assert.Equal(1d, Setting(118));
			NoErrors();
		}

		[Fact]
		public void CubesAndDiamonds_ReachTheProfileAndTheHud()
		{
			Start(6);
			// An enemy's cubes (EnemyModel.RunKO): the cube lands, flies to the cube icon, pops
			// "+ 3" and counts.
			CubeEmitterManager2D.GetInstance().Emit(1, 3);
			Assert.Equal(0d, (double)Profile().getUserCoinExpo());
			Deliver("wait 3");
			Assert.Equal(3d, (double)Profile().getUserCoinExpo());
			Assert.Equal(3d, Setting(138));
			Assert.Equal("+ 3", GameObject.Find("BigUI/BigUI_Canvas/CubeEmitter2D/CubeAddLabel").GetComponent<TextMeshProUGUI>().text);

			// Diamonds (a shattered bonus glass) are credited 1.5 s after they fly out.
			DiamondEmitterManager2D.GetInstance().EmitNoRandom(1, Vector3.zero, 2);
			Engine.Step(1f);
			Assert.Equal(0d, Math.Floor(Profile().getUserDiamond()));
			Deliver("wait 2");
			Assert.Equal(2d, Math.Floor(Profile().getUserDiamond()));
			Assert.Equal("2", GameObject.Find("BigUI/BigUI_Canvas/DiamondEmitter2D/Diamonds/DiamondLabel").GetComponent<TextMeshProUGUI>().text);
			NoErrors();
		}

		[Fact]
		public void IdleCoins_RunWhileTheWizardsAbilityIsOn_AlsoAfterARestart()
		{
			// Mission 60 (no kill in these seconds), the Wizard at level 9, coins to raise him; just
			// left (no offline reward box, which pauses the battle).
			ResumeSaved(p => {
				p.setUserLastExitTime(DateTime.Now.ToOADate());
				p.setUserCurrentMissionId(60);
				p.getUserHeroMap()[1].setLevel(1);
				p.getUserHeroMap()[FormulaUtils.HeroId_Wizard].setLevel(9);
				p.setUserCoins(1e6);
			}, 3f);
			double coins = Profile().getUserCoins();
			Deliver("wait 3");
			Assert.Equal(coins, (double)Profile().getUserCoins());

			// His tenth level gives his first star, which turns his ability (type 30, income each
			// second) on: MainCoinManager adds his share every second.
			Deliver("BigUI UiCenter Hero");
			HeroListControllerScript.GetInstance().myScroller.GetActiveCellView().Cast<HeroListObjectScript>()
				.First(r => r.GetHeroData().getCharacterId() == FormulaUtils.HeroId_Wizard).upLevel(1);
			Deliver("BigUI UiCenter None");
			double rate = FormulaUtils.GetCoinPerSecondGenerate();
			// Each second brings his ability's percent of his attack.
			GameCharacter wizard = Profile().getUserHeroMap()[FormulaUtils.HeroId_Wizard];
			Assert.Equal(wizard.getFinalAttackValue() * wizard.getSkillMap()[100].getGameComboEffect() / 100, rate, 6);
			coins = Profile().getUserCoins();
			Deliver("wait 3");
			double earned = (double)Profile().getUserCoins() - coins;
			// Whole payouts of the rate his new ability gives.
			Assert.InRange(earned / rate, 1.5, 3.5);
			Assert.Equal(Math.Round(earned / rate), earned / rate, 6);
			// The counter counts up to it before the next second's coins.
			Engine.Step(0.8f);
			Assert.Equal(FormatUtils.FormatDPS(coins + earned), CoinLabel());

			// Started again on the same folder, the coins come by themselves.
			Profile().setUserLastExitTime(DateTime.Now.ToOADate());
			Resave();
			Scene.SetUp(folder);
			Engine.Step(3f);
			coins = Profile().getUserCoins();
			Deliver("wait 3");
			Assert.InRange((double)Profile().getUserCoins() - coins, 2 * rate, 4 * rate);
			NoErrors();
		}
	}
}
