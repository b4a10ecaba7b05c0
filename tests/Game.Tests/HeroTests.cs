/*
 * Tests for heroes, skills, gear, display names and super tools. Each test starts a game through
 * the base class's input lines (or resumes a saved profile), then sets coins and diamonds in the
 * running profile. It opens HUD pages with "BigUI UiCenter" lines, reaches rows through the
 * scrollers' active cell views and calls the handlers their buttons call. It then checks the
 * profile, the user setting map, labels and, where a save is awaited or the scene is set up again,
 * the save file. The engine and its managers are singletons, so the order of calls matters: the
 * game must start before the profile is edited, and Dispose resets the engine between tests.
 */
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
	/// Heroes, skills, customisation and super tools: a new game started as
	/// example/ does, the HUD's pages opened by input lines, and the rows the pages build through
	/// the scroller tapped by the handlers their buttons call.
	/// </summary>
	[Collection("Engine")]
	public class HeroTests : GameTestBase
	{
		/// <summary>
		/// The prefix names this test's temp data folder under the run's folder.
		/// </summary>
		public HeroTests() : base("hero-tests-") { }

		// The new game's input lines, then the given coins and diamonds.
		void NewGame(double coins, double diamonds = 0)
		{
			// The first save has already been awaited here, so the coins and diamonds below live
			// only in memory until the next save.
			base.NewGame();
			Profile().setUserCoins(coins);
			Profile().setUserDiamond(diamonds);
		}

		// The new game moved on to the given mission, saved and run again (past the tutorial's pages).
		void Resume(double mission)
		{
			// The mission is set before Resave so that the scene set up again loads the moved
			// mission from the file; two seconds of frames let the databases load.
			Profile().setUserCurrentMissionId(mission);
			Resave();
			Scene.SetUp(folder);
			Engine.Step(2f);
		}

		/// <summary>
		/// Only valid once the Hero page is open; the tests use row 0 as the main hero and row 1 as
		/// the first helper, and the cast throws if the cell is of another type.
		/// </summary>
		static HeroListObjectScript HeroRow(int row) =>
			(HeroListObjectScript)HeroListControllerScript.GetInstance().myScroller.GetActiveCellView()[row];

		[Fact]
		public void UiCenter_OpensAndClosesEachPage()
		{
			NewGame(0);
			// Mission 60 lies past the tutorial's pages, so the HUD pages open without them.
			Resume(60);
			var bigUI = BigUIScript.GetInstance();
			GameObject heroMenu = bigUI.HeroMenu;
			Assert.False(heroMenu.activeSelf);

			Deliver("BigUI UiCenter Hero");
			Assert.Equal("Hero", bigUI.GetCurrrentUI());
			Assert.True(heroMenu.activeSelf);
			// The page slides in to x -567; the precision argument compares the values rounded to
			// one decimal place.
			Assert.Equal(-567f, heroMenu.GetComponent<RectTransform>().anchoredPosition.x, 1);
			// The same page again closes it: it slides out and turns off.
			Deliver("BigUI UiCenter Hero");
			Assert.Equal("None", bigUI.GetCurrrentUI());
			Assert.False(heroMenu.activeSelf);

			foreach (string page in new[] { "Ooparts", "Shop", "Archievement", "WeaponBoard", "MonsterCollection", "StarProgress", "HiFriend", "SuperBossInfo", "OptionMenu", "FriendMenu", "Tournament" }) {
				Deliver("BigUI UiCenter " + page);
				// Tournament is not checked against GetCurrrentUI, but "UiCenter None" must still
				// leave the current UI at "None".
				if (page != "Tournament") Assert.Equal(page, bigUI.GetCurrrentUI());
				Deliver("BigUI UiCenter None");
				Assert.Equal("None", bigUI.GetCurrrentUI());
			}
			// The super tool panel slides back off screen (x 1000).
			Assert.Equal(1000f, bigUI.OopartsMenu.GetComponent<RectTransform>().anchoredPosition.x, 1);
			// Closing the weapon board removes its clone from the scene.
			Assert.Null(GameObject.Find("HeroWeaponBoard(Clone)"));
			NoErrors();
		}

		[Fact]
		public void ChangeMenu1_SwitchesTheSideListsFromMission34()
		{
			NewGame(0);
			// Before mission 34 a notice says when the lists open, and they stay.
			Deliver("BigUI ChangeMenu1");
			Assert.True(SmallUIScript.GetInstance().IsFirstList());
			// Mission 41 is past 34, so from here each ChangeMenu1 call flips between the first
			// and second side list.
			Resume(41);
			Deliver("BigUI ChangeMenu1");
			Assert.False(SmallUIScript.GetInstance().IsFirstList());
			Deliver("BigUI ChangeMenu1");
			Assert.True(SmallUIScript.GetInstance().IsFirstList());
			NoErrors();
		}

		[Fact]
		public void NoticeBox_ConfirmRunsTheActionAndCancelDoesNot()
		{
			NewGame(0);
			int confirmed = 0;
			// The callback counts confirmations; half a second of frames lets the box appear, and
			// Single fails unless exactly one box exists.
			PopUpBoardScript.CallNoticeBox("title", "content", () => confirmed++);
			Engine.Step(0.5f);
			var box = UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>().Single();
			box.Confirm();
			Engine.Step(1f);
			Assert.Equal(1, confirmed);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>());

			PopUpBoardScript.CallNoticeBox("title", "content", () => confirmed++);
			Engine.Step(0.5f);
			UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>().Single().Cancel();
			Engine.Step(1f);
			// Cancel leaves the count at 1, so the action ran only on Confirm; in both cases the
			// box is gone after a second of frames.
			Assert.Equal(1, confirmed);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<NoticeBoxScript>());
			NoErrors();
		}

		[Fact]
		public void LevelUpTheMainHero_ByOneTenFiftyAndMax()
		{
			// Ten million coins cover the 1, 10 and 50 level steps and still leave enough for the
			// max loop.
			NewGame(1e7);
			Deliver("BigUI UiCenter Hero");
			HeroListObjectScript row = HeroRow(0);
			GameCharacter hero = Profile().getMainHeroMap()[1];
			string attackBefore = BigUIScript.GetInstance().dmgLabel.GetComponent<Text>().text;

			double level = (double)hero.getLevel(), coins = (double)Profile().getUserCoins();
			double cost = (double)hero.getCostOfNextLevel();
			// With the default add value this buys one level at getCostOfNextLevel; the label and
			// the attack label must change too.
			row.upLevel_pre();
			Engine.Step(1f);
			Assert.Equal(level + 1, (double)hero.getLevel());
			Assert.Equal(coins - cost, (double)Profile().getUserCoins(), 3);
			Assert.Equal("Lv." + (int)(level + 1), row.level_Label.text);
			Assert.NotEqual(attackBefore, BigUIScript.GetInstance().dmgLabel.GetComponent<Text>().text);
			// The main hero (character id 0) levels up on the open page; no helper comes on.
			Assert.Equal("Hero", BigUIScript.GetInstance().GetCurrrentUI());
			Assert.DoesNotContain(HeroHelperManager.GetInstance().heroGameObjects, model => model.activeSelf);

			// ChangeAddValue moves the row's batch to 10; the cost label (text item 2) must show
			// getCostOfNext10Level in the no-sign format.
			HeroListControllerScript.GetInstance().ChangeAddValue();
			level = (double)hero.getLevel(); coins = (double)Profile().getUserCoins();
			cost = (double)hero.getCostOfNext10Level();
			Assert.Equal(FormatUtils.FormatCostNoSign(cost), row.TI.TextItems[2].GetComponent<Text>().text);
			row.upLevel_pre();
			Assert.Equal(level + 10, (double)hero.getLevel());
			Assert.Equal(coins - cost, (double)Profile().getUserCoins(), 3);

			// The next step buys 50 levels at the price getCostOfNext100Level reports.
			HeroListControllerScript.GetInstance().ChangeAddValue();
			level = (double)hero.getLevel(); coins = (double)Profile().getUserCoins();
			cost = (double)hero.getCostOfNext100Level();
			row.upLevel_pre();
			Assert.Equal(level + 50, (double)hero.getLevel());
			Assert.Equal(coins - cost, (double)Profile().getUserCoins(), 3);

			// Max: level after level while the coins last.
			level = (double)hero.getLevel();
			// An argument of -1 is max: levels are bought while the coins cover the next one, so
			// afterwards the coins are below the next price and never negative.
			row.upLevel(-1);
			Assert.True((double)hero.getLevel() > level);
			Assert.True((double)Profile().getUserCoins() < (double)hero.getCostOfNextLevel());
			Assert.True((double)Profile().getUserCoins() >= 0);
			NoErrors();
		}

		[Fact]
		public void NotEnoughCoins_ChangesNothing()
		{
			NewGame(0);
			Deliver("BigUI UiCenter Hero");
			GameCharacter hero = Profile().getMainHeroMap()[1];
			// One coin short of a single level, so no handler below can buy anything.
			Profile().setUserCoins((double)hero.getCostOfNextLevel() - 1);
			double level = (double)hero.getLevel(), coins = (double)Profile().getUserCoins();
			// The upgrade counter in the settings map must not move either.
			double upgrades = Setting(MapBasicSetting.TotalCharacterUgrade);
			// Press then release, as the button does, then the 10 and 50 batches called directly.
			HeroRow(0).upLevel_down();
			HeroRow(0).upLevel_pre();
			HeroRow(0).upLevel(10);
			HeroRow(0).upLevel(50);
			Engine.Step(1f);
			Assert.Equal(level, (double)hero.getLevel());
			Assert.Equal(coins, (double)Profile().getUserCoins());
			Assert.Equal(upgrades, Setting(MapBasicSetting.TotalCharacterUgrade));
			NoErrors();
		}

		// Each level of a batch out of reach, and of max, is bought at its own price: the main hero's
		// row (×10, ×50) and a helper's (max).
		[Fact]
		public void BatchOutOfReachAndMax_BuyEachLevelAtItsOwnPrice()
		{
			NewGame(0);
			Deliver("BigUI UiCenter Hero");
			GameCharacter hero = Profile().getMainHeroMap()[1];
			foreach (int batch in new[] { 10, 50 }) {
				// Coins for the batch at the next level's price, which rises level by level.
				double level = (double)hero.getLevel(), left = batch * (double)hero.getCostOfNextLevel() + 1;
				Profile().setUserCoins(left);
				int levels = 0;
				while (left >= (double)FormulaUtils.MainHero_NextLevelUpCost(hero, levels))
					left -= (double)FormulaUtils.MainHero_NextLevelUpCost(hero, levels++);
				HeroRow(0).upLevel(batch);
				// The batch is bought in part, not refused: at least one level and fewer than the
				// whole batch.
				Assert.InRange(levels, 1, batch - 1);
				Assert.Equal(level + levels, (double)hero.getLevel());
				Assert.Equal(left, (double)Profile().getUserCoins(), 6);
			}
			HeroListObjectScript helperRow = HeroRow(1);
			GameCharacter helper = helperRow.GetHeroData();
			// RefreshHeroCost brings the helper's cached price in line with the level set by hand
			// before the costs are summed.
			helper.setLevel(5);
			FormulaUtils.RefreshHeroCost(helper);
			double coins = 0;
			// The coins are exactly the next ten levels' prices, so max must end at level 15 with
			// zero coins.
			for (int i = 0; i < 10; i++) coins += (double)FormulaUtils.Hero_NextLevelUpCost(helper, i);
			Profile().setUserCoins(coins);
			helperRow.upLevel(-1);
			Assert.Equal(15d, (double)helper.getLevel());
			Assert.Equal(0d, (double)Profile().getUserCoins(), 6);
			NoErrors();
		}

		[Fact]
		public void HeroStatus_GearAndSkillUpgradesTakeTheCoins()
		{
			NewGame(1e12);
			Deliver("BigUI UiCenter Hero");
			// Unlock the first helper (row 1) and raise it past the needed levels.
			HeroListObjectScript helperRow = HeroRow(1);
			// Levelling the helper's row once hires it; the level is then raised by hand to 60 so
			// that gear and skill upgrades are allowed.
			helperRow.upLevel_pre();
			Engine.Step(1f);
			GameCharacter helper = helperRow.GetHeroData();
			Assert.True((double)helper.getLevel() >= 1);
			helper.setLevel(60);
			// The status panel opens on the row's HeroInfo; a second of frames lets it build.
			helperRow.OpenHeroStatus();
			Engine.Step(1f);
			var status = helperRow.HeroInfo.GetComponent<HeroStatusScript>();

			double coins = (double)Profile().getUserCoins();
			double bowLevel = (double)helper.getWeaponMap()[1].getGameWeaponLevel();
			// The bow's next level is looked up by character id and current level plus one in the
			// stable gear map.
			GameWeapon next = HeroStableEqDataBase.getInstance().getStableEqMap()[helper.getCharacterId()][(int)bowLevel + 1];
			// The price is the hero's level price at the level given by that entry's next-level
			// add value, times 5.
			double cost = (double)FormulaUtils.Hero_NextLevelUpCostByLevel(helper, (ObscuredDouble)(int)(double)next.getGameWeaponNextLevelAddValueE1()) * 5;
			status.StableEqUpLv(1);
			// Read back through the user hero map, so the change must reach the profile and not
			// only the copy the row holds.
			Assert.Equal(bowLevel + 1, (double)Profile().getUserHeroMap()[helper.getCharacterId()].getWeaponMap()[1].getGameWeaponLevel());
			Assert.Equal(coins - cost, (double)Profile().getUserCoins(), 3);

			coins = (double)Profile().getUserCoins();
			double skillLevel = (double)helper.getSkillMap()[2].getGameComboLevel();
			// The skill's next step comes from the stable skill map by character id, page 1 and
			// level plus one.
			GameCombo step = HeroStableEqDataBase.getInstance().getStableSkillMap()[helper.getCharacterId()][1][(int)skillLevel + 1];
			// The price is the level price at the step's base effect time, times the step's effect
			// time.
			cost = (double)FormulaUtils.Hero_NextLevelUpCostByLevel(helper, (int)(double)step.getGameBaseComboEffectTime()) * (double)step.getGameComboEffectTime();
			status.StableSkillUpLv(1);
			Assert.Equal(skillLevel + 1, (double)Profile().getUserHeroMap()[helper.getCharacterId()].getSkillMap()[2].getGameComboLevel());
			Assert.Equal(coins - cost, (double)Profile().getUserCoins(), 3);

			// Not enough coins: nothing changes.
			Profile().setUserCoins(0);
			status.StableEqUpLv(1);
			status.StableSkillUpLv(1);
			Assert.Equal(bowLevel + 1, (double)helper.getWeaponMap()[1].getGameWeaponLevel());
			Assert.Equal(skillLevel + 1, (double)helper.getSkillMap()[2].getGameComboLevel());
			Assert.Equal(0d, (double)Profile().getUserCoins());
			NoErrors();
		}

		[Fact]
		public void LearnASkill_CountsShowsItsButtonAndItsEffectGrows()
		{
			NewGame(1e9);
			Profile().getUserHeroMap()[1].setLevel(1);   // the Archer hired
			var controller = SkillControllerScript.GetInstance();
			// Opening fills the skill scroller; cell 0 is the main hero's first active skill.
			controller.Opening();
			// A new game's skills are not learnt (level -1) and no skill button shows.
			var cell = (SkillObjectScript)controller.myScroller.GetActiveCellView()[0];
			GameObject button = BigUIScript.GetInstance().countDownButtons[0];
			Assert.Equal(-1d, (double)cell.GetSkillData().getGameComboLevel());
			Assert.DoesNotContain(BigUIScript.GetInstance().countDownButtons, b => b.activeSelf);
			double coins = (double)Profile().getUserCoins();
			double cost = (double)FormulaUtils.Hero_SkillNextLevelUpCost(cell.GetSkillData(), false);
			// Learnt: setting 127 counts it, its button shows, and it costs the skill's cost.
			cell.upLevel(1);
			Engine.Step(1f);
			Assert.Equal(0d, (double)Profile().getMainHeroMap()[1].getSkillMap()[1].getGameComboLevel());
			Assert.Equal(1d, Setting(127));
			Assert.True(button.activeSelf);
			Assert.Equal(coins - cost, (double)Profile().getUserCoins(), 3);
			// Each level up raises the effect the label gives by the skill's step (30).
			cell.upLevel(1);
			// Level 1 reads 180x and level 2 210x, 30 more per level; setting 127 stays 1, as it
			// counts learnt skills, not levels.
			Assert.Equal("Deals 180x damage", cell.TI.TextItems[4].GetComponent<Text>().text);
			cell.upLevel(1);
			Assert.Equal("Deals 210x damage", cell.TI.TextItems[4].GetComponent<Text>().text);
			Assert.Equal(1d, Setting(127));
			// The skill strikes with the power its page gives.
			BigUIScript.GetInstance().OnSkillClick(1);
			// The skill strikes with the 210 its label gives at level 2.
			Assert.Equal(210d, (double)BattleManager.GetInstance().GetMainHero().GetCurrentPower());

			// The passive page: the Archer's support, counted in setting 128 when learnt.
			controller.ChangeSkillPage(false);
			var passive = (SkillObjectScript)controller.myScroller.GetActiveCellView()[0];
			passive.upLevel(1);
			Assert.StartsWith("Archer support", passive.TI.TextItems[0].GetComponent<Text>().text);
			Assert.Equal(1d, Setting(128));

			// Not enough coins: nothing changes.
			double short1 = (double)FormulaUtils.Hero_SkillNextLevelUpCost(cell.GetSkillData(), false) - 1;
			Profile().setUserCoins(short1);
			cell.upLevel_down();
			cell.upLevel(1);
			Assert.Equal(2d, (double)Profile().getMainHeroMap()[1].getSkillMap()[1].getGameComboLevel());
			Assert.Equal(short1, (double)Profile().getUserCoins());
			NoErrors();
		}

		// A later helper's passive (the Ghost's) has a base and a step, and raises the helper's own
		// damage for its effect time once each cool-down.
		[Fact]
		public void HelperPassive_RaisesItsDamageForItsEffectTime()
		{
			// The saved profile hires the Ghost at level 1 with a 40 second cool-down on its
			// skill, and the exit time is set to now.
			ResumeSaved(p => {
				p.setUserLastExitTime(DateTime.Now.ToOADate());
				p.getUserHeroMap()[FormulaUtils.HeroId_Ghost].setLevel(1);
				p.getUserHeroMap()[FormulaUtils.HeroId_Ghost].getSkillMap()[1].setGameComboCoolDownSecond(40);
			}, 2f);
			var controller = SkillControllerScript.GetInstance();
			controller.Opening();
			controller.ChangeSkillPage(false);
			// The passive page's Ghost row is found by combo id, not by position.
			var row = controller.myScroller.GetActiveCellView().Cast<SkillObjectScript>().First(r => r.GetSkillData().getGameComboId() == FormulaUtils.HeroId_Ghost);
			for (int i = 0; i < 3; i++) row.upLevel(1);   // learnt, level 1, level 2
			Assert.Equal("Raises this hero's damage by 12%", row.TI.TextItems[4].GetComponent<Text>().text);
			// The helper models are indexed by hero id minus one.
			HeroHelper ghost = HeroHelperManager.GetInstance().helperModels[FormulaUtils.HeroId_Ghost - 1];
			// 41 seconds passes the 40 second cool-down, so the boost is 1.12, the label's 12%;
			// after 31 more seconds the effect has ended and the boost is back to 1.
			Engine.Step(41f);
			Assert.Equal(1.12, (double)ghost.GetAttackBoost(), 6);
			Engine.Step(31f);
			Assert.Equal(1d, (double)ghost.GetAttackBoost());
			NoErrors();
		}

		// Every helper hired: the active list ends at the skill of the last skill button (8), which
		// is learnt like the first.
		[Fact]
		public void EveryHelperHired_TheActiveListEndsAtTheLastButton()
		{
			NewGame(1e9);
			// Level 1 for every hero in the user map hires them all, so the active list holds
			// every helper's skill.
			foreach (GameCharacter hero in Profile().getUserHeroMap().Values) hero.setLevel(1);
			var controller = SkillControllerScript.GetInstance();
			controller.Opening();
			var last = (SkillObjectScript)controller.myScroller.GetActiveCellView().Last();
			GameObject[] buttons = BigUIScript.GetInstance().countDownButtons;
			// The last cell's combo id equals the number of skill buttons, so it maps to the last
			// button.
			Assert.Equal(buttons.Length, last.GetSkillData().getGameComboId());
			last.upLevel(1);
			Engine.Step(1f);
			Assert.True(buttons[buttons.Length - 1].activeSelf);
			NoErrors();
		}

		[Fact]
		public void EquipAnOwnedItem_SavesItsId()
		{
			NewGame(0);
			Deliver("BigUI UiCenter WeaponBoard");
			Assert.NotNull(WeaponBoardScript.GetWeaponBoard());
			// The Hat page's rows are the active EquipListObjectItem objects that carry weapon
			// data.
			Deliver("ObjectListController ChangePage Hat");
			var items = UnityEngine.Object.FindObjectsOfType<EquipListObjectItem>()
				.Where(i => i.gameObject.activeInHierarchy && i.GetWeaponData() != null).ToList();
			Assert.NotEmpty(items);
			// Own a second hat, then wear it.
			EquipListObjectItem item = items.First(i => i.GetWeaponData().getGameWeaponId() % 1000 != 0);
			item.GetWeaponData().setGameWeaponLevel(1);
			// The old save file is deleted so that WaitForFile waits for the save the press
			// starts.
			File.Delete(SaveFile("savedGames"));
			item.OnPressItem();
			WaitForFile("savedGames");
			long id = item.GetWeaponData().getGameWeaponId();
			// Weapon map slot 3 of the main hero holds the worn hat.
			Assert.Equal(id, Profile().getMainHeroMap()[1].getWeaponMap()[3].getGameWeaponId());

			// Setting the scene up again reloads the saved profile; the hat must still be worn and
			// shown on the model.
			Scene.SetUp(folder);
			Engine.Step(1f);
			Assert.Equal(id, Profile().getMainHeroMap()[1].getWeaponMap()[3].getGameWeaponId());
			// The hero model wears it from the start (hats by id minus one).
			Assert.True(BattleManager.GetInstance().GetMainHero().hatsSystem[id % 1000 - 1].activeSelf);
			NoErrors();
		}

		/// <summary>
		/// The first main weapon the predicate accepts, with its key as a long; First throws if
		/// none matches.
		/// </summary>
		static (long id, GameWeapon weapon) MainWeapon(Func<GameWeapon, bool> which) =>
			HeroCharacterDatabase.getInstatnce().GetMainWeapon().Where(p => which(p.Value)).Select(p => ((long)p.Key, p.Value)).First();

		[Fact]
		public void UnlockWithDiamonds_TakesThemAndCountsTheSlot()
		{
			NewGame(0, 5000);
			Deliver("BigUI UiCenter WeaponBoard");
			var board = WeaponBoardScript.GetWeaponBoard();
			var (id, data) = MainWeapon(w => (double)w.getGameWeaponPurchaseDiamond() > 0);
			GameWeapon owned = Profile().getMainHeroMap()[1].getWeaponMap()[(int)id];
			var item = UnityEngine.Object.FindObjectsOfType<EquipListObjectItem>().First(i => i.GetWeaponData() != null);
			// The board is loaded with the unlock as its button would load it: kind 3 here, the
			// diamond price and the item; the next test uses 2 and 1 for the level and stage
			// locks.
			board.UpdateUnlock(3, (int)(double)data.getGameWeaponPurchaseDiamond(), id, item);
			board.UnlockClick();
			Engine.Step(1f);
			Assert.Equal(1d, (double)owned.getGameWeaponLevel());
			Assert.Equal(5000 - (double)data.getGameWeaponPurchaseDiamond(), (double)Profile().getUserDiamond());
			// The slot counter, setting 130 plus the weapon's apply-to value, must equal the
			// number of unlocked main weapons for that value.
			Assert.Equal((double)FormulaUtils.GetTotalUnlockedMainWeapon(data.getGameWeaponApplyTo()), Setting(130 + data.getGameWeaponApplyTo()));
			Assert.True(Setting(130 + data.getGameWeaponApplyTo()) >= 1);
			// Owned already: no second charge.
			board.UnlockClick();
			Assert.Equal(5000 - (double)data.getGameWeaponPurchaseDiamond(), (double)Profile().getUserDiamond());
			NoErrors();
		}

		[Fact]
		public void LockedByLevelOrStage_GivesTheNotice()
		{
			NewGame(0, 0);
			Deliver("BigUI UiCenter WeaponBoard");
			var board = WeaponBoardScript.GetWeaponBoard();
			var item = UnityEngine.Object.FindObjectsOfType<EquipListObjectItem>().First(i => i.GetWeaponData() != null);
			var notices = ShortNoticeWordManager.GetInstance();

			var (diamondId, _) = MainWeapon(w => (double)w.getGameWeaponPurchaseDiamond() > 0);
			// A price of 1 with no diamonds; the notice is found among the notice manager's texts,
			// inactive ones included.
			board.UpdateUnlock(3, 1, diamondId, item);
			board.UnlockClick();
			Assert.Contains(notices.GetComponentsInChildren<Text>(true), t => t.text == GameText.getInstance().Common_Diamond_Not_enough);
			Assert.Equal(0d, (double)Profile().getMainHeroMap()[1].getWeaponMap()[(int)diamondId].getGameWeaponLevel());

			// A weapon with no diamond price whose unlock level is above the main hero's level.
			var (levelId, _) = MainWeapon(w => (double)w.getGameWeaponPurchaseDiamond() <= 0 && (double)w.getGameWeaponUnlockLv() > (double)Profile().getMainHeroMap()[1].getLevel());
			board.UpdateUnlock(2, 1, levelId, item);
			board.UnlockClick();
			Assert.Contains(notices.GetComponentsInChildren<Text>(true), t => t.text == GameText.getInstance().Common_LV_Not_enough);
			Assert.Equal(0d, (double)Profile().getMainHeroMap()[1].getWeaponMap()[(int)levelId].getGameWeaponLevel());

			// A weapon with neither a diamond price nor a level lock whose unlock stage is above
			// setting 114.
			var (stageId, _) = MainWeapon(w => (double)w.getGameWeaponPurchaseDiamond() <= 0 && (double)w.getGameWeaponUnlockLv() <= 0 && (double)w.getGameWeaponUnlockStage() > Setting(114));
			board.UpdateUnlock(1, 1, stageId, item);
			board.UnlockClick();
			Assert.Contains(notices.GetComponentsInChildren<Text>(true), t => t.text == GameText.getInstance().Common_Stage_Not_enough);
			Assert.Equal(0d, (double)Profile().getMainHeroMap()[1].getWeaponMap()[(int)stageId].getGameWeaponLevel());
			NoErrors();
		}

		[Fact]
		public void ChangeTheDisplayName_IsSaved()
		{
			NewGame(0);
			Deliver("BigUI UiCenter WeaponBoard");
			var equip = EquipControllerScript.GetInstance();
			Deliver("ObjectListController OpenNameInput");
			equip.inputTM.text = "Rin";
			// Cancel must leave the display name as it was, even with "Rin" in the input.
			Deliver("ObjectListController CancelChangeName");
			Assert.NotEqual("Rin", Profile().getUserDisplayName());

			File.Delete(SaveFile("savedGames"));
			Deliver("ObjectListController OpenNameInput");
			// Confirm takes the text still in the input field from before the cancel.
			Deliver("ObjectListController ConfirmChangeName");
			Assert.Equal("Rin", Profile().getUserDisplayName());
			Assert.Equal("Rin", equip.Info.GetComponent<TextInputter>().TextItems[0].GetComponent<Text>().text);
			WaitForFile("savedGames");

			// Setting the scene up again from the folder proves the name was saved, not only set
			// in memory.
			Scene.SetUp(folder);
			Engine.Step(1f);
			Assert.Equal("Rin", Profile().getUserDisplayName());
			NoErrors();
		}

		[Fact]
		public void UpgradeASuperTool_TakesCoinsAndDiamonds()
		{
			NewGame(1e9, 1000);
			// The bomb (700) at its top level, 51.
			StaticDataManager.setUserSettingMapValue(700, 51);
			Deliver("BigUI UiCenter Ooparts");
			var info = UnityEngine.Object.FindObjectOfType<DropOffInfo>();
			// Row 0 (the bomb) is pressed when the list opens, with no coin price; pick the gun
			// (701), whose coin price shows.
			Assert.False(info.info_DR.GetObject(3).activeSelf);
			var gunRow = (DropOffObjectScript)DropOffController.GetInstance().myScroller.GetActiveCellView()[1];
			gunRow.PressDown();
			Assert.True(info.info_DR.GetObject(3).activeSelf);
			double level = Setting(701), coins = (double)Profile().getUserCoins(), diamonds = (double)Profile().getUserDiamond();
			// Both prices are taken at the level before the upgrade.
			int cost = (int)FormulaUtils.Tool_GetUpgradeCost(701, (int)level);
			int diamondCost = (int)FormulaUtils.Tool_GetUpgradeDiamond(701, (int)level);
			info.upLevel();
			Engine.Step(1f);
			Assert.Equal(level + 1, Setting(701));
			Assert.Equal(coins - cost, (double)Profile().getUserCoins());
			Assert.Equal(diamonds - diamondCost, (double)Profile().getUserDiamond());
			// Setting 117 must equal the sum of the positive levels in settings 700 to 705.
			double sum = Enumerable.Range(700, 6).Select(Setting).Where(v => v > 0).Sum();
			Assert.Equal(sum, Setting(117));
			string capacity = info.info_TI.TextItems[8].GetComponent<Text>().text;
			// The capacity label ends with the tool's maximum capacity at its new level.
			Assert.EndsWith("/" + (int)FormulaUtils.Tool_GetMaxCapacity(701, Setting(701)), capacity);

			// Not enough coins: nothing changes.
			Profile().setUserCoins(0);
			level = Setting(701);
			// RefreshCoin lets the panel see the zero coins before the press and release.
			info.RefreshCoin();
			info.upLevel_down();
			info.upLevel();
			Assert.Equal(level, Setting(701));
			Assert.Equal(0d, (double)Profile().getUserCoins());
			NoErrors();
		}
	}
}
