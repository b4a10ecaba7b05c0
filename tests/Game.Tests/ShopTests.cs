using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using EnhancedUI.EnhancedScroller;
using Example;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The shop and what is paid for, from the start as example/ sets it up:
	/// the shop page's rows and the pop-up shops bought from with diamonds, the gender switch, the
	/// diamond packs, restore and the welcome pack through InAppPurchaseManager (the store
	/// stand-ins answer unpaid; only a test's own call switches one to paid, and back), and the
	/// theater's rewarded ad.
	/// </summary>
	[Collection("Engine")]
	public class ShopTests : GameTestBase
	{
		const string Prefix = "shop-tests-";

		public ShopTests() : base(Prefix) { }

		// The store answers unpaid again.
		public override void Dispose()
		{
			UnityPurchasing.AnswerPaid = false;
			base.Dispose();
		}

		static double Diamonds => Profile().getUserDiamond();

		// A started game (the new game's lines) moved to the mission with the diamonds, saved, and started
		// again from the save.
		void Start(double mission, double diamonds)
		{
			NewGame();
			Profile().setUserCurrentMissionId(mission);
			Profile().setUserDiamond(diamonds);
			Resave();
			Scene.SetUp(folder);
			Engine.Step(2f);
		}

		// The file the game saved last, read back by a fresh start.
		GameProfile Reloaded()
		{
			WaitForFile("savedGames");
			Scene.SetUp(folder);
			Engine.Step(1f);
			return Profile();
		}

		// The n-th active carrier of the component, as an input line `Type#n` finds it.
		static T Nth<T>(int n) where T : Component =>
			UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.activeInHierarchy).Select(c => c.gameObject).Distinct().ElementAt(n - 1).GetComponent<T>();

		static string NoticeText() => UnityEngine.Object.FindObjectOfType<NoticeBoxScript>().Content.text;

		// The shop page's rows (ShopObjectScript#1 is the row template): tools 1 to 13 are #2 to
		// #14, the packs 80 to 18000 diamonds #15 to #21, and the restore row #22.
		[Fact]
		public void ShopRows_BuyBoostsAndToolChargesWithDiamonds()
		{
			Start(30, 500);
			Deliver("BigUI UiCenter Shop");
			Assert.Equal(21, ShopControllerScript.GetInstance().myScroller.GetActiveCellView().Count);
			Assert.Equal(6d, (double)Nth<ShopObjectScript>(7).GetTool().getGameWeaponId());

			// Tool 6: 10 diamonds for 2 charges of setting 750, saved at once.
			double charges = Setting(750);
			File.Delete(SaveFile("savedGames"));
			Deliver("ShopObjectScript#7 upLevel");
			Assert.Equal(490d, Diamonds);
			Assert.Equal(charges + 2, Setting(750));
			GameProfile saved = Reloaded();
			Assert.Equal(490d, (double)saved.getUserDiamond());
			Assert.Equal(charges + 2, Setting(750));

			// Tool 1: 100 diamonds, the coin chest comes out.
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#2 upLevel");
			Assert.Equal(390d, Diamonds);
			Assert.True(BattleManager.GetInstance().ChestBoxAllPart.activeSelf);
			// A tap on the chest opens it: its coins burst out, then the game is saved and the
			// chest hides.
			double coins = Profile().getUserCoins();
			File.Delete(SaveFile("savedGames"));
			BattleManager.GetInstance().treasureBox.OnClick2DBox(Vector3.zero);
			Engine.Step(7f);
			Assert.True(Profile().getUserCoins() > coins);
			Assert.False(BattleManager.GetInstance().ChestBoxAllPart.activeSelf);
			WaitForFile("savedGames");

			// Tool 4: 40 diamonds, auto tap for 8 minutes (special effect 9).
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#5 upLevel");
			Assert.Equal(350d, Diamonds);
			Assert.True(SpecialEffectTag.GetInstance().CheckIfHasEffect(9));

			// Short of diamonds: nothing is taken, the diamond box opens with the pack that covers
			// the 45 missing (80) and the largest.
			Profile().setUserDiamond(5);
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#3 upLevel");
			Assert.Equal(5d, Diamonds);
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<PopDiamondScript>());
			Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<PopDiamondObject>().Length - 1);
			NoErrors();
		}

		// The pop-up shop's item page (BigUI's coin button): rows of three buttons.
		[Fact]
		public void PopShop_BuysItemsAndSwitchesPages()
		{
			Start(30, 200);
			Deliver("BigUI OnClickPlusCoin");
			PopShopScript shop = UnityEngine.Object.FindObjectOfType<PopShopScript>();
			List<EnhancedScrollerCellView> rows = shop.popShopController.myScroller.GetActiveCellView();
			Assert.Equal(5, rows.Count);
			// Row 2, column 2 is tool 5: charged 60.
			// A button is named by its path under the row (PopShopObject#1 is the rows' template); a
			// button that isn't there is an input error, and nothing is bought.
			Assert.StartsWith("input: ", Scene.Deliver("PopShopObject#3 upLevel Items/9"));
			Assert.Equal(200d, Diamonds);
			Deliver("PopShopObject#3 upLevel Items/1");
			Assert.Equal(140d, Diamonds);
			Assert.True(SpecialEffectTag.GetInstance().CheckIfHasEffect(9));
			Assert.Null(UnityEngine.Object.FindObjectOfType<PopShopScript>());

			// Tool 12, the bundle: 40 diamonds, 2 charges on each of the six tools, saved.
			Deliver("BigUI OnClickPlusCoin");
			shop = UnityEngine.Object.FindObjectOfType<PopShopScript>();
			rows = shop.popShopController.myScroller.GetActiveCellView();
			int[] tools = { 750, 751, 752, 753, 754, 755 };
			double[] before = tools.Select(Setting).ToArray();
			File.Delete(SaveFile("savedGames"));
			Deliver("PopShopObject#5 upLevel Items/2");
			Assert.Equal(100d, Diamonds);
			Assert.Equal(before.Select(v => v + 2), tools.Select(Setting));
			WaitForFile("savedGames");

			// The diamond page: the 7 packs and the restore button in rows of three.
			Deliver("PopShopScript#1 ChangePage Diamond");
			Assert.True(shop.Diamond_movable.activeSelf);
			Assert.False(shop.Item_movable.activeSelf);
			Assert.Equal(3, shop.popShopDiaController.myScroller.GetActiveCellView().Count);
			Deliver("PopShopScript#1 Exit");
			Assert.Null(UnityEngine.Object.FindObjectOfType<PopShopScript>());
			NoErrors();
		}

		[Fact]
		public void GenderSwitch_TakesDiamondsAndChangesTheModelAfterARestart()
		{
			Start(30, 200);
			Assert.Equal(1, Profile().getMainHeroMap()[1].getElementType());
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#14 upLevel");
			Assert.Equal(GameText.getInstance().langMap[4050037], NoticeText());
			Assert.Equal(200d, Diamonds);
			File.Delete(SaveFile("savedGames"));
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.Equal(0, Profile().getMainHeroMap()[1].getElementType());
			Assert.Equal(50d, Diamonds);
			// Then the offer to quit.
			Assert.Equal(GameText.getInstance().langMap[4050034], NoticeText());
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.True(Application.QuitCalled);

			GameProfile saved = Reloaded();
			Assert.Equal(0, saved.getMainHeroMap()[1].getElementType());
			Assert.Equal(50d, (double)saved.getUserDiamond());
			Assert.NotNull(GameObject.Find("Blade_Warrior_Main"));
			Assert.Null(GameObject.Find("Akane_phoenix"));
			NoErrors();
		}

		[Fact]
		public void DiamondPack_FromTheStartIsUnpaid()
		{
			Start(30, 10);
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#15 upLevel");
			Assert.Equal(10d, Diamonds);
			Assert.Equal(0d, Setting(GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased));
			Assert.Contains("Transaction Failed", NoticeText());
			NoErrors();
		}

		[Fact]
		public void DiamondPack_PaidInATest_CreditsThePackAndSetting137()
		{
			Start(30, 10);
			Deliver("BigUI UiCenter Shop");
			File.Delete(SaveFile("savedGames"));
			UnityPurchasing.AnswerPaid = true;
			try {
				Deliver("ShopObjectScript#16 upLevel");
			} finally {
				UnityPurchasing.AnswerPaid = false;
			}
			Assert.Equal(210d, Diamonds);
			Assert.Equal(200d, Setting(GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased));
			Assert.Equal(210d, (double)Reloaded().getUserDiamond());

			// From the "not enough diamonds" box: with 60 of tool 1's 100, its first row is the
			// 80 pack, which covers the 40 missing.
			Profile().setUserDiamond(60);
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#2 upLevel");
			UnityPurchasing.AnswerPaid = true;
			try {
				Deliver("PopDiamondObject#2 upLevel");
			} finally {
				UnityPurchasing.AnswerPaid = false;
			}
			Assert.Equal(140d, Diamonds);
			Assert.Equal(280d, Setting(GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased));
			NoErrors();
		}

		// On an iPhone the shop buys through InAppPurchase_IOS (StoreKit), verifies the receipt
		// and lets the diamonds fly to the HUD.
		[Fact]
		public void DiamondPack_OnIPhone_UnpaidThenPaidInATest()
		{
			Start(30, 10);
			Application.platform = RuntimePlatform.IPhonePlayer;
			// What Start does on an iPhone: load the store.
			UnityEngine.Object.FindObjectOfType<InAppPurchase_IOS>().init();
			Engine.Step(0.5f);
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#17 upLevel");
			Deliver("wait 2");
			Assert.Equal(10d, Diamonds);

			// A fresh start (the failed purchase leaves the request flag set until then).
			Scene.SetUp(folder);
			Engine.Step(1f);
			Application.platform = RuntimePlatform.IPhonePlayer;
			UnityEngine.Object.FindObjectOfType<InAppPurchase_IOS>().init();
			Engine.Step(0.5f);
			Deliver("BigUI UiCenter Shop");
			IOSInAppPurchaseManager.AnswerPaidForTests(true);
			try {
				Deliver("ShopObjectScript#17 upLevel");
			} finally {
				IOSInAppPurchaseManager.AnswerPaidForTests(false);
			}
			Deliver("wait 2");
			Assert.Equal(560d, Diamonds, 2);
			Assert.Equal(550d, Setting(GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased));
			NoErrors();
		}

		// Restore (the shop's last row): on a new install the store gives the welcome pack bought
		// on the same account again.
		[Fact]
		public void Restore_DeliversTheOwnedWelcomePackAgain()
		{
			Start(30, 0);
			UnityPurchasing.AnswerPaid = true;
			try {
				InAppPurchaseManager.GetInstance().InAppPurchaseRequest(8, 500, 3.99, Vector3.zero);
			} finally {
				UnityPurchasing.AnswerPaid = false;
			}
			Assert.Equal(1d, Setting(GameKey.UserSettingMapItem.InAppPurchase_WelcomePack));
			// A new install: another data folder.
			folder = TempFolder(Prefix);
			Start(30, 0);
			Assert.Equal(0d, Setting(GameKey.UserSettingMapItem.InAppPurchase_WelcomePack));
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#22 upLevel");
			Assert.Equal(1d, Setting(GameKey.UserSettingMapItem.InAppPurchase_WelcomePack));
			Assert.True(Diamonds >= 500);
			Assert.True(Profile().getMainHeroMap()[1].getWeaponMap()[(int)Type_MainWeapon.LIGHT_SWORD].getGameWeaponLevel() >= 1);
			NoErrors();
		}

		// On an iPhone a restore with nothing bought gives nothing.
		[Fact]
		public void Restore_OnIPhoneWithNothingBought_GivesNothing()
		{
			Start(30, 20);
			Application.platform = RuntimePlatform.IPhonePlayer;
			UnityEngine.Object.FindObjectOfType<InAppPurchase_IOS>().init();
			Engine.Step(0.5f);
			Deliver("BigUI UiCenter Shop");
			Deliver("ShopObjectScript#22 upLevel");
			Deliver("wait 2");
			Assert.Equal(20d, Diamonds);
			NoErrors();
		}

		// The welcome pack shows after a time travel (not the first round) above mission 1.
		void StartAfterTimeTravel(double diamonds)
		{
			Start(30, diamonds);
			StaticDataManager.setUserSettingMapValue(GameKey.UserSettingMapItem.Game_TimeTravelRound, 1);
			Resave();
			Scene.SetUp(folder);
			Engine.Step(2f);
		}

		[Fact]
		public void WelcomePack_SevenDayOffer_UnpaidFromTheStart_PaidInATest()
		{
			StartAfterTimeTravel(20);
			Assert.NotNull(WelcomePack.GetInstance());
			DateTime end = DateTime.Parse(PlayerPrefs.GetString("WelcomePack_End"));
			Assert.InRange((end - DateTime.Now).TotalDays, 6.9, 7.0);

			Deliver("WelcomePack#1 BuyWelcomeBox");
			Assert.Equal(20d, Diamonds);
			Assert.Equal(0d, Setting(GameKey.UserSettingMapItem.InAppPurchase_WelcomePack));
			Assert.Contains("Transaction Failed", NoticeText());
			Assert.NotNull(WelcomePack.GetInstance());

			File.Delete(SaveFile("savedGames"));
			UnityPurchasing.AnswerPaid = true;
			try {
				Deliver("WelcomePack#1 BuyWelcomeBox");
			} finally {
				UnityPurchasing.AnswerPaid = false;
			}
			Assert.Equal(520d, Diamonds);
			Assert.Equal(1d, Setting(GameKey.UserSettingMapItem.InAppPurchase_WelcomePack));
			Assert.Equal(1d, (double)Profile().getMainHeroMap()[1].getWeaponMap()[(int)Type_MainWeapon.LIGHT_SWORD].getGameWeaponLevel());
			Assert.Null(WelcomePack.GetInstance());
			Assert.Null(UnityEngine.Object.FindObjectOfType<WelcomePack>());

			// Bought: the next start shows it no more.
			GameProfile saved = Reloaded();
			Engine.Step(1f);
			Assert.Equal(520d, (double)saved.getUserDiamond());
			Assert.Null(UnityEngine.Object.FindObjectOfType<WelcomePack>());
			NoErrors();
		}

		[Fact]
		public void WelcomePack_EndsWhenItsSevenDaysArePast()
		{
			StartAfterTimeTravel(0);
			Assert.NotNull(WelcomePack.GetInstance());
			PlayerPrefs.SetString("WelcomePack_End", DateTime.Now.AddMinutes(-1).ToString());
			PlayerPrefs.Save();

			Scene.SetUp(folder);
			Engine.Step(2f);
			Assert.Null(UnityEngine.Object.FindObjectOfType<WelcomePack>());
			Assert.False(PlayerPrefs.HasKey("WelcomePack_End"));
			NoErrors();
		}

		// The theater: the ad is watched behind the curtain, then the reward flies to the HUD.
		void WatchAd()
		{
			Deliver("BigUI PressMovieClip");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<TheaterScript>());
			Deliver("TheaterScript#1 OpenCinema");
			Deliver("wait 1");
		}

		static string Today => DateTime.Now.ToString("yyyyMMdd");

		[Fact]
		public void Theater_FinishedAdGivesCoinsOrDiamondsAndCountsTheDay()
		{
			Start(30, 0);
			// The button waits hidden for its countdown, which the start's focus begins (180 s on a new day).
			Assert.False(BigUIScript.GetInstance().movieClipButton.activeSelf);
			Deliver("wait 180");
			Assert.True(BigUIScript.GetInstance().movieClipButton.activeSelf);
			PlayerPrefs.SetString("MOVIE_CLIP_TIME", Today);
			PlayerPrefs.SetInt("NO_OF_MOVIE_TODAY", 3);
			double coins = Profile().getUserCoins();
			double reward = 20 * FormulaUtils.GetCoinsValueForAdsBonusBox(Profile().getUserCurrentMissionId());

			WatchAd();
			TheaterScript theater = UnityEngine.Object.FindObjectOfType<TheaterScript>();
			Assert.True(theater.Confirm_btn.activeSelf);
			Assert.Equal(1d, Setting((int)Type_OtherUserInfo.WatchAds_Finish));
			Deliver("TheaterScript#1 GetReward");
			Deliver("wait 2");

			bool gotCoins = Profile().getUserCoins() >= coins + reward - 0.5;
			bool gotDiamonds = Diamonds == 5d;
			Assert.True(gotCoins ^ gotDiamonds, "coins " + (double)Profile().getUserCoins() + " diamonds " + Diamonds);
			Assert.Equal(4, PlayerPrefs.GetInt("NO_OF_MOVIE_TODAY"));
			Assert.Null(UnityEngine.Object.FindObjectOfType<TheaterScript>());
			NoErrors();
		}

		[Fact]
		public void Theater_SkippedOrFailedAdGivesNothing()
		{
			Start(30, 0);
			foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed }) {
				Advertisement.NextResult = result;
				double coins = Profile().getUserCoins();
				WatchAd();
				TheaterScript theater = UnityEngine.Object.FindObjectOfType<TheaterScript>();
				Assert.False(theater.Confirm_btn.activeSelf);
				Assert.Equal(0d, Setting((int)Type_OtherUserInfo.WatchAds_Finish));
				Deliver("TheaterScript#1 exit");
				Deliver("wait 1");
				Assert.Null(UnityEngine.Object.FindObjectOfType<TheaterScript>());
				Assert.Equal(coins, (double)Profile().getUserCoins());
				Assert.Equal(0d, Diamonds);
			}
			NoErrors();
		}

		// The day's limit: after 15 ads the count stays.
		[Fact]
		public void Theater_DayLimitOf15()
		{
			Start(30, 0);
			PlayerPrefs.SetString("MOVIE_CLIP_TIME", Today);
			PlayerPrefs.SetInt("NO_OF_MOVIE_TODAY", 15);
			WatchAd();
			Deliver("TheaterScript#1 GetReward");
			Deliver("wait 2");
			Assert.Equal(15, PlayerPrefs.GetInt("NO_OF_MOVIE_TODAY"));
			NoErrors();
		}

		// Mission 18, the shop tutorial: every item row has its name, and the auto tap (tool 3)
		// shows and is free.
		[Fact]
		public void Rules_Mission18_TheAutoTapIsFree()
		{
			Start(18, 100);
			Deliver("BigUI UiCenter Shop");
			for (int row = 2; row <= 14; row++) {
				Assert.NotEmpty(Nth<ShopObjectScript>(row).TI.TextItems[0].GetComponent<Text>().text);
			}
			Assert.Equal(GameText.getInstance().Mission_FreeForFirstTime, Nth<ShopObjectScript>(4).TI.TextItems[6].GetComponent<Text>().text);
			Deliver("ShopObjectScript#4 upLevel");
			Assert.Equal(100d, Diamonds);
			Assert.True(SpecialEffectTag.GetInstance().CheckIfHasEffect(9));
			NoErrors();
		}

		// Prices: each row takes its own price and nothing when short (tool 13 then offers
		// nothing at all).
		[Fact]
		public void Rules_ShopRows_TakeTheirOwnPriceAndNothingWhenShort()
		{
			Start(30, 1000);
			Deliver("BigUI UiCenter Shop");
			int[] settings = { 750, 751, 755, 752, 753, 754 };
			for (int tool = 6; tool <= 11; tool++) {
				double before = Diamonds, charges = Setting(settings[tool - 6]);
				Deliver("ShopObjectScript#" + (tool + 1) + " upLevel");
				Assert.Equal(before - 10, Diamonds);
				Assert.Equal(charges + 2, Setting(settings[tool - 6]));
			}
			double left = Diamonds;
			Deliver("ShopObjectScript#13 upLevel");
			Assert.Equal(left - 40, Diamonds);

			Profile().setUserDiamond(100);
			Deliver("ShopObjectScript#14 upLevel");
			Assert.Null(UnityEngine.Object.FindObjectOfType<NoticeBoxScript>());
			Assert.Null(UnityEngine.Object.FindObjectOfType<PopDiamondScript>());
			Assert.Equal(100d, Diamonds);
			NoErrors();
		}
	}
}
