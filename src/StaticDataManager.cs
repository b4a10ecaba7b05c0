using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the player's GameProfile and is the hub for its changes: currencies, the user-setting map
/// (GameKey.UserSettingMapItem ids), kills and skill cool-downs, and the listeners that labels
/// subscribe to (coins, idle coins, diamonds, cubes, mission id, hero change). It also builds a new
/// profile, resets it for a time travel, and turns it into bytes and back for the save files.
/// </summary>
public class StaticDataManager {

	public delegate void AutoUpdateCallback();

	/// <summary>
	/// Same key as SaveDataManager, so both read and write the same files.
	/// </summary>
	const string saveGameKey = "SAVE_GAME_PASSWORD_PLACEHOLDER";
	const string saveFileName = "savedGames";
	const string backupFileName = "savedGamesBackup";

	/// <summary>
	/// The helper heroes are ids 1..15 (FormulaUtils.HeroId_Archer .. HeroId_DarkKnight).
	/// </summary>
	public const int HERO_COUNT = 15;
	/// <summary>
	/// The main hero's active skills are keys 1 to 8, one skill button each
	/// (BigUIScript.countDownButtons, FormulaUtils.Skill1..8): its own are 1 and 2, key k from 3 on
	/// belongs to helper hero k-2; key 100 is the accompany skill.
	/// </summary>
	public const int ACTIVE_SKILL_COUNT = 8;
	public const int ACCOMPANY_SKILL_KEY = 100;
	/// <summary>
	/// Every helper's passive skill (this project's numbers): from level 1 it raises the helper's
	/// own damage by 10 %, 2 % more each further level, for 30 s of each cool-down (HeroHelper).
	/// </summary>
	public const double PASSIVE_BASE_EFFECT = 10, PASSIVE_EFFECT_STEP = 2, PASSIVE_EFFECT_TIME = 30;

	private static StaticDataManager instance;
	private static readonly object instanceLock = new object();

	private GameProfile gameProfile;
	private SmallUIScript suis;

	private List<AutoUpdateCallback> coinsCallbacks = new List<AutoUpdateCallback>();
	private List<AutoUpdateCallback> autoGenCoinsCallbacks = new List<AutoUpdateCallback>();
	private List<AutoUpdateCallback> diamondCallbacks = new List<AutoUpdateCallback>();
	private List<AutoUpdateCallback> cubeCallbacks = new List<AutoUpdateCallback>();
	private List<AutoUpdateCallback> missionIdCallbacks = new List<AutoUpdateCallback>();
	private List<AutoUpdateCallback> heroChangeCallbacks = new List<AutoUpdateCallback>();

