using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using DataObject;

/// <summary>
/// The mission flow. Each mission id has a type (what counts) and a required value; the profile's
/// mission wave is the progress toward it. The On* hooks, called from the screens, count toward
/// the current mission when it is of their type. A regular mission that reaches its value shows
/// missionCompleteButton, and tapping it (OnCollectMission) moves to the next mission id. Boss,
/// crush, bonus glass and time missions and the special missions (devil, element, multiplayer)
/// are collected as soon as they are reached (a knocked-out boss's once its fall has played).
/// </summary>
public class MissionBoard : MonoBehaviour {

	/// <summary>
	/// Mission types. The numbers are the ones IntroManager's tutorial steps test for; the devil
	/// challenge and the guild angel tutorial share MissionBoardType's values, since BattleManager
	/// compares the current type with those.
	/// </summary>
	public enum ConditionType {
		KillEnemy = 1,
		LevelUpHero = 2,
		TapAction = 3,
		DamageAdd = 4,
		KOBoss = 5,
		LevelUpMainHero = 9,
		HeroOneToLevelTwo = 10,
		HeroTwoToLevelTwo = 11,
		UnlockHero = 17,		// 17..22: unlock helper 1..6
		UnlockSkill = 23,
		TapActiveSkill = 24,
		CollectAchievement = 27,
		CollectMonsterReward = 28,
		TapAngelScreen = 37,
		UnlockWeapon = 40,
		UnlockTreasureItem = 41,
		TapMultiplayer = 44,
		TapElementMission = 45,
		WatchAds = 47,
		UpgradeSuperTool = 50,	// tool 700; 54 is tool 701 and 56 tool 705
		LimitedTime = 53,
		UpgradeSuperTool2 = 54,
		UpgradeSuperTool3 = 56,
		CrushTitanium = 61,
		CrushMithril = 62,
		BonusGlass = 63,
		ElementMission = 64,
		Multiplayer = 65,
		TapAngelBox = (int)MissionBoardType.TUTORIAL_GUILD_ANGEL,
		ChallengeGod = (int)MissionBoardType.AI_CLONE_ENEMY
	}

	public enum eMissionType {
		launchRichCoin = 38
	}

	public static class missionConfig {
		/// <summary>The offline reward panel is placed the same way for this type as for others.</summary>
		public const int scrollSpaceMission = (int)ConditionType.TapAngelScreen;
	}

	private const int MODE_REGULAR = 0;
	private const int MODE_DEVIL = 1;
	private const int MODE_ELEMENT = 2;
	private const int MODE_MULTIPLAYER = 3;
	/// <summary>Hours from one devil fight won to the next devil's arrival.</summary>
	private const double DEVIL_COUNTDOWN_HOURS = 8;
	/// <summary>How long EnemyModel.RunKO lets a knocked-out boss fall before moving on.</summary>
	private const float BOSS_KO_SECONDS = 7f;
	/// <summary>The stars a finished quest gives (this project's choice).</summary>
	private const int QUEST_STARS = 3;

	public Button missionCompleteButton;
	public Text progressText;

	private static MissionBoard instance;

	private int currentType = (int)ConditionType.KillEnemy;
	private ObscuredDouble currentReqValue = 10;
	private int currentGameMode = MissionManager.GameMode_normal;
	private int specialMode = MODE_REGULAR;
	private int isChallengeDevil = 0;
	private int killedHero = 0;
	private bool isRetreated;
	private bool isReached;
	/// <summary>The regular mission's progress, kept while a special mission runs.</summary>
	private ObscuredDouble savedWave = 0;

	void Awake() {
		instance = this;
	}

	public static MissionBoard GetInstance() {
		return instance;
	}

	private GameProfile Profile() {
		return StaticDataManager.getInstance ().GetGameProfile ();
	}

