/*
 * Checks the quit window, option switches, balance simulator, difficulty meter, effect and devil
 * test hooks, and the test-mode coin formula. Some tests start the scene from the data folder,
 * while others build the few GameObjects a script needs and drive it directly. Engine.Step moves
 * time forward, so timed behaviour is checked by stepping past its interval.
 * FormulaUtils.isTestMode is static, so the test that sets it restores it in a finally block.
 */
using AssemblyCSharp;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The quit window, the options, the balance simulator and the debug overlays.
	/// </summary>
	[Collection("Engine")]
	public class OptionsAndToolsTests : GameTestBase
	{
		public OptionsAndToolsTests() : base("options-")
		{
			UseDataFolder();
		}

		// The host presses Android's Back key (Escape) for one frame.
		static void PressEscape()
		{
			Input.SetKeyDown(KeyCode.Escape);
			Engine.Step(Engine.FrameSeconds);
			// Releasing and stepping again ends the press, so a second call counts as a new
			// key-down rather than a held key.
			Input.SetKeyUp(KeyCode.Escape);
			Engine.Step(Engine.FrameSeconds);
		}

		[Fact]
		public void BackKeyOpensTheQuitWindowCancelClosesItConfirmQuits()
		{
			Scene.SetUp(folder);

			PressEscape();
			GameObject box = GameObject.Find("QuitWindow(Clone)");
			Assert.NotNull(box);
			Assert.Single(UnityEngine.Object.FindObjectsOfType<QuitWindows>());
			Assert.Equal(GameText.getInstance().Quit_Title, box.GetComponent<QuitWindows>().title.text);

			Deliver("QuitWindow(Clone) OnClick 0");
			// Unity's overloaded equality makes a destroyed object compare equal to null, which
			// Assert.Null on the reference would not see.
			Assert.True(box == null);
			Assert.False(Application.QuitCalled);

			PressEscape();
			Deliver("QuitWindow(Clone) OnClick 1");
			Assert.True(Application.QuitCalled);
			Assert.False(TouchScreenHandler.isShowingQuit);
			Assert.True(!Engine.Log.Exists(l => l.StartsWith("Error: ")), string.Join("\n", Engine.Log.FindAll(l => l.StartsWith("Error: "))));
		}

		[Fact]
		public void OptionSwitchesAreKeptInPlayerPrefsAndReadBackOnTheNextStart()
		{
			DeliverNewGame();
			// A new game starts at quality level 5, and the high-quality switch below drops it to
			// 0.
			Assert.Equal(5, QualitySettings.GetQualityLevel());

			Deliver("BigUI UiCenter OptionMenu");
			Assert.Equal("ver 1.0.9", GameObject.Find("BigUI/OptionMenu(Clone)/VersionLabel").GetComponent<UnityEngine.UI.Text>().text);
			Deliver("SoundFXManager SwitchOnOffSound");
			Deliver("SoundFXManager SwitchOnOffVoice");
			Deliver("SoundFXManager SwitchOnOffHighQuality");
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			// The music switch has no click of its own: the menu's script would call these two.
			UserPreference.UpdateMusicOnOff(1);
			Deliver("SoundFXManager SwitchOnOffMusic False");
			Deliver("BigUI UiCenter OptionMenu");
			Assert.Null(GameObject.Find("BigUI/OptionMenu(Clone)"));
			Assert.True(!Engine.Log.Exists(l => l.StartsWith("Error: ")), string.Join("\n", Engine.Log.FindAll(l => l.StartsWith("Error: "))));
			// Written out before the next start, which reads the switches back from PlayerPrefs.
			PlayerPrefs.Save();

			// The next start reads the switches back.
			Scene.SetUp(folder);
			var sound = SoundFXManager.GetInstance();
			Assert.False(sound.haveSound);
			Assert.False(sound.haveVoice);
			Assert.Equal(1, sound.isHighQuality);
			Assert.Equal(0, QualitySettings.GetQualityLevel());
			// A looping clip is set so that isPlaying depends only on the music switch: with the
			// setting at 1 nothing plays, and after it is set to 0 the same call starts it.
			sound.bgm_src.clip = new AudioClip();
			sound.bgm_src.loop = true;
			sound.PlayMusicIfNeed();
			Assert.False(sound.bgm_src.isPlaying);
			UserPreference.UpdateMusicOnOff(0);
			sound.PlayMusicIfNeed();
			Assert.True(sound.bgm_src.isPlaying);
		}

		[Fact]
		public void SimulatorPlaysTheMissionsOnANewProfileAndSavesItAtTheReferenceMission()
		{
			// The start's developer screens on a saved game: the simulator starts when the game's screen wakes.
			ResumeSaved(null, 0);
			Scene.AddDeveloperScreens();
			Engine.Step(3);

			NoErrors();
			// The simulator logs a line per mission up to 119 and saves the profile at mission
			// 120.
			Assert.Contains(Engine.Log, l => l.Contains("Mission 119 = MainLv:"));
			// The new profile's main hero hits and its heroes cost from the first mission on.
			Assert.Contains(Engine.Log, l => l.Contains("Mission 1 = MainLv:") && !l.Contains("NaN") && !l.Contains("Infinity"));
			Assert.True(Profile().getMainHeroMap()[1].getLevel() > 1);
			// The profile is saved at the reference mission.
			Assert.Equal(120d, (double)Saved().getUserCurrentMissionId());
		}

		[Fact]
		public void DiffMeterRowCallsItsActions()
		{
			var manager = new GameObject("DifficultyManager").AddComponent<DifficultyManager>();
			int plus = 0, neg = 0;
			// The plus action runs once at setup, giving "+1", and again on OnPlus, giving "+2".
			// The neg count must reach 2 with a single OnNeg.
			manager.SetupMeter(m => { plus++; m.difficulty.text = "+" + plus; }, m => { neg++; }, 100);
			DifficultMeter meter = manager.GetComponentInChildren<DifficultMeter>();
			Assert.Equal("+1", meter.difficulty.text);
			meter.OnPlus();
			meter.OnNeg();
			Assert.Equal("+2", meter.difficulty.text);
			Assert.Equal(2, neg);
		}

		[Fact]
		public void SpecialEffectTestStartsABoostEveryTenSeconds()
		{
			// The effect bar as the battle HUD has it: a TabBG holder and the box template.
			var bar = new GameObject("SpecialEffectTag");
			bar.AddComponent<SpriteChooser>();
			new GameObject("TabBG").transform.SetParent(bar.transform);
			var box = new GameObject("EffectBox");
			box.SetActive(false);
			// The template stays inactive, and its link back to the bar is set by hand because no
			// scene provides it here.
			box.AddComponent<SpecialEffectTag_object>().specialEffectTag = bar;
			var tag = bar.AddComponent<SpecialEffectTag>();
			tag.effectObject = box;

			tag.test();
			Assert.Contains("Log: test here ", Engine.Log);
			Assert.Single(tag.GetEffectMap());
			int type = tag.GetEffectMap()[0].getEffectType();
			Assert.InRange(type, 1, 4);
			Assert.True(tag.CheckIfHasEffect(type));

			// At 10.5 seconds, one ten-second mark has passed, so the log holds exactly two "test
			// here" lines.
			Engine.Step(10.5f);
			Assert.Equal(2, Engine.Log.FindAll(l => l == "Log: test here ").Count);
		}

		[Fact]
		public void DevilTestBattleUnlocksTheDevilInASecond()
		{
			StaticDataManager.BuildNewProfile("Ann", 1);
			var devil = new GameObject("DevilReady").AddComponent<DevilReady>();
			Engine.Step(Engine.FrameSeconds);
			devil.DevilReadyNow(5, 2);
			Engine.Step(1f);
			// One second after DevilReadyNow the button is still off, and only the test battle
			// turns it on within 1.5 seconds.
			Assert.False(devil.DevilButton.enabled);

			devil.TestBattleNow();
			Engine.Step(1.5f);
			Assert.True(devil.DevilButton.enabled);
			Assert.True(devil.levelPart.activeSelf);
			Assert.Equal("Lv.2", devil.levelText.text);
		}

		[Fact]
		public void TestModeCutsBossCoinsFromMission55()
		{
			StaticDataManager.BuildNewProfile("Ann", 1);
			// Taken before test mode is switched on, as the reference for the tenth checked below.
			double normal = FormulaUtils.GetCoinsValueForBoss(55);
			FormulaUtils.isTestMode = true;
			try {
				Assert.Equal(normal / 10, FormulaUtils.GetCoinsValueForBoss(55), 6);
				// At mission 54 a boss pays eight times an enemy's coins, compared to 6 decimal
				// places.
				Assert.Equal((double)FormulaUtils.GetCoinsValueForEnemy(54) * 4 * 2, FormulaUtils.GetCoinsValueForBoss(54), 6);
			} finally {
				// Reset even when an assertion fails, so later tests in the Engine collection get
				// normal coin values.
				FormulaUtils.isTestMode = false;
			}
		}
	}
}