	public static StaticDataManager getInstance() {
		lock (instanceLock) {
			if (instance == null) {
				instance = new StaticDataManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// The current profile; an empty one until a save is loaded or a new profile is built.
	/// </summary>
	public GameProfile GetGameProfile() {
		if (gameProfile == null) {
			gameProfile = new GameProfile();
		}
		return gameProfile;
	}

	/// <summary>
	/// Takes the given profile as the current one (callers pass back the edited current profile,
	/// or a profile restored from the cloud), tells every listener and keeps it in the local save.
	/// </summary>
	public void UpdateGameProfile(GameProfile profile) {
		if (profile == null) {
			return;
		}
		TakeGameProfile(profile);
		SaveDataManager.SaveGame_Now();
	}

	/// <summary>
	/// Takes the given profile as the current one and tells every listener.
	/// </summary>
	private void TakeGameProfile(GameProfile profile) {
		gameProfile = profile;
		Notify(coinsCallbacks);
		Notify(diamondCallbacks);
		Notify(cubeCallbacks);
		Notify(heroChangeCallbacks);
	}

	public void SetSUIS(SmallUIScript smallUIScript) {
		suis = smallUIScript;
	}


	public void SubscribeUpdateCoins(AutoUpdateCallback callback) {
		Subscribe(coinsCallbacks, callback);
	}

	public void SubscribeAutoGenCoins(AutoUpdateCallback callback) {
		Subscribe(autoGenCoinsCallbacks, callback);
	}

	public void SubscribeUpdateDiamond(AutoUpdateCallback callback) {
		Subscribe(diamondCallbacks, callback);
	}

	public void SubscribeUpdateCube(AutoUpdateCallback callback) {
		Subscribe(cubeCallbacks, callback);
	}

	public void SubscribeMissionId(AutoUpdateCallback callback) {
		Subscribe(missionIdCallbacks, callback);
	}

	public void SubscribeHeroChange(AutoUpdateCallback callback) {
		Subscribe(heroChangeCallbacks, callback);
	}

	/// <summary>
	/// The same method on the same object is kept once, so screens that subscribe each time they
	/// open are not called twice.
	/// </summary>
	private static void Subscribe(List<AutoUpdateCallback> list, AutoUpdateCallback callback) {
		if (callback == null || list.Contains(callback)) {
			return;
		}
		list.Add(callback);
	}

	/// <summary>
	/// Calls every listener; a listener whose object was destroyed is dropped.
	/// </summary>
	private static void Notify(List<AutoUpdateCallback> list) {
		AutoUpdateCallback[] callbacks = list.ToArray();
		foreach (AutoUpdateCallback callback in callbacks) {
			UnityEngine.Object owner = callback.Target as UnityEngine.Object;
			if (callback.Target is UnityEngine.Object && owner == null) {
				list.Remove(callback);
				continue;
			}
			callback();
		}
	}

	public void RefreshAllCoinsValue() {
		Notify(coinsCallbacks);
		Notify(autoGenCoinsCallbacks);
	}

	public void RefreshAllDiamondsValue() {
		Notify(diamondCallbacks);
	}

	public void RefreshAllMissionValue() {
		Notify(missionIdCallbacks);
	}

	public void RefreshAllMissionWaveValue() {
		Notify(missionIdCallbacks);
	}


	/// <summary>
	/// Sets the coins to the given balance.
	/// </summary>
	public void UpdateCoinsValue(double value) {
		GetGameProfile().setUserCoins(Math.Max(0d, value));
		Notify(coinsCallbacks);
	}

	/// <summary>
	/// Adds picked-up or rewarded coins (negative to pay); gains also count towards the total gold
	/// earned (setting 108).
	/// </summary>
	public void AddCoinsValue(double value) {
		AddCoins(value);
		Notify(coinsCallbacks);
	}

	/// <summary>
	/// Adds the idle coins made each second; only the idle-coin listeners are told, so the
	/// pick-up effects do not play.
	/// </summary>
	public void AddCoinValueWithoutEffect(double value) {
		AddCoins(value);
		Notify(autoGenCoinsCallbacks);
	}

	private void AddCoins(double value) {
		GameProfile profile = GetGameProfile();
		profile.setUserCoins(Math.Max(0d, (double)profile.getUserCoins() + value));
		if (value > 0) {
			addUserSettingMapValue(GameKey.UserSettingMapItem.GameAchiOrStatis_TotalGold, value);
		}
	}

	public void UpdateDiamondValue(double value) {
		UpdateDiamondValue(value, true);
	}

	/// <summary>
	/// Sets the diamonds to the given balance; the listeners are told when notify is true.
	/// </summary>
	public void UpdateDiamondValue(double value, bool notify) {
		GetGameProfile().setUserDiamond(Math.Max(0d, value));
		if (notify) {
			Notify(diamondCallbacks);
		}
	}

	public void AddDiamondValue(double value) {
		GameProfile profile = GetGameProfile();
		profile.setUserDiamond(Math.Max(0d, (double)profile.getUserDiamond() + value));
		Notify(diamondCallbacks);
	}

	/// <summary>
	/// Sets the space cubes (the profile's coinExpo).
	/// </summary>
	public void UpdateSpaceCube(double value) {
		GetGameProfile().setUserCoinExpo(Math.Max(0d, value));
		Notify(cubeCallbacks);
	}

	/// <summary>
	/// Adds space cubes; gains count towards the cubes collected (setting 138).
	/// </summary>
	public void AddSpaceCube(double value) {
		GameProfile profile = GetGameProfile();
		profile.setUserCoinExpo(Math.Max(0d, (double)profile.getUserCoinExpo() + value));
		if (value > 0) {
			addUserSettingMapValue(GameKey.UserSettingMapItem.GameAchiOrStatis_CubeCollected, value);
		}
		Notify(cubeCallbacks);
	}


	/// <summary>
	/// Counts a kill of the enemy in the monster collection (enemyLibrary: id → kills) and keeps
	/// the discovered-enemy count (setting 120) equal to the number of kinds met.
	/// </summary>
	public void AddKilledEneny(int enemyId) {
		Dictionary<int, UserSetting> library = GetGameProfile().getEnemyLibrary();
		UserSetting kills;
		if (!library.TryGetValue(enemyId, out kills)) {
			kills = new UserSetting();
			kills.setItemId(enemyId);
			library.Add(enemyId, kills);
		}
		kills.setItemValue((double)kills.getItemValue() + 1);
		setUserSettingMapValue(GameKey.UserSettingMapItem.GameAchiOrStatis_DiscoveredEnemy, library.Count);
	}

	/// <summary>
	/// Stores the seconds of cool-down left on the main hero's skill, so that it survives a save.
	/// </summary>
	public void AddCoolDownTimeToSkill(int skillId, double secondsLeft) {
		Dictionary<int, GameCharacter> mainHeroMap = GetGameProfile().getMainHeroMap();
		if (!mainHeroMap.ContainsKey(1)) {
			return;
		}
		GameCombo combo;
		if (mainHeroMap[1].getSkillMap().TryGetValue(skillId, out combo)) {
			combo.setGameComboCoolDownSecond(Math.Max(0d, secondsLeft));
		}
	}

	/// <summary>
	/// Records an enemy beaten in the element-event mission eventId: the event's level (its
	/// progress, which the element list shows) goes up by one.
	/// </summary>
	public void UpdateElementEvent(int eventId) {
		GameEvent current = GetGameProfile().getUserEventMissionMap()[eventId];
		current.setGameEventLevel(current.getGameEventLevel() + 1);
		Notify(missionIdCallbacks);
	}


	/// <summary>
	/// The setting with the given id (GameKey.UserSettingMapItem); created with value 0 when the
	/// profile has none yet.
	/// </summary>
	public static UserSetting getUserSettingMapItem(int id) {
		Dictionary<int, UserSetting> map = getInstance().GetGameProfile().getUserSettingMap();
		UserSetting setting;
		if (!map.TryGetValue(id, out setting)) {
			setting = new UserSetting();
			setting.setItemId(id);
			setting.setItemValue(0d);
			map.Add(id, setting);
		}
		return setting;
	}

	public static void setUserSettingMapValue(int id, double value) {
		getUserSettingMapItem(id).setItemValue(value);
		getInstance().OnSettingChanged(id);
	}

	public static void addUserSettingMapValue(int id, double value) {
		UserSetting setting = getUserSettingMapItem(id);
		setting.setItemValue((double)setting.getItemValue() + value);
		getInstance().OnSettingChanged(id);
	}

	/// <summary>
	/// Adds to a daily-mission counter (DAILY_MISSION ids), kept in the user-setting map.
	/// </summary>
	public static void AddDailyMissionValue(int missionKey, int value) {
		UserSetting setting = getUserSettingMapItem(missionKey);
		setting.setItemValue((double)setting.getItemValue() + value);
		SmallUIScript smallUI = getInstance().suis;
		if (smallUI != null) {
			smallUI.AskCheckDaily(missionKey);
		}
	}

	/// <summary>
	/// Achievements are goals on the settings: the HUD re-checks its red dot on a change.
	/// </summary>
	private void OnSettingChanged(int id) {
		if (suis != null) {
			suis.AskCheckAch(id);
		}
	}

	/// <summary>
	/// No time travel done yet (setting 149 is 0).
	/// </summary>
	public static bool IsFirstRoundGame() {
		return (double)getUserSettingMapItem(GameKey.UserSettingMapItem.Game_TimeTravelRound).getItemValue() <= 0;
	}

	/// <summary>
	/// Level of the treasure room's money bag (setting 122).
	/// </summary>
	public static int GetMoneyLevel() {
		return (int)(double)getUserSettingMapItem(GameKey.UserSettingMapItem.GameAchiOrStatis_MoneyLevel).getItemValue();
	}


	/// <summary>
	/// Makes a fresh profile and makes it current: the main hero (key 1, level 1, its element type
	/// is the gender: 0 the swordsman, 1 the girl) with its five equipment slots and the main
	/// weapons, the 15 helper heroes at level 0, mission 1 wave 0, no currency.
	/// </summary>
	public static void BuildNewProfile(string name, int gender) {
		GameProfile profile = new GameProfile();
		if (string.IsNullOrEmpty(name)) {
			name = GameText.getInstance().DefaultPlayerName;
			if (string.IsNullOrEmpty(name)) {
				name = "Player";
			}
		}
		profile.setUserDisplayName(name);
		profile.setUserGameID(DateTime.UtcNow.Ticks);
		profile.setUserCreateAccountTime(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
		profile.setUserLv(0);
		profile.setUserCoins(0d);
		profile.setUserCoinExpo(0d);
		profile.setUserDiamond(0d);
		profile.setUserCurrentMissionId(1d);
		profile.setUserCurrentMissionWave(0d);
		profile.setUserLastEnterTime(DateTime.Now.ToOADate());
		profile.setUserSpecial(0);

		// Character id 0 is the main hero (HeroHelperManager.LevelUpEffect, IntroManager).
		GameCharacter mainHero = NewCharacter(0, name, 1);
		mainHero.setElementType(gender);
		// Equipped slots 1 weapon, 2 hair, 3 hat, 4 power, 5 trail: the id's last three digits
		// are the look (WarriorManager.TrySwitchWeapon); look 0 is the default (no hat).
		for (int slot = 1; slot <= 5; slot++) {
			mainHero.getWeaponMap().Add(slot, NewWeapon(slot * 1000, slot, 1));
		}
		AddMainWeapons(mainHero);
		for (int key = 1; key <= ACTIVE_SKILL_COUNT; key++) {
			mainHero.getSkillMap().Add(key, NewSkill(key));
		}
		mainHero.getSkillMap().Add(ACCOMPANY_SKILL_KEY, NewAbility(0));
		profile.getMainHeroMap().Add((int)Type_MainCharacter.MAIN_HERO_MELRANOR, mainHero);

		for (int heroId = 1; heroId <= HERO_COUNT; heroId++) {
			GameCharacter hero = NewCharacter(heroId, string.Empty, 0);
			// Skill 1 is the hero's passive skill (its combo id is the hero id), 2-4 the skills of
			// its status page, 100 its own ability.
			hero.getSkillMap().Add(1, NewPassive(heroId));
			for (int skill = 2; skill <= 4; skill++) {
				hero.getSkillMap().Add(skill, NewCombo(skill, 0));
			}
			hero.getSkillMap().Add(ACCOMPANY_SKILL_KEY, NewAbility(heroId));
			// Gear slots 1-3 of the status page.
			for (int slot = 1; slot <= 3; slot++) {
				hero.getWeaponMap().Add(slot, NewWeapon(slot, slot, 0));
			}
			profile.getUserHeroMap().Add(heroId, hero);
		}
		// Every achievement starts at its first tier (open condition 0), keyed by its type.
		foreach (int type in AchievementDatabase.getInstatnce().getAchieveTypes()) {
			foreach (GameAchievement tier in AchievementDatabase.getInstatnce().getAchieveTableByType(type).Values) {
				if (tier.getGameAchievementOpenCondition() == "0") {
					profile.getUserAchievementMap().Add(type, tier);
				}
			}
		}

		getInstance().gameProfile = profile;
		// The super tools' charges (750-755) and the levels of the three tools not given at the
		// start (703-705; SmallUIScript.RecoverData gives 700-702 level 1) start at 0:
		// ToolsUserScript reads them from the map directly, as TreasureRoomScript.AddStarExp does
		// the treasure level (143).
		foreach (int id in new int[] { 143, 703, 704, 705, 750, 751, 752, 753, 754, 755 }) {
			getUserSettingMapItem(id);
		}
		setUserSettingMapValue(GameKey.UserSettingMapItem.GameAchiOrStatis_MaxMissionReach, 1);
		setUserSettingMapValue(GameKey.UserSettingMapItem.CurrentHasMovieClip, -1);
		FormulaUtils.RefreshMainHero(profile);
		FormulaUtils.RefreshAllHeroCost(profile);
		getInstance().TakeGameProfile(profile);
		getInstance().RefreshAllMissionValue();
	}

	/// <summary>
	/// One entry, not owned (level 0), for every main weapon the hero database lists, so the
	/// weapon board can unlock it in place.
	/// </summary>
	private static void AddMainWeapons(GameCharacter mainHero) {
		foreach (KeyValuePair<int, GameWeapon> pair in HeroCharacterDatabase.getInstatnce().GetMainWeapon()) {
			if (mainHero.getWeaponMap().ContainsKey(pair.Key)) {
				continue;
			}
			GameWeapon weapon = new GameWeapon();
			weapon.copyFrom(pair.Value);
			weapon.setGameWeaponLevel(0d);
			mainHero.getWeaponMap().Add(pair.Key, weapon);
		}
	}

	private static GameCharacter NewCharacter(int id, string name, double level) {
		GameCharacter character = new GameCharacter();
		character.setCharacterId(id);
		character.setCharacterDisplayName(name);
		character.setLevel(level);
		character.setHp(0d);
		return character;
	}

	private static GameWeapon NewWeapon(long id, int applyTo, double level) {
		GameWeapon weapon = new GameWeapon();
		weapon.setGameWeaponId(id);
		weapon.setGameWeaponApplyTo(applyTo);
		weapon.setGameWeaponLevel(level);
		return weapon;
	}

	private static GameCombo NewCombo(int id, double level) {
		GameCombo combo = new GameCombo();
		combo.setGameComboId(id);
		combo.setGameComboLevel(level);
		return combo;
	}

	/// <summary>
	/// A skill not learnt yet: level -1 (SkillObjectScript.upLevel counts the step to 0 in setting
	/// 127/128 and shows its button), its base effect and step by id from
	/// FormulaUtils.InitializeActiveSkill.
	/// </summary>
	private static GameCombo NewSkill(int id) {
		GameCombo combo = NewCombo(id, -1);
		FormulaUtils.InitializeActiveSkill(combo);
		return combo;
	}

	/// <summary>
	/// A hero's ability (key 100; hero 0 is the main hero): its type and base effect from
	/// FormulaUtils.AddAbilityForHero; CalculateTheAbility gives its effect by star level.
	/// </summary>
	private static GameCombo NewAbility(int heroId) {
		GameCombo combo = NewCombo(ACCOMPANY_SKILL_KEY, 0);
		FormulaUtils.AddAbilityForHero(heroId, combo);
		return combo;
	}

	/// <summary>
	/// A helper's passive skill (combo id the hero id), not learnt yet (level -1), with the
	/// PASSIVE_ numbers; its cool-down (read by HeroHelper and SkillObjectScript's timer bar) is the
	/// recharge time FormulaUtils.GetSkillRechargeTime starts from: Skill1..8_CoolDownTime, 300 s
	/// for other ids.
	/// </summary>
	private static GameCombo NewPassive(int heroId) {
		ObscuredDouble[] seconds = { FormulaUtils.Skill1_CoolDownTime, FormulaUtils.Skill2_CoolDownTime,
			FormulaUtils.Skill3_CoolDownTime, FormulaUtils.Skill4_CoolDownTime, FormulaUtils.Skill5_CoolDownTime,
			FormulaUtils.Skill6_CoolDownTime, FormulaUtils.Skill7_CoolDownTime, FormulaUtils.Skill8_CoolDownTime };
		GameCombo combo = NewCombo(heroId, -1);
		combo.setGameBaseComboEffect(PASSIVE_BASE_EFFECT);
		combo.setGameComboNextLevelAddValue(PASSIVE_EFFECT_STEP);
		combo.setGameComboEffectTime(PASSIVE_EFFECT_TIME);
		combo.setGameComboCoolDownSecond(heroId <= seconds.Length ? seconds[heroId - 1] : (ObscuredDouble)300d);
		return combo;
	}

	/// <summary>
	/// The time travel: progress bought with coins goes back to the start (mission 1 wave 0, the
	/// main hero to level 1, helper heroes, their status skills and gear to level 0, the main
	/// hero's skills and the passive skills not learnt as in a new profile, cool-downs and
	/// revive timers cleared, the kills of this round); what was bought with diamonds or cubes
	/// stays (diamonds, cubes, main weapons, treasures, super tools), and so do the counters and
	/// achievements. The caller sets the coins to 0 and counts the round (setting 149).
	/// </summary>
	public static void ResetDataForReBoot() {
		GameProfile profile = getInstance().GetGameProfile();
		profile.setUserCurrentMissionId(1d);
		profile.setUserCurrentMissionWave(0d);
		foreach (GameCharacter mainHero in profile.getMainHeroMap().Values) {
			mainHero.setLevel(1d);
			mainHero.setHp(0d);
			foreach (KeyValuePair<int, GameCombo> skill in mainHero.getSkillMap()) {
				if (skill.Key != ACCOMPANY_SKILL_KEY) {
					skill.Value.copyFrom(NewSkill(skill.Key));
				}
			}
		}
		foreach (GameCharacter hero in profile.getUserHeroMap().Values) {
			hero.setLevel(0d);
			hero.setHp(0d);
			foreach (GameCombo combo in hero.getSkillMap().Values) {
				combo.setGameComboLevel(0d);
				combo.setGameComboCoolDownSecond(0d);
			}
			hero.getSkillMap()[1].copyFrom(NewPassive(hero.getCharacterId()));
			foreach (GameWeapon gear in hero.getWeaponMap().Values) {
				gear.setGameWeaponLevel(0d);
			}
		}
		setUserSettingMapValue((int)USER_RECORD_IN_SETTING.Final_enemy_defeated, 0);
		setUserSettingMapValue((int)USER_RECORD_IN_SETTING.Final_boss_defeated, 0);
		getInstance().RefreshAllMissionValue();
		Notify(getInstance().heroChangeCallbacks);
	}


	/// <summary>
	/// The current profile as bytes (GameProfile.serialize).
	/// </summary>
	public static byte[] GameProfileToByteArray() {
		using (MemoryStream stream = new MemoryStream()) {
			using (BinaryWriter writer = new BinaryWriter(stream)) {
				getInstance().GetGameProfile().serialize(writer);
				writer.Flush();
				return stream.ToArray();
			}
		}
	}

	/// <summary>
	/// A profile read from bytes (GameProfile.deserialize); null when the bytes are not a profile.
	/// </summary>
	public static GameProfile ByteArrayToGameProfile(byte[] data) {
		if (data == null || data.Length == 0) {
			return null;
		}
		try {
			using (MemoryStream stream = new MemoryStream(data)) {
				using (BinaryReader reader = new BinaryReader(stream)) {
					GameProfile profile = new GameProfile();
					profile.deserialize(reader);
					return profile;
				}
			}
		} catch (Exception e) {
			Debug.LogError("ByteArrayToGameProfile: unreadable profile: " + e.Message);
			return null;
		}
	}

	/// <summary>
	/// The folder of the save files, ending in "/".
	/// </summary>
	public static string SaveFilePath() {
		return Application.persistentDataPath + "/";
	}

	private static string SaveFileIdentifier(string fileName) {
		return SaveFilePath() + fileName + "?encrypt=true&password=" + saveGameKey;
	}

	/// <summary>
	/// Loads the saved profile ("savedGames", else the backup "savedGamesBackup") and makes it
	/// current. False when there is no readable save.
	/// </summary>
	public static bool LoadGameProfile_Locally() {
		foreach (string fileName in new string[] { saveFileName, backupFileName }) {
			string identifier = SaveFileIdentifier(fileName);
			if (!ES2.Exists(identifier)) {
				continue;
			}
			GameProfile profile = ByteArrayToGameProfile(ES2.Load<byte[]>(identifier));
			if (profile != null) {
				getInstance().gameProfile = profile;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Writes the current profile to "savedGames" now, on the calling thread.
	/// </summary>
	public static void SaveGameProfile_Locally() {
		ES2.Save(GameProfileToByteArray(), SaveFileIdentifier(saveFileName));
	}
}