	/// <summary>
	/// Type, required value and game mode of a regular mission. The tutorial missions sit on the
	/// ids where IntroManager unlocks their feature (mission 1 is the 50 taps of its tap-and-kill
	/// hint); every tenth mission is a boss, and the fifth of
	/// each ten a crush, bonus glass or time mission in turn. The rest are "defeat 10 enemies".
	/// </summary>
	private void BuildMission(int missionId) {
		currentGameMode = MissionManager.GameMode_normal;
		currentReqValue = 1;
		switch (missionId) {
		case 1: currentType = (int)ConditionType.TapAction; currentReqValue = 50; return;
		case 2: currentType = (int)ConditionType.LevelUpMainHero; return;
		case 3: currentType = (int)ConditionType.UnlockHero; return;
		case 4: currentType = (int)ConditionType.HeroOneToLevelTwo; return;
		case 7: currentType = (int)ConditionType.UnlockSkill; return;
		case 8: currentType = (int)ConditionType.TapActiveSkill; currentReqValue = 3; return;
		case 12: currentType = (int)ConditionType.UpgradeSuperTool; return;
		case 18: currentType = (int)eMissionType.launchRichCoin; currentReqValue = 2; return;
		case 34: currentType = (int)ConditionType.CollectAchievement; return;
		case 41: currentType = (int)ConditionType.UnlockTreasureItem; return;
		case 57: currentType = (int)ConditionType.CollectMonsterReward; return;
		}
		if (missionId % 10 == 0) {
			currentType = (int)ConditionType.KOBoss;
			currentGameMode = MissionManager.GameMode_Boss;
		} else if (missionId % 10 == 5 && missionId > 10) {
			int turn = (missionId / 10) % 4;
			if (turn == 0) {
				currentType = (int)ConditionType.BonusGlass;
				currentGameMode = MissionManager.GameMode_BounsGlassBox;
			} else if (turn == 1) {
				currentType = (int)ConditionType.LimitedTime;
				currentGameMode = MissionManager.GameMode_LimitedTime;
				currentReqValue = 20;
			} else {
				currentType = (int)(turn == 2 ? ConditionType.CrushTitanium : ConditionType.CrushMithril);
				currentGameMode = MissionManager.GameMode_crush;
			}
		} else {
			currentType = (int)ConditionType.KillEnemy;
			currentReqValue = 10;
		}
	}

	/// <summary>
	/// Starts the mission of the profile's current id. stateChange is true at the game start and
	/// after a time travel, when the first wave and the helpers are brought on anew.
	/// </summary>
	public void RunNextMission(bool stateChange) {
		specialMode = MODE_REGULAR;
		isChallengeDevil = 0;
		isRetreated = false;
		killedHero = 0;
		BuildMission((int)(double)Profile ().getUserCurrentMissionId ());
		isReached = Profile ().getUserCurrentMissionWave () >= currentReqValue;
		SetCompleteButton (isReached && currentGameMode == MissionManager.GameMode_normal);
		MissionManager.GetInstance ().ProcessToNextMission (currentGameMode, stateChange);
		StaticDataManager.getInstance ().RefreshAllMissionValue ();
		StaticDataManager.getInstance ().RefreshAllMissionWaveValue ();
		RefreshCurrentProgressText ();
		if (IntroManager.GetInstance () != null) {
			IntroManager.GetInstance ().CheckIfThisMissionHasIntro ();
		}
		// The devil's countdown. DevilReadyNow keeps a deadline already set, so a new one starts
		// only after the last devil was beaten (ResetAndScheduleNext clears it); its level is the
		// number of devils beaten plus one.
		if (DevilReady.GetInstance () != null) {
			DevilReady.GetInstance ().DevilReadyNow (DEVIL_COUNTDOWN_HOURS,
				(int)(double)StaticDataManager.getUserSettingMapItem ((int)Type_OtherUserInfo.FightBossNowCount).getItemValue () + 1);
		}
	}

	public int GetCurrentMissionType() {
		return currentType;
	}

