/*
 * Loads the game's texts once into a single shared instance, filling its public string fields and
 * TextTable fields by reflection on the key names, and the numbered langMap texts by id.
 * initDatabase uses the isLoaded and isLoading flags and a queue of callbacks so that callers
 * share one load. LoadText either runs as a coroutine on the given manager or, with no manager, is
 * stepped to its end within the call. Once the text is parsed, it runs each queued callback once.
 * A key the file lacks leaves its field as string.Empty, and its table entry reads as empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The game's texts, read from the text table Resources/Text/GameText.txt: one entry a line,
/// "Key=Text" for a field of this class, "Key[i]=Text" for an entry of one of its tables and
/// "langMap[id]=Text" for the numbered texts (speeches, notices); "#" starts a comment line and
/// "\n" in a text is a line break.
/// </summary>
public class GameText {

	/// <summary>
	/// A list of texts read by index; an index the table does not hold reads as an empty text.
	/// </summary>
	public class TextTable {
		/// <summary>
		/// Keyed by long, so indices may be sparse or large without gaps being stored.
		/// </summary>
		private Dictionary<long, string> texts = new Dictionary<long, string>();

		public string this[long index] {
			get {
				string text;
				return texts.TryGetValue(index, out text) ? text : string.Empty;
			}
			set {
				// Overwrites, so when the file repeats an index, the later line wins.
				texts[index] = value;
			}
		}

		public bool ContainsKey(long index) {
			return texts.ContainsKey(index);
		}
	}

	/// <summary>
	/// Created on the first getInstance call and kept for the rest of the run.
	/// </summary>
	private static GameText instance;

	/// <summary>
	/// Set after parsing even when the file was not found, so a failed load is not tried again and
	/// the texts stay empty.
	/// </summary>
	private bool isLoaded;
	private bool isLoading;
	/// <summary>
	/// Callbacks of callers who arrived before the load finished, run in arrival order by LoadText.
	/// </summary>
	private List<Action> waitingCallbacks = new List<Action>();

	public Dictionary<int, string> langMap = new Dictionary<int, string>();

	public TextTable Achievement_Name = new TextTable();
	public TextTable DropOff_Name = new TextTable();
	public TextTable Enemy_Name = new TextTable();
	public TextTable Hero_Career_WithColor = new TextTable();
	public TextTable Hero_Name = new TextTable();
	public TextTable HeroSkill_Name = new TextTable();
	public TextTable MainHeroGirlHair = new TextTable();
	public TextTable MainHeroHair = new TextTable();
	public TextTable MainHeroHat = new TextTable();
	public TextTable MainHeroPower = new TextTable();
	public TextTable MainHeroTrail = new TextTable();
	public TextTable MainHeroWeapon = new TextTable();
	public TextTable MainSkill_AddEffect = new TextTable();
	public TextTable MainSkill_Des = new TextTable();
	public TextTable MainSkill_Name = new TextTable();
	public TextTable PassiveSkill_Des = new TextTable();
	public TextTable PassiveSkill_Name = new TextTable();
	public TextTable RankTitle = new TextTable();
	public TextTable StableEq_Effect = new TextTable();
	public TextTable SuperTool_Effect = new TextTable();
	public TextTable Tool_Des = new TextTable();
	public TextTable Tool_Name = new TextTable();
	public TextTable TreasureRoom_Items = new TextTable();
	public TextTable TreasureRoom_Unlocks = new TextTable();

	public string Ach_Finish = string.Empty;
	public string Ads_CdSkill = string.Empty;
	public string Ads_WatchAds = string.Empty;
	public string Ads_WinCoins = string.Empty;
	public string Ads_WinDiamond = string.Empty;
	public string BtnCommon_AllIn = string.Empty;
	public string BtnCommon_Develop = string.Empty;
	public string BtnCommon_levelUp = string.Empty;
	public string BtnCommon_upgrade = string.Empty;
	public string CloudSave_ConnectToGooglePlayService = string.Empty;
	public string CloudSave_Download = string.Empty;
	public string CloudSave_Download_Notification = string.Empty;
	public string CloudSave_Fail = string.Empty;
	public string CloudSave_LoadSuccess = string.Empty;
	public string CloudSave_Success = string.Empty;
	public string CloudSave_Upload = string.Empty;
	public string CloudSave_Upload_Notification = string.Empty;
	public string Common_Cancel = string.Empty;
	public string Common_Coin_Not_enough = string.Empty;
	public string Common_Confirm = string.Empty;
	public string Common_Diamond_Not_enough = string.Empty;
	public string Common_LearnSkill = string.Empty;
	public string Common_Locked = string.Empty;
	public string Common_LV_Not_enough = string.Empty;
	public string Common_NeedToUnlockHeroFirst = string.Empty;
	public string Common_Network_ComboAttack = string.Empty;
	public string Common_Network_HeroAttack = string.Empty;
	public string Common_Network_MainAttack = string.Empty;
	public string Common_Not_Enough_Cube = string.Empty;
	public string Common_Recovery = string.Empty;
	public string Common_RecoveryPurchase = string.Empty;
	public string Common_Stage_Not_enough = string.Empty;
	public string Common_SuggestLevel = string.Empty;
	public string Common_Total_Assets = string.Empty;
	public string Common_Unlock = string.Empty;
	public string Community_MyTeam = string.Empty;
	public string Community_RoomPeople = string.Empty;
	public string Community_TeamLeaderNoti = string.Empty;
	public string Community_TeamList = string.Empty;
	public string Community_TeamMemberNoti = string.Empty;
	public string DefaultPlayerName = string.Empty;
	public string Diamond_diamond = string.Empty;
	public string Diamond_extraBouns = string.Empty;
	public string Hero_changeName = string.Empty;
	public string Hero_heroStatus = string.Empty;
	public string HeroDie_reviveAlready = string.Empty;
	public string HeroDie_reviveNow = string.Empty;
	public string HeroDie_timeTillRevive = string.Empty;
	public string HeroKilled_Discount = string.Empty;
	public string HiFriend_FailConnectMasterServer = string.Empty;
	public string HiFriend_FailConnectPlayer = string.Empty;
	public string HiFriend_IDBeInputed = string.Empty;
	public string HiFriend_Inputed = string.Empty;
	public string HiFriend_InputSuccess = string.Empty;
	public string MainHero_ability = string.Empty;
	public string MainHero_chargeAttack_Ready = string.Empty;
	public string Mission_BonusMission = string.Empty;
	public string Mission_BossChallenge = string.Empty;
	public string Mission_ChallengeCompleted = string.Empty;
	public string Mission_ChallengeFailed = string.Empty;
	public string Mission_FreeForFirstTime = string.Empty;
	public string Mission_PlayEnterElementTitle = string.Empty;
	public string Mission_PlayEnterMultipleBoss = string.Empty;
	public string Mission_RetreatFromBoss = string.Empty;
	public string Mission_ReturnBackToMission = string.Empty;
	public string Mission_Text = string.Empty;
	public string Mission_TimeChallenge = string.Empty;
	public string Mission_UnlockNewTreasureRoom = string.Empty;
	public string MonColl_AllReward = string.Empty;
	public string MonColl_Killed = string.Empty;
	public string Notice_notice = string.Empty;
	public string Notification = string.Empty;
	public string Notification_Finish = string.Empty;
	public string Notification_FinishContent_Multiplayer = string.Empty;
	public string Quit_Desc = string.Empty;
	public string Quit_Title = string.Empty;
	public string Skill_passive = string.Empty;
	public string Text_EnterRoom = string.Empty;
	public string Text_IntroduceRoom = string.Empty;
	public string Text_KillingBoss = string.Empty;
	public string Text_NextLevel = string.Empty;
	public string Text_SpaceCube = string.Empty;
	public string Text_TimeSecond = string.Empty;
	public string Text_TimeTravel = string.Empty;
	public string Tournament_PrizeDiamond = string.Empty;
	public string Weapon_MaxLv = string.Empty;
	public string Common_OpenAtMission = string.Empty;
	public string HeroKilled_lostDPS = string.Empty;
	public string HiFriend_InputCount = string.Empty;
	public string MonColl_Target = string.Empty;
	public string QuestProgress_TakeStar = string.Empty;
	public string Text_Cube_Not_EnoughMain = string.Empty;
	public string Text_TimeTravel_Dia = string.Empty;
	public string Text_TimeTravel_Reward = string.Empty;

	public static GameText getInstance() {
		if (instance == null) {
			instance = new GameText();
		}
		return instance;
	}

	/// <summary>
	/// Reads the text table in a coroutine of the mission manager and then calls back (callback may
	/// be null). Once read, later calls only call back.
	/// </summary>
	public void initDatabase(MissionManager mm, Action callback) {
		if (isLoaded) {
			if (callback != null) {
				callback();
			}
			return;
		}
		// Queued before the isLoading check, so a caller arriving while a load is running is still
		// called back when that load ends.
		if (callback != null) {
			waitingCallbacks.Add(callback);
		}
		if (isLoading) {
			return;
		}
		isLoading = true;
		if (mm != null) {
			mm.StartCoroutine(LoadText());
		} else {
			// With no MonoBehaviour to run the coroutine, the enumerator is drained here. The
			// yield hands back the request without waiting, so parsing and every queued callback
			// finish before initDatabase returns.
			IEnumerator loading = LoadText();
			while (loading.MoveNext()) {
			}
		}
	}

	private IEnumerator LoadText() {
		ResourceRequest request = Resources.LoadAsync("Text/GameText", typeof(TextAsset));
		yield return request;
		TextAsset asset = request.asset as TextAsset;
		if (asset == null) {
			// If the request gave no TextAsset, a blocking load of the same resource is tried once
			// more.
			asset = Resources.Load("Text/GameText") as TextAsset;
		}
		if (asset != null) {
			Parse(asset.text);
		} else {
			Debug.LogError("GameText: Resources/Text/GameText not found");
		}
		isLoaded = true;
		isLoading = false;
		// Copied and cleared before invoking, so a callback that calls initDatabase again (now
		// isLoaded) is called back directly and cannot change the list being walked.
		Action[] callbacks = waitingCallbacks.ToArray();
		waitingCallbacks.Clear();
		foreach (Action callback in callbacks) {
			callback();
		}
	}

	/// <summary>
	/// Fills the fields, tables and langMap from the lines of the text table.
	/// </summary>
	public void Parse(string content) {
		string[] lines = content.Split('\n');
		foreach (string rawLine in lines) {
			string line = rawLine.TrimEnd('\r');
			// Comment lines may be indented, since the '#' test is made after TrimStart.
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) {
				continue;
			}
			int eq = line.IndexOf('=');
			// Skips lines with no '=' and lines that start with '=', which would give an empty
			// key.
			if (eq <= 0) {
				continue;
			}
			string key = line.Substring(0, eq).Trim();
			// Only the first '=' splits the line, so a text may itself contain '='. The text is
			// not trimmed, so spaces after '=' are kept. The two characters backslash and n become
			// a real line break.
			string text = line.Substring(eq + 1).Replace("\\n", "\n");
			int open = key.IndexOf('[');
			// For "Hero_Name[3]=Knight": the key "Hero_Name[3]" has length 12 and '[' at 9, so
			// name is "Hero_Name" and indexText is Substring(10, 1) = "3".
			if (open > 0 && key.EndsWith("]")) {
				string name = key.Substring(0, open);
				string indexText = key.Substring(open + 1, key.Length - open - 2);
				long index;
				// NumberStyles.Integer allows a leading sign and surrounding spaces, so "-1" and "
				// 5 " are accepted as indices.
				if (!long.TryParse(indexText, NumberStyles.Integer, CultureInfo.InvariantCulture, out index)) {
					Debug.LogError("GameText: bad index in " + key);
					continue;
				}
				if (name == "langMap") {
					// langMap is handled before the reflection lookup. The long index is cast to
					// int, and a repeated id overwrites the earlier text.
					langMap[(int)index] = text;
					continue;
				}
				// GetField without binding flags finds public fields only, and the type check
				// keeps a line from writing anything but a TextTable. An unknown name is logged
				// and the line is dropped.
				FieldInfo tableField = typeof(GameText).GetField(name);
				if (tableField != null && tableField.FieldType == typeof(TextTable)) {
					((TextTable)tableField.GetValue(this))[index] = text;
				} else {
					Debug.LogError("GameText: no table " + name);
				}
			} else {
				// Field names are matched case-sensitively. A public field that is not a string,
				// such as a TextTable named without an index, is rejected.
				FieldInfo field = typeof(GameText).GetField(key);
				if (field != null && field.FieldType == typeof(string)) {
					field.SetValue(this, text);
				} else {
					Debug.LogError("GameText: no text field " + key);
				}
			}
		}
	}

	/// <summary>
	/// The description of an effect type (GameKey.EffectType, the SuperTool_Effect entry) with its
	/// value: the value replaces "&lt;VALUE&gt;", or is added as " +value%".
	/// </summary>
	public string GetSkillEffectDesc(int effectType, double value) {
		// Effect types count from 1 and the table from 0, so effect type 14 reads entry 13. A
		// missing entry gives an empty desc, and the result is just " +value%".
		string desc = SuperTool_Effect[effectType - 1];
		string shown = FormatUtils.FormatSkillPower(value);
		// A text with the marker gets the formatted value in its place, with no "%" added.
		// Otherwise the value and "%" are appended.
		if (desc.Contains("<VALUE>")) {
			return desc.Replace("<VALUE>", shown);
		}
		return desc + " +" + shown + "%";
	}

	/// <summary>
	/// The language of the device's culture by its English name ("English", "Japanese"), which
	/// SoundFXManager compares to pick the voice language.
	/// </summary>
	public static string CountryDetect() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Walks up to the neutral culture, so "en-US" becomes "en", whose EnglishName is
		// "English". It stops before the invariant culture, whose Name is empty.
		while (culture.Parent != null && culture.Parent != CultureInfo.InvariantCulture && !string.IsNullOrEmpty(culture.Parent.Name)) {
			culture = culture.Parent;
		}
		// Reached when the current culture is itself the invariant one, which has an empty name;
		// English is then the default.
		if (string.IsNullOrEmpty(culture.Name)) {
			return "English";
		}
		return culture.EnglishName;
	}
}
