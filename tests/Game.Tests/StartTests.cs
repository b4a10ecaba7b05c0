/*
 * Checks the game's start-up against a save folder. Each test builds or resumes a profile,
 * rebuilds the scene on the `folder` with `Scene.SetUp`, and drives it with input lines through
 * `Deliver` or with `Engine.Step`. It then reads the profile from `StaticDataManager`, objects
 * found by name, and the save files. A test reuses one folder across its `Scene.SetUp` calls, so
 * each later setup starts from whatever an earlier step saved.
 */
using System.IO;
using AssemblyCSharp;
using DataObject;
using Example;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The start: the scene set up as example/ does, the welcome page's
	/// taps delivered as input lines, the engine stepped, and the save, the profile and the HUD read.
	/// </summary>
	[Collection("Engine")]
	public class StartTests : GameTestBase
	{
		public StartTests() : base("start-tests-") { }

		// The running game moved to the given mission with some coins and diamonds, saved by the game.
		void Save(double mission, double coins, double diamonds)
		{
			// Edits the profile held by `StaticDataManager`, so a game must already be running in
			// this test; the setters change it in memory, and `Resave` must follow so the next
			// `Scene.SetUp` reads the new values.
			GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			profile.setUserCurrentMissionId(mission);
			profile.setUserCoins(coins);
			profile.setUserDiamond(diamonds);
			Resave();
		}

		/// <summary>
		/// `GameObject.Find` returns null for a missing path, so a wrong path fails the test here
		/// with a `NullReferenceException` rather than an assertion.
		/// </summary>
		static string LabelText(string path) => GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;

		[Fact]
		public void NewProfile_BuildsSavesAndStartsTheBattle()
		{
			Scene.SetUp(folder);
			// The pause lets the welcome page appear; `BigUI` is still absent because a new
			// profile has no battle screen yet.
			Deliver("wait 2");
			Assert.NotNull(GameObject.Find("WelcomePage_Canvas(Clone)"));
			Assert.Null(GameObject.Find("BigUI"));
			// The gender picked here is checked below as the main hero's element type 1, and the
			// name is left at the default.
			Deliver("GameStartUpManager#1 OnSelectGender 1");
			Deliver("GameStartUpManager#1 inputNameEnd");
			// Blocks until the save named `savedGames` exists, so the profile checks run after the
			// game has written it.
			WaitForFile("savedGames");

			GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			Assert.Equal(GameText.getInstance().DefaultPlayerName, profile.getUserDisplayName());
			Assert.Equal(1, profile.getMainHeroMap()[1].getElementType());
			Assert.Equal(1d, (double)profile.getUserCurrentMissionId());
			// The page is gone, the battle screen is on with the chosen hero only.
			Assert.Null(GameObject.Find("WelcomePage_Canvas(Clone)"));
			Assert.NotNull(GameObject.Find("BigUI"));
			Assert.NotNull(GameObject.Find("Akane_phoenix"));
			Assert.Null(GameObject.Find("Blade_Warrior_Main"));
			// At least one active enemy shows that the battle has begun.
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<EnemyModel>(), e => e.gameObject.activeInHierarchy);
			NoErrors();
		}

		[Fact]
		public void SavedGame_ResumesIntoTheBattleWithTheSavedValues()
		{
			NewGame();
			Save(23, 1234, 56);

			// Rebuilds the scene on the same folder, so the start resumes from the values `Save`
			// just wrote instead of showing the welcome page.
			Scene.SetUp(folder);
			Engine.Step(3f);

			Assert.Null(GameObject.Find("WelcomePage_Canvas(Clone)"));
			GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			Assert.Equal(23d, (double)profile.getUserCurrentMissionId());
			Assert.Equal(1234d, (double)profile.getUserCoins());
			Assert.Equal(56d, (double)profile.getUserDiamond());
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<EnemyModel>(), e => e.gameObject.activeInHierarchy);
			Assert.Equal(FormatUtils.FormatDPS(1234), LabelText("BigUI/BigUI_Canvas/Coins/CoinLabel"));
			Assert.Equal(FormatUtils.FormatDPS(56), LabelText("DiamondLabel"));
			Assert.Equal("3", GameObject.Find("StageLabel").GetComponent<Text>().text);
			NoErrors();
		}

		[Fact]
		public void ButtonsFollowTheMission()
		{
			NewGame();
			var intro = IntroManager.GetInstance();
			// At mission 1 the hero tab and purchase buttons are hidden and the tap-and-kill
			// prompt is shown; mission 18 reverses all three.
			Assert.False(intro.heroTabButton.gameObject.activeSelf);
			Assert.False(intro.purchaseButton.gameObject.activeSelf);
			Assert.True(intro.tapAndKill.activeSelf);

			Save(18, 0, 0);
			Scene.SetUp(folder);
			Engine.Step(2f);
			intro = IntroManager.GetInstance();
			Assert.True(intro.heroTabButton.gameObject.activeSelf);
			Assert.True(intro.superToolButton.gameObject.activeSelf);
			Assert.True(intro.purchaseButton.gameObject.activeSelf);
			Assert.False(intro.treasureRoomButton.gameObject.activeSelf);
			Assert.False(intro.tapAndKill.activeSelf);

			// Mission 7's tutorial, step 0 (userSpecial): the hand and the speech bubble point the
			// way.
			Save(7, 0, 0);
			Scene.SetUp(folder);
			Engine.Step(2f);
			intro = IntroManager.GetInstance();
			Assert.Equal(0, (int)StaticDataManager.getInstance().GetGameProfile().getUserSpecial());
			Assert.True(intro.handPointer.gameObject.activeInHierarchy);
			Assert.True(intro.introScreen.gameObject.activeInHierarchy);
			Assert.Equal(GameText.getInstance().langMap[4200037], intro.introTextLabel.text);
			NoErrors();
		}

		[Fact]
		public void BackupSave_LoadsBackOnTheNextRun()
		{
			NewGame();
			GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			profile.setUserCurrentMissionId(7);
			profile.setUserCoins(99);
			// The `true` argument leads to the `savedGamesBackup` file awaited next; deleting the
			// main save then leaves only the backup to load.
			SaveDataManager.SaveGame_Now(true);
			WaitForFile("savedGamesBackup");
			// Without the main save the backup is read.
			File.Delete(SaveFile("savedGames"));

			Scene.SetUp(folder);
			Engine.Step(1f);
			profile = StaticDataManager.getInstance().GetGameProfile();
			Assert.Null(GameObject.Find("WelcomePage_Canvas(Clone)"));
			Assert.Equal(7d, (double)profile.getUserCurrentMissionId());
			Assert.Equal(99d, (double)profile.getUserCoins());
			// The main hero's element survives the backup round trip along with the mission and
			// coins.
			Assert.Equal(1, profile.getMainHeroMap()[1].getElementType());
			NoErrors();
		}
	}
}