	public ObscuredDouble GetCurrentMissionReqValue() {
		return currentReqValue;
	}

	public int IsChallengeDevil() {
		return isChallengeDevil;
	}

	public int GetKilledHero() {
		return killedHero;
	}

	public void KilledHero() {
		killedHero++;
	}

	public void RefreshCurrentProgressText() {
		if (progressText != null) {
			progressText.text = FormatUtils.FormatDPS (Profile ().getUserCurrentMissionWave ()) + "/" + FormatUtils.FormatDPS (currentReqValue);
		}
	}

	private void SetCompleteButton(bool show) {
		if (missionCompleteButton != null) {
			missionCompleteButton.gameObject.SetActive (show);
		}
	}

	/// <summary>
	/// Counts value toward the current mission when it is of one of the given types.
	/// </summary>
	private void Count(double value, params int[] types) {
		if (isRetreated || System.Array.IndexOf (types, currentType) < 0) {
			return;
		}
		GameProfile profile = Profile ();
		profile.setUserCurrentMissionWave (profile.getUserCurrentMissionWave () + value);
		StaticDataManager.getInstance ().RefreshAllMissionWaveValue ();
		RefreshCurrentProgressText ();
		if (!isReached && profile.getUserCurrentMissionWave () >= currentReqValue) {
			isReached = true;
			BattleManager.GetInstance ().PlayCompleteMissionEffect ();
			EnemyModel knockedOut = BattleManager.GetInstance ().GetMainBoss ();
			if (knockedOut != null && knockedOut.isBoss && !knockedOut.CheckIfNotKO ()) {
				// A knocked-out boss plays its fall for BOSS_KO_SECONDS (EnemyModel.RunKO) before
				// the next mission puts it away; this wait starts before the boss's own.
				StaticHelper.DispatchAfter (this, OnCollectMission, BOSS_KO_SECONDS);
			} else if (specialMode != MODE_REGULAR || currentGameMode != MissionManager.GameMode_normal) {
				OnCollectMission ();
			} else {
				SetCompleteButton (true);
				if (IntroManager.GetInstance () != null) {
					IntroManager.GetInstance ().CheckIfThisMissionHasIntro ();
				}
			}
		}
	}

	/// <summary>
	/// The complete button. A reached mission moves on: a regular one to the next mission id, a
	/// special one back to the regular mission. After a lost boss fight it starts the boss again.
	/// </summary>
	public void OnCollectMission() {
		if (isRetreated) {
			ResumeBossMission ();
			return;
		}
		GameProfile profile = Profile ();
		if (profile.getUserCurrentMissionWave () < currentReqValue) {
			return;
		}
		SetCompleteButton (false);
		if (specialMode != MODE_REGULAR) {
			if (specialMode == MODE_DEVIL) {
				DevilReady.GetInstance ().ResetAndScheduleNext ();
			}
			profile.setUserCurrentMissionWave (savedWave);
		} else {
			int cleared = (int)(double)profile.getUserCurrentMissionId ();
			profile.setUserCurrentMissionId (cleared + 1);
			profile.setUserCurrentMissionWave (0);
			profile.setUserSpecial (0);
			// Setting 114 is the highest mission reached; a boss beaten there for the first time
			// opens the reward board and ends the star panel's quest (its ten missions): the
			// quest's stars are kept under the boss's mission and shown in the star box.
			if (cleared + 1 > StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.GameAchiOrStatis_MaxMissionReach).getItemValue ()) {
				StaticDataManager.setUserSettingMapValue (GameKey.UserSettingMapItem.GameAchiOrStatis_MaxMissionReach, cleared + 1);
				if (currentType == (int)ConditionType.KOBoss) {
					PopUpBoardScript.CallNewBossReward (cleared, NewBossReward (cleared));
					GameMission quest = new GameMission ();
					quest.setGameMissionId (cleared);
					quest.setGameMissionStar (QUEST_STARS);
					profile.getMissionStars () [cleared] = quest;
					PopUpBoardScript.CallQuestStarBox (QUEST_STARS);
				}
			}
		}
		SaveDataManager.SaveGame_Now ();
		RunNextMission (false);
	}

	/// <summary>
	/// Coins, cubes and diamonds for a boss beaten for the first time (this project's own amounts):
	/// the boss's coins, a cube per 200 missions raised by the cube-drop bonus (EnemyModel's rule
	/// for a cube enemy, without its cap of 20), and the 5 diamonds an ad's prize gives. A currency
	/// whose HUD icon is still hidden gets 0, as FilmAdDrawScript credits none and hides its row.
	/// </summary>
	private static ObscuredDouble[] NewBossReward(int mission) {
		return new ObscuredDouble[] {
			FormulaUtils.GetCoinsValueForBoss (mission),
			GameObject.Find ("Main_Cube_Icon") == null ? 0 : System.Math.Ceiling ((1 + FormulaUtils.GetCubeDropAdditionalEffect ()) * mission / 200.0),
			GameObject.Find ("Main_Diamond_Icon") == null ? 0 : 5
		};
	}

	/// <summary>
	/// A challenge is lost (timer out or helpers gone): a special mission returns to the regular
	/// one; a regular challenge falls back to plain enemies until it is started again.
	/// </summary>
	public void OnFailedChallenge() {
		// The boss left behind fades out (SwapNextEnemy's knockout) before the switch hides it.
		BattleManager.GetInstance ().GetMainBoss ().RunKO (false, () => {});
		GameProfile profile = Profile ();
		SetCompleteButton (false);
		if (specialMode != MODE_REGULAR) {
			if (specialMode == MODE_DEVIL) {
				DevilReady.GetInstance ().LoseGame ();
			}
			profile.setUserCurrentMissionWave (savedWave);
			RunNextMission (false);
			return;
		}
		// The helpers who fell in the lost fight are offered for revival.
		if (killedHero > 0) {
			HeroHelperManager.GetInstance ().CallKillBox ();
		}
		profile.setUserCurrentMissionWave (0);
		isRetreated = true;
		SetCompleteButton (true);
		MissionManager.GetInstance ().ProcessToNextMission (MissionManager.GameMode_normal, false);
		StaticDataManager.getInstance ().RefreshAllMissionWaveValue ();
		RefreshCurrentProgressText ();
		if (IntroManager.GetInstance () != null) {
			IntroManager.GetInstance ().ShowBossRetreatIntro ();
		}
	}

	public void ResumeBossMission() {
		if (!isRetreated) {
			return;
		}
		isRetreated = false;
		killedHero = 0;
		SetCompleteButton (false);
		MissionManager.GetInstance ().ProcessToNextMission (currentGameMode, false);
	}

	private void StartSpecial(int mode, ConditionType type, double reqValue) {
		if (specialMode == MODE_REGULAR) {
			savedWave = Profile ().getUserCurrentMissionWave ();
		}
		specialMode = mode;
		currentType = (int)type;
		currentReqValue = reqValue;
		killedHero = 0;
		isRetreated = false;
		isReached = false;
		SetCompleteButton (false);
		Profile ().setUserCurrentMissionWave (0);
		RefreshCurrentProgressText ();
	}

	/// <summary>The devil (AI clone) boss: one fight, two helpers may fall.</summary>
	public void OnTapChallengeDevil() {
		StartSpecial (MODE_DEVIL, ConditionType.ChallengeGod, 1);
		isChallengeDevil = 1;
		currentGameMode = MissionManager.GameMode_Boss;
		MissionManager.GetInstance ().ProcessToNextMission (MissionManager.GameMode_Boss, false);
	}

	/// <summary>Called by MissionManager.RunNextMission_ElementMission: ten enemies of the event.</summary>
	public void RunElementMission(int missionID, GameEvent currentEvent) {
		StartSpecial (MODE_ELEMENT, ConditionType.ElementMission, 10);
		currentGameMode = MissionManager.GameMode_element;
	}

	/// <summary>The room's shared boss, started on every player at once.</summary>
	public void RunMultiplePlayerChallenge(int missionID) {
		StartSpecial (MODE_MULTIPLAYER, ConditionType.Multiplayer, 1);
		currentGameMode = MissionManager.GameMode_multiPlayer;
		MissionManager.GetInstance ().RunNextMission_Multiplayer (missionID);
	}

	public void OnKOEnemy() {
		Count (1, (int)ConditionType.KillEnemy, (int)ConditionType.LimitedTime, (int)ConditionType.ElementMission,
			(int)ConditionType.CrushTitanium, (int)ConditionType.CrushMithril);
		TournamentManager.CountKill (false);
	}

	public void OnKOBoss() {
		Count (1, (int)ConditionType.KOBoss, (int)ConditionType.ChallengeGod, (int)ConditionType.Multiplayer);
		TournamentManager.CountKill (true);
	}

	public void OnCrush_BreakableItems() {
		Count (1, (int)ConditionType.BonusGlass);
	}

	public void OnTapAction() {
		Count (1, (int)ConditionType.TapAction);
	}

	public void OnDamageAdd(ObscuredDouble value) {
		Count (value, (int)ConditionType.DamageAdd);
	}

	public void OnTapActiveSkill() {
		Count (1, (int)ConditionType.TapActiveSkill);
	}

	/// <summary>heroId 0 is the main hero; levelUp is how many levels were bought, level the new level.</summary>
	public void OnLevelUp(int heroId, ObscuredDouble levelUp, double level) {
		Count (levelUp, (int)ConditionType.LevelUpHero);
		if (heroId == 0) {
			Count (levelUp, (int)ConditionType.LevelUpMainHero);
		} else {
			Count (1, (int)ConditionType.UnlockHero + heroId - 1);
		}
		if (level >= 2 && (heroId == 1 || heroId == 2)) {
			Count (1, (int)ConditionType.HeroOneToLevelTwo + heroId - 1);
		}
	}

	public void OnLevelUpSkill(int comboId, double level) {
		Count (1, (int)ConditionType.UnlockSkill);
	}

	public void OnUpgradeSpecialTool(int itemId) {
		if (itemId == 700) {
			Count (1, (int)ConditionType.UpgradeSuperTool);
		} else if (itemId == 701) {
			Count (1, (int)ConditionType.UpgradeSuperTool2);
		} else if (itemId == 705) {
			Count (1, (int)ConditionType.UpgradeSuperTool3);
		}
	}

	public void OnPurchaseRichCoin(bool isPaid) {
		Count (1, (int)eMissionType.launchRichCoin);
	}

	public void OnUsedPurchaseRichCoinBox() {
		Count (1, (int)eMissionType.launchRichCoin);
	}

	public void OnTapAngelBox() {
		Count (1, (int)ConditionType.TapAngelBox);
	}

	public void OnTapAngelScreen() {
		Count (1, (int)ConditionType.TapAngelScreen);
	}

	public void OnTapWatchAds() {
		Count (1, (int)ConditionType.WatchAds);
	}

	public void OnCollectMonsterRewardOrAchievement() {
		Count (1, (int)ConditionType.CollectAchievement, (int)ConditionType.CollectMonsterReward);
	}

	public void OnUnlockTreasureItem() {
		Count (1, (int)ConditionType.UnlockTreasureItem);
	}

	public void OnUnlockWeapon() {
		Count (1, (int)ConditionType.UnlockWeapon);
	}

	public void OnTapMultiplayerMode() {
		Count (1, (int)ConditionType.TapMultiplayer);
		IntroManager.GetInstance ().OnTapMultiplayerMode ();
	}

	public void OnTapElementMission() {
		Count (1, (int)ConditionType.TapElementMission);
		IntroManager.GetInstance ().OnTapElementMissionMode ();
	}
}
