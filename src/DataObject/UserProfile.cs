/*
 * Holds one player's profile as private fields behind get/set pairs, and moves that state to and
 * from a binary stream. serialize writes the base-class attributes first and then every field in
 * one fixed order, and the two deserialize overloads read that same order back, one from a
 * BinaryReader and one from a BinaryReader2. Each string is read back as an Int32 byte count
 * followed by that many UTF-8 bytes, each list as an Int32 count followed by its elements' own
 * records, and each map as a count followed by key-then-value pairs. copyFrom deep-copies another
 * UserProfile's fields into this instance, toString runs the scalar and string fields together
 * into one string, and NewInstance hands out a blank profile.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DataObject
{
	/// <summary>
	/// The attribute opts the type into .NET runtime serialization; the byte layout produced by the
	/// hand-written serialize and deserialize methods below does not depend on it.
	/// </summary>
	[Serializable]
	public class UserProfile : AbstractContent
	{
		/// <summary>
		/// Written as an 8-byte Int64 and read back with ReadInt64, making it the first value in
		/// the stream after the base-class attributes.
		/// </summary>
		private long userGameID;
		private long userCreateAccountTime;
		/// <summary>
		/// Unlike the other fields this one has no user prefix. Renaming it means changing its
		/// getter, setter, serialize, both deserialize overloads, copyFrom and toString together.
		/// </summary>
		private long FaceBookID;
		/// <summary>
		/// String fields start as string.Empty rather than null, so a newly built profile carries
		/// empty text in each of them until a setter or deserialize replaces it.
		/// </summary>
		private string userPasswd = string.Empty;
		private string userRemark = string.Empty;
		private int userTrophy;
		private string userCommand = string.Empty;
		private string userDisplayName = string.Empty;
		private int userLv;
		/// <summary>
		/// This is a long, while userLv is an int. serialize writes 8 bytes for it and deserialize
		/// reads it with ReadInt64, so changing its type shifts the offset of every later field in
		/// the stream.
		/// </summary>
		private long userExp;
		private int userGrade;
		private int userCurrentEnergy;
		private int userBaseEnergy;
		private int userCoins;
		private int userDiamond;
		private int userFriendPoint;
		private int userPotion;
		private int userBomb;		
		/// <summary>
		/// Every collection field starts as an empty instance. Because deserialize appends to the
		/// lists, a profile fresh from the constructor ends up holding exactly the elements found
		/// in the stream.
		/// </summary>
		private List<DrawCardRequest> userDrawCardRequest = new List<DrawCardRequest>();
		private int userPurchasedCrystal;
		private int userBaseCardCap;
		private int userExtraCardCap;
		private int userCardCost;
		private int userExtraCardCost;
		/// <summary>
		/// The cards are serialized as a count and then one CharacterObject record per element, in
		/// list order.
		/// </summary>
		private List<CharacterObject> userAllCardList = new List<CharacterObject>();
		/// <summary>
		/// Keyed by int. Each entry is written as its Int32 key followed by the PlayerTeam record.
		/// On read, the map is cleared and refilled with Dictionary.Add, which throws on a repeated
		/// key.
		/// </summary>
		private Dictionary<int, PlayerTeam> userPlayerTeams = new Dictionary<int, PlayerTeam>();
		/// <summary>
		/// This is one of only two fields with a non-zero starting value. A fresh profile reports 1
		/// here until a setter, deserialize or copyFrom changes it.
		/// </summary>
		private int userMaxTeamAvailable = 1;
		private long userCommunityId;
		private long userCommunityTeamId;
		private string userCommunityTeamName = string.Empty;
		private int userCommunityGrade;
		/// <summary>
		/// Friends are held as MiniUserProfile records, and each one is serialized inside this
		/// profile's stream.
		/// </summary>
		private List<MiniUserProfile> userFriendList = new List<MiniUserProfile>();
		private string userSlogan = string.Empty;
		private int userExtraFriend;
		private int userMaxFriendAmount;
		private List<MailReceived> userMailReceived = new List<MailReceived>();
		/// <summary>
		/// BinaryWriter writes a bool as a single byte, and deserialize reads it back with
		/// ReadBoolean, so this field takes one byte in the stream where the ints take four.
		/// </summary>
		private	bool userBattleing;
		/// <summary>
		/// Starts at 1 rather than 0, like userMaxTeamAvailable. A NewInstance profile therefore
		/// reports state 1 before any data is loaded.
		/// </summary>
		private int userCurrentMissionState = 1;
		private long userUseOrRecoverHpTime;
		private long userLastOnlineTime;
		private int userTotalOnlineDay;
		private int userHadLoginDay;
		private int userContinuousOnlineDay;
		private List<EventMissionList> userEventMissionList = new List<EventMissionList>();
		private List<PowerAbility> userPowerAbilityList = new List<PowerAbility>();
		/// <summary>
		/// Serialized and rebuilt like userPlayerTeams: an Int32 key precedes each RankerDetail,
		/// and the map is cleared before it is read back.
		/// </summary>
		private Dictionary<int, RankerDetail> userRankerDetailMap = new Dictionary<int, RankerDetail>();
		/// <summary>
		/// Keyed by int with the same key-then-value layout. Its count follows the ranker map
		/// directly in the stream.
		/// </summary>
		private Dictionary<int, UserSetting> userSettingMap = new Dictionary<int, UserSetting>();
		private int userSpecial;
		private int userLuckyDrawIdx;
		private int userLuckyDrawKey;
		private int userLuckyDrawLastState;
		private int userLuckyDrawDiamond;
		private int userCurrentPowerAbility;
		/// <summary>
		/// A string written with putString and read back as length-prefixed UTF-8, placed between
		/// userCurrentPowerAbility and userMainCharBaseAtk in the stream.
		/// </summary>
		private string userPurchaseReceipt = string.Empty;
		private int userMainCharBaseAtk;
		private int userMainCharBaseHp;
		private int userMainCharAdditionalAtk;
		private int userMainCharAdditionalHp;
		/// <summary>
		/// userMainCharCurrentWeapon is stored as a separate int after this list in the stream, not
		/// as part of any list element.
		/// </summary>
		private List<MainCharWeapon> userMainCharWeaponList = new List<MainCharWeapon>();
		private int userMainCharCurrentWeapon;
		/// <summary>
		/// The two Runes lists are written and read separately, the using list first. copyFrom
		/// builds new Runes objects for each list, so one object held in both lists of the source
		/// becomes two distinct objects in the copy.
		/// </summary>
		private List<Runes> userMainCharUsingRunesList = new List<Runes>();
		private List<Runes> userMainCharAllRunesList = new List<Runes>();
		private long userLastDrawRunsTime;
		private int userDrawedRunesTime;
		/// <summary>
		/// This is the last field in the stream. A new field must be added at the same position in
		/// serialize, in both deserialize overloads, and in copyFrom, or every reader will misread
		/// what follows.
		/// </summary>
		private string userPushNotificationDeviceID = string.Empty;
		
		/// <summary>
		/// Nothing is done here; every starting value comes from the field initializers above.
		/// </summary>
		public UserProfile()
		{
		}
		
		public long getUserGameID()
		{
			// Scalar getters such as this one return the stored value. Nothing is computed or
			// checked on the way out.
			return this.userGameID;
		}
		
		public void setUserGameID(long value)
		{
			// Setters store the given value as is. No range or identity checks are made anywhere
			// in this class.
			this.userGameID = value;	
		}
		
		public long getUserCreateAccountTime()
		{
			return this.userCreateAccountTime;
		}
		
		public void setUserCreateAccountTime(long value)
		{
			this.userCreateAccountTime = value;	
		}
		
		public long getFaceBookID()
		{
			return this.FaceBookID;
		}
		
		public void setFaceBookID(long value)
		{
			this.FaceBookID = value;	
		}
		
		public string getUserPasswd()
		{
			// Returns the field exactly as it was last set, deserialized or copied.
			return this.userPasswd;
		}
		
		public void setUserPasswd(string value)
		{
			// The value is kept unchanged and is later written by serialize, included in toString,
			// and copied by copyFrom.
			this.userPasswd = value;	
		}
		
		public string getUserRemark()
		{
			return this.userRemark;
		}
		
		public void setUserRemark(string value)
		{
			this.userRemark = value;	
		}
		
		public int getUserTrophy()
		{
			return this.userTrophy;
		}
		
		public void setUserTrophy(int value)
		{
			this.userTrophy = value;	
		}
		
		public string getUserCommand()
		{
			return this.userCommand;
		}
		
		public void setUserCommand(string value)
		{
			this.userCommand = value;	
		}
		
		public string getUserDisplayName()
		{
			// Returns the display name string. For a blank profile this is string.Empty.
			return this.userDisplayName;
		}
		
		public void setUserDisplayName(string value)
		{
			this.userDisplayName = value;	
		}
		
		public int getUserLv()
		{
			return this.userLv;
		}
		
		public void setUserLv(int value)
		{
			this.userLv = value;	
		}
		
		public long getUserExp()
		{
			return this.userExp;
		}
		
		public void setUserExp(long value)
		{
			// The full long range is kept; serialize writes it as 8 bytes.
			this.userExp = value;	
		}
		
		public int getUserGrade()
		{
			return this.userGrade;
		}
		
		public void setUserGrade(int value)
		{
			this.userGrade = value;	
		}
		
		public int getUserCurrentEnergy()
		{
			return this.userCurrentEnergy;
		}
		
		public void setUserCurrentEnergy(int value)
		{
			this.userCurrentEnergy = value;	
		}
		
		public int getUserBaseEnergy()
		{
			return this.userBaseEnergy;
		}
		
		public void setUserBaseEnergy(int value)
		{
			this.userBaseEnergy = value;	
		}
		
		public int getUserCoins()
		{
			return this.userCoins;
		}
		
		public void setUserCoins(int value)
		{
			// The coin count is an int and is serialized in 4 bytes. No bounds are applied when it
			// is set.
			this.userCoins = value;	
		}
		
		public int getUserDiamond()
		{
			return this.userDiamond;
		}
		
		public void setUserDiamond(int value)
		{
			this.userDiamond = value;	
		}
		
		public int getUserFriendPoint()
		{
			return this.userFriendPoint;
		}
		
		public void setUserFriendPoint(int value)
		{
			this.userFriendPoint = value;	
		}
		
		public int getUserPotion()
		{
			return this.userPotion;
		}
		
		public void setUserPotion(int value)
		{
			this.userPotion = value;	
		}
		
		public int getUserBomb()
		{
			return this.userBomb;
		}
		
		public void setUserBomb(int value)
		{
			this.userBomb = value;	
		}
		
		public List<DrawCardRequest> getUserDrawCardRequest()
		{
			// Returns the live list, not a copy. Adding to or removing from it changes this
			// profile and what the next serialize call writes.
			return this.userDrawCardRequest;
		}
		
		public void setUserDrawCardRequest(List<DrawCardRequest> value)
		{
			// Stores the caller's list reference, so later changes the caller makes to that list
			// show up here. A null list would make serialize fail at .Count and copyFrom fail at
			// Clear.
			this.userDrawCardRequest = value;	
		}
		

		public int getUserPurchasedCrystal()
		{
			return this.userPurchasedCrystal;
		}
		
		public void setUserPurchasedCrystal(int value)
		{
			this.userPurchasedCrystal = value;	
		}
		
		public int getUserBaseCardCap()
		{
			return this.userBaseCardCap;
		}
		
		public void setUserBaseCardCap(int value)
		{
			this.userBaseCardCap = value;	
		}
		
		public int getUserExtraCardCap()
		{
			return this.userExtraCardCap;
		}
		
		public void setUserExtraCardCap(int value)
		{
			this.userExtraCardCap = value;	
		}
		
		public int getUserCardCost()
		{
			return this.userCardCost;
		}
		
		public void setUserCardCost(int value)
		{
			this.userCardCost = value;	
		}
		
		public int getUserExtraCardCost()
		{
			return this.userExtraCardCost;
		}
		
		public void setUserExtraCardCost(int value)
		{
			this.userExtraCardCost = value;	
		}
		
		public List<CharacterObject> getUserAllCardList()
		{
			// Returns the live card list. copyFrom on another profile reads it through this
			// getter.
			return this.userAllCardList;
		}
		
		public void setUserAllCardList(List<CharacterObject> value)
		{
			// Replaces the list reference. The previous list is not cleared or reused.
			this.userAllCardList = value;	
		}
		
		public Dictionary<int, PlayerTeam> getUserPlayerTeams()
		{
			// Returns the live map. Keys added through it must stay unique, or a later deserialize
			// of the written stream will throw in Dictionary.Add.
			return this.userPlayerTeams;
		}
		
		public void setUserPlayerTeams(Dictionary<int, PlayerTeam> value)
		{
			// Stores the map reference as given, shared with the caller.
			this.userPlayerTeams = value;	
		}
		
		public int getUserMaxTeamAvailable()
		{
			// This value is kept apart from the number of entries in userPlayerTeams; nothing in
			// this class compares the two.
			return this.userMaxTeamAvailable;	
		}
		
		public void setUserMaxTeamAvailable(int value)
		{
			this.userMaxTeamAvailable = value;	
		}
		
		public long getUserCommunityId()
		{
			return this.userCommunityId;
		}
		
		public void setUserCommunityId(long value)
		{
			this.userCommunityId = value;	
		}

		public long getUserCommunityTeamId()
		{
			return this.userCommunityTeamId;
		}
		
		public void setUserCommunityTeamId(long value)
		{
			this.userCommunityTeamId = value;	
		}

		public string getUserCommunityTeamName()
		{
			return this.userCommunityTeamName;
		}
		
		public void setUserCommunityTeamName(string value)
		{
			this.userCommunityTeamName = value;	
		}
		
		public int getUserCommunityGrade()
		{
			return this.userCommunityGrade;
		}
		
		public void setUserCommunityGrade(int value)
		{
			this.userCommunityGrade = value;	
		}
		
		public List<MiniUserProfile> getUserFriendList()
		{
			// Returns the live friend list. copyFrom replaces its contents with new
			// MiniUserProfile objects instead of sharing the source's ones.
			return this.userFriendList;
		}
		
		public void setUserFriendList(List<MiniUserProfile> value)
		{
			// The list reference is shared with the caller after this call.
			this.userFriendList = value;	
		}
		
		public string getUserSlogan()
		{
			return this.userSlogan;
		}
		
		public void setUserSlogan(string value)
		{
			this.userSlogan = value;	
		}

		public int getUserExtraFriend()
		{
			return this.userExtraFriend;
		}
		
		public void setUserExtraFriend(int value)
		{
			this.userExtraFriend = value;	
		}
		
		public int getUserMaxFriendAmount()
		{
			// Kept separate from userExtraFriend and from the friend list's Count; no check links
			// them here.
			return this.userMaxFriendAmount;	
		}
		
		public void setUserMaxFriendAmount(int value)
		{
			this.userMaxFriendAmount = value;	
		}
		
		public List<MailReceived> getUserMailReceived()
		{
			// Returns the live mail list. Its elements are serialized one after another with no
			// per-mail length prefix.
			return this.userMailReceived;
		}
		
		public void setUserMailReceived(List<MailReceived> value)
		{
			// Stores the reference as given. A null value would break serialize and copyFrom.
			this.userMailReceived = value;	
		}
		
		public bool getUserBattleing()
		{
			// Returns the single flag that serialize writes as one byte.
			return this.userBattleing;
		}
		
		public void setUserBattleing(bool value)
		{
            // Sets the flag alone; nothing else in the profile changes with it.
            this.userBattleing = value;
		}
		
		public int getUserCurrentMissionState()
		{
			// Returns 1 for a profile that has never been loaded or set.
			return this.userCurrentMissionState;	
		}
		
		public void setUserCurrentMissionState(int value)
		{
			this.userCurrentMissionState = value;	
		}
		
		public long getUserUseOrRecoverHpTime()
		{
			return this.userUseOrRecoverHpTime;
		}
		
		public void setUserUseOrRecoverHpTime(long value)
		{
			this.userUseOrRecoverHpTime = value;	
		}
		
		public long getUserLastOnlineTime()
		{
			return this.userLastOnlineTime;
		}
		
		public void setUserLastOnlineTime(long value)
		{
			this.userLastOnlineTime = value;	
		}	
		
		public int getUserTotalOnlineDay()
		{
			return this.userTotalOnlineDay;
		}
		
		public void setUserTotalOnlineDay(int value)
		{
			this.userTotalOnlineDay = value;	
		}
		
		public int getUserHadLoginDay()
		{
			return this.userHadLoginDay;
		}
		
		public void setUserHadLoginDay(int value)
		{
			this.userHadLoginDay = value;	
		}
		
		public int getUserContinuousOnlineDay()
		{
			return this.userContinuousOnlineDay;
		}
		
		public void setUserContinuousOnlineDay(int value)
		{
			this.userContinuousOnlineDay = value;	
		}
		
		public List<EventMissionList> getUserEventMissionList()
		{
			// Returns the live list of EventMissionList records.
			return this.userEventMissionList;
		}
		
		public void setUserEventMissionList(List<EventMissionList> value)
		{
			// Stores the list reference, shared with the caller.
			this.userEventMissionList = value;	
		}
		
		public List<PowerAbility> getUserPowerAbilityList()
		{
			// Returns the live list. It is separate from userCurrentPowerAbility, which is a plain
			// int.
			return this.userPowerAbilityList;	
		}
		
		public void setUserPowerAbilityList(List<PowerAbility> value)
		{
			this.userPowerAbilityList = value;	
		}
		
		public Dictionary<int, RankerDetail> getUserRankerDetailMap()
		{
			// Returns the live map keyed by int.
			return this.userRankerDetailMap;	
		}
		
		public void setUserRankerDetailMap(Dictionary<int, RankerDetail> value)
		{
			this.userRankerDetailMap = value;	
		}
		
		public Dictionary<int, UserSetting> getUserSettingMap()
		{
			// Returns the live settings map. copyFrom fills this instance's map with new
			// UserSetting objects, one per source key.
			return this.userSettingMap;	
		}
		
		public void setUserSettingMap(Dictionary<int, UserSetting> value)
		{
			// Stores the map reference as given.
			this.userSettingMap = value;	
		}
		
		public int getUserSpecial()
		{
			return this.userSpecial;	
		}
		
		public void setUserSpecial(int value)
		{
			this.userSpecial = value;	
		}
		
		public int getUserLuckyDrawIdx()
		{
			return this.userLuckyDrawIdx;	
		}
		
		public void setUserLuckyDrawIdx(int value)
		{
			this.userLuckyDrawIdx = value;	
		}
		
		public int getUserLuckyDrawKey()
		{
			return this.userLuckyDrawKey;	
		}
		
		public void setUserLuckyDrawKey(int value)
		{
			this.userLuckyDrawKey = value;	
		}
		
		public int getUserLuckyDrawLastState()
		{
			return this.userLuckyDrawLastState;	
		}
		
		public void setUserLuckyDrawLastState(int value)
		{
			this.userLuckyDrawLastState = value;	
		}	
		
		public int getUserLuckyDrawDiamond()
		{
			return this.userLuckyDrawDiamond;	
		}
		
		public void setUserLuckyDrawDiamond(int value)
		{
			this.userLuckyDrawDiamond = value;	
		}	
		
		public int getUserCurrentPowerAbility()
		{
			return this.userCurrentPowerAbility;	
		}
		
		public void setUserCurrentPowerAbility(int value)
		{
			this.userCurrentPowerAbility = value;	
		}
		
		/// <summary>
		/// Returns the stored string as set; no parsing is done here.
		/// </summary>
		public string getUserPurchaseReceipt()
		{
			return this.userPurchaseReceipt;	
		}
		
		public void setUserPurchaseReceipt(string value)
		{
			this.userPurchaseReceipt = value;	
		}
		
		public int getUserMainCharBaseAtk()
		{
			return this.userMainCharBaseAtk;
		}
		
		public void setUserMainCharBaseAtk(int value)
		{
			this.userMainCharBaseAtk = value;	
		}
		
		public int getUserMainCharBaseHp()
		{
			return this.userMainCharBaseHp;
		}
		
		public void setUserMainCharBaseHp(int value)
		{
			this.userMainCharBaseHp = value;	
		}
		
		public int getUserMainCharAdditionalAtk()
		{
			return this.userMainCharAdditionalAtk; 
		}
		
		public void setUserMainCharAdditionalAtk(int value)
		{
			this.userMainCharAdditionalAtk = value;	
		}
		
		public int getUserMainCharAdditionalHp()
		{
			return this.userMainCharAdditionalHp;	
		}
		
		public void setUserMainCharAdditionalHp(int value)
		{
			this.userMainCharAdditionalHp = value;	
		}
		
		public List<MainCharWeapon> getUserMainCharWeaponList()
		{
			// Returns the live weapon list.
			return this.userMainCharWeaponList;	
		}
		
		public void setUserMainCharWeaponList(List<MainCharWeapon> value)
		{
			this.userMainCharWeaponList = value;	
		}
		
		public int getUserMainCharCurrentWeapon()
		{
			// Returns the int stored apart from the weapon list. This class keeps no link between
			// the two.
			return this.userMainCharCurrentWeapon;	
		}
		
		public void setUserMainCharCurrentWeapon(int value)
		{
			this.userMainCharCurrentWeapon = value;	
		}
		
		public List<Runes> getUserMainCharUsingRunesList()
		{
			// Returns the live list of Runes in use.
			return this.userMainCharUsingRunesList;	
		}
		
		public void setUserMainCharUsingRunesList(List<Runes> value)
		{
			this.userMainCharUsingRunesList = value;	
		}
		
		public List<Runes> getUserMainCharAllRunesList()
		{
			// Returns the live list of all Runes. It is serialized after the using list.
			return this.userMainCharAllRunesList;	
		}
		
		public void setUserMainCharAllRunesList(List<Runes> value)
		{
			this.userMainCharAllRunesList = value;	
		}
		
		public long getUserLastDrawRunsTime()
		{
			// Returns the long value, written as 8 bytes.
			return this.userLastDrawRunsTime;	
		}
		
		public void setUserLastDrawRunsTime(long value)
		{
			this.userLastDrawRunsTime = value;	
		}
		
		public int getUserDrawedRunesTime()
		{
			// Returns the int counter as stored.
			return this.userDrawedRunesTime;	
		}
		
		public void setUserDrawedRunesTime(int value)
		{
			this.userDrawedRunesTime = value;	
		}
		
		public string getUserPushNotificationDeviceID()
		{
			// Returns the last string field, which is also the last value in the serialized
			// stream.
			return this.userPushNotificationDeviceID;
		}
		
		public void setUserPushNotificationDeviceID(string value)
		{
			// Stores the value as is. It is written last by serialize.
			this.userPushNotificationDeviceID = value;
		}	
		
		/// <override>
		/// Write attributes ot UserProfile to BinaryWriter.
		public override void serialize(BinaryWriter writer)
		{
			// write attributes from parent class firstly.
			base.serialize(writer);

			// userGameID
			writer.Write(userGameID);	
			// userCreateAccountTime
			writer.Write(userCreateAccountTime);
			// FaceBookID
			writer.Write(FaceBookID);
			// userPasswd
			putString(userPasswd, writer);
			// userRemark
			putString(userRemark, writer);
			// userTrophy
			writer.Write(userTrophy);
			// userCommand
			putString(userCommand, writer);
			// userDisplayName
			putString(userDisplayName, writer);
			// userLv
			writer.Write(userLv);	
			// userExp
			writer.Write(userExp);
			// userGrade
			writer.Write(userGrade);
			// userCurrentEnergy
			writer.Write(userCurrentEnergy);
			// userBaseEnergy
			writer.Write(userBaseEnergy);
			// userCoins
			writer.Write(userCoins);
			// userDiamond
			writer.Write(userDiamond);
			// userFriendPoint
			writer.Write(userFriendPoint);
			// userPotion
			writer.Write(userPotion);
			// userBomb
			writer.Write(userBomb);
			// userDrawCardRequest
			writer.Write(userDrawCardRequest.Count);
			// Each list is written as its Count followed by the elements in list order.
			// deserialize reads the count first and then exactly that many elements, so each
			// element type's serialize and deserialize must consume the same bytes.
			foreach (DrawCardRequest loop in userDrawCardRequest)
			{
				loop.serialize(writer); // DrawCardRequest need to write in UserProfile!
			}		
			// userPurchasedCrystal
			writer.Write(userPurchasedCrystal);
			// userBaseCardCap
			writer.Write(userBaseCardCap);
			// userExtraCardCap
			writer.Write(userExtraCardCap);
			// userCardCost
			writer.Write(userCardCost);
			// userExtraCardCost
			writer.Write(userExtraCardCost);
			// userAllCardList
			writer.Write(userAllCardList.Count);
			// With 2 cards the stream holds the Int32 2 followed by both CharacterObject records
			// back to back. There is no per-element length, so one misread card shifts every later
			// field.
			foreach (CharacterObject loop in userAllCardList)
			{
				loop.serialize(writer); // CharacterObject(CO)
			}	
			// userPlayerTeams
			writer.Write(userPlayerTeams.Count);
			// Entries are written in the dictionary's enumeration order. The reader rebuilds the
			// map by key, so that order does not matter as long as the keys are distinct.
			foreach (KeyValuePair<int, PlayerTeam> loop in userPlayerTeams)
			{
				// The key goes before its value. A team stored under key 2 appears as the Int32 2
				// followed by that PlayerTeam's record.
				writer.Write(loop.Key);
				loop.Value.serialize(writer); // PlayerTeam need to write in UserProfile!
			}
			// userMaxTeamAvailable
			writer.Write(userMaxTeamAvailable);
			// userCommunityId
			writer.Write(userCommunityId);	
			// userCommunityTeamId
			writer.Write(userCommunityTeamId);	
			// userCommunityTeamName
			putString(userCommunityTeamName, writer);
			// userCommunityGrade
			writer.Write(userCommunityGrade);	
			// userFriendList
			writer.Write(userFriendList.Count);
			// Friend records follow userCommunityGrade and come before the slogan string.
			foreach (MiniUserProfile loop in userFriendList)
			{
				loop.serialize(writer); // MiniUserProfile (MUP)
			}				
			// userSlogan
			putString(userSlogan, writer);
			// userExtraFriend
			writer.Write(userExtraFriend);
			// userMaxFriendAmount
			writer.Write(userMaxFriendAmount);
			// userMailReceived
			writer.Write(userMailReceived.Count);
			// Mail records are written in list order, right after userMaxFriendAmount.
			foreach (MailReceived loop in userMailReceived)
			{
				loop.serialize(writer); // MailReceived(MR)
			}	
			// userBattleing
			writer.Write(userBattleing);
			
			//userCurrentMissionState
			writer.Write(userCurrentMissionState);
			// userUseOrRecoverHpTime
			writer.Write(userUseOrRecoverHpTime);
			// userLastOnlineTime
			writer.Write(userLastOnlineTime);
			// userTotalOnlineDay
			writer.Write(userTotalOnlineDay);
			// userHadLoginDay
			writer.Write(userHadLoginDay);
			// userContinuousOnlineDay
			writer.Write(userContinuousOnlineDay);
			// userEventMissionList
			writer.Write(userEventMissionList.Count);
			// The event mission records come after the six online and time fields.
			foreach (EventMissionList loop in userEventMissionList)
			{
				loop.serialize(writer); // userEventMissionList (EML)
			}	
			// userPowerAbilityList
			writer.Write(userPowerAbilityList.Count);
			// Each PowerAbility writes its own record. The count written just above tells the
			// reader how many to expect.
			foreach (PowerAbility loop in userPowerAbilityList)
			{
				loop.serialize(writer);
			}	
			// userRankerDetailMap
			writer.Write(userRankerDetailMap.Count);
			// Same key-then-value layout as userPlayerTeams, for the ranker entries.
			foreach (KeyValuePair<int, RankerDetail> loop in userRankerDetailMap)
			{
				writer.Write(loop.Key);
				loop.Value.serialize(writer); // RankerDetail need to write in UserProfile!
			}
			// userSettingMap
			writer.Write(userSettingMap.Count);
			// Settings follow the ranker map. Both maps have their counts written before their
			// entries.
			foreach (KeyValuePair<int, UserSetting> loop in userSettingMap)
			{
				writer.Write(loop.Key);
				loop.Value.serialize(writer); // UserSetting need to write in UserProfile!
			}
			// userSpecial
			writer.Write(userSpecial);	
			// userLuckyDrawIdx
			writer.Write(userLuckyDrawIdx);
			// userLuckyDrawKey
			writer.Write(userLuckyDrawKey);
			// userLuckyDrawLastState
			writer.Write(userLuckyDrawLastState);
			// userLuckyDrawDiamond
			writer.Write(userLuckyDrawDiamond);
			// userCurrentPowerAbility
			writer.Write(userCurrentPowerAbility);	
			// userPurchaseReceipt
			putString(userPurchaseReceipt, writer);
			// userMainCharBaseAtk
			writer.Write(userMainCharBaseAtk);	
			// userMainCharBaseHp
			writer.Write(userMainCharBaseHp);	
			// userMainCharAdditionalAtk
			writer.Write(userMainCharAdditionalAtk);	
			// userMainCharAdditionalHp
			writer.Write(userMainCharAdditionalHp);	
			// userMainCharWeaponList
			writer.Write(userMainCharWeaponList.Count);
			// Weapon records come before the single userMainCharCurrentWeapon int.
			foreach (MainCharWeapon loop in userMainCharWeaponList)
			{
				loop.serialize(writer); // MainCharWeapon(MCW)
			}
			// userMainCharCurrentWeapon
			writer.Write(userMainCharCurrentWeapon);	
			// userMainCharUsingRunesList
			writer.Write(userMainCharUsingRunesList.Count);
			// The using list is written first and the all-runes list second; deserialize reads
			// them in that same order.
			foreach (Runes loop in userMainCharUsingRunesList)
			{
				loop.serialize(writer); // Runes(R)
			}
			// userMainCharAllRunesList
			writer.Write(userMainCharAllRunesList.Count);
			// A Runes object present in both lists is written twice, once in each list.
			foreach (Runes loop in userMainCharAllRunesList)
			{
				loop.serialize(writer); // Runes(R)
			}
			// userLastDrawRunsTime
			writer.Write(userLastDrawRunsTime);	
			// userDrawedRunesTime
			writer.Write(userDrawedRunesTime);
			// userPushNotificationDeviceID
			putString(userPushNotificationDeviceID, writer);
		}
		///</override>
		
		/// <override>
		/// Read attributes ot UserProfile from BinaryReader.
		public override void deserialize(BinaryReader reader)
		{
			// read attributes from parent class firstly.
			base.deserialize(reader);

			// userGameID
			userGameID = reader.ReadInt64();
			// userCreateAccountTime
			userCreateAccountTime = reader.ReadInt64();
			// FaceBookID
			FaceBookID = reader.ReadInt64();
			// userPasswd
			int tmpuserPasswdSize = reader.ReadInt32();
			// ReadBytes(n) returns up to n bytes, fewer if the stream ends, and GetString decodes
			// them as UTF-8. A count of 3 followed by the bytes for "abc" gives "abc", a count of
			// 0 gives an empty string, and a negative count makes ReadBytes throw.
			userPasswd = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserPasswdSize));
			// userRemark
			int tmpuserRemarkSize = reader.ReadInt32();
			// Same length-prefixed read. Each string consumes exactly its Int32 prefix plus the
			// stated number of bytes.
			userRemark = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserRemarkSize));
			// userTrophy
			userTrophy = reader.ReadInt32();
			// userCommand
			int tmpuserCommandSize = reader.ReadInt32();
			// Read before userDisplayName and after userTrophy, matching the write order.
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserCommandSize));
			// userDisplayName
			int tmpuserDisplayNameSize = reader.ReadInt32();
			// Decoded as UTF-8 from the byte count just read.
			userDisplayName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserDisplayNameSize));
			// userLv
			userLv = reader.ReadInt32();
			// userExp
			userExp = reader.ReadInt64();
			// userGrade
			userGrade = reader.ReadInt32();
			// userCurrentEnergy
			userCurrentEnergy = reader.ReadInt32();
			// userBaseEnergy
			userBaseEnergy = reader.ReadInt32();
			// userCoins
			userCoins = reader.ReadInt32();
			// userDiamond
			userDiamond = reader.ReadInt32();
			// userFriendPoint
			userFriendPoint = reader.ReadInt32();
			// userPotion
			userPotion = reader.ReadInt32();
			// userBomb
			userBomb = reader.ReadInt32();			
			// userDrawCardRequest
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// The countdown loop reads the count once, then pre-decrements it. A count of 3
				// runs with i1 at 2, 1 and 0, which is three passes. A count of 0 or any negative
				// count runs no pass at all.
				DrawCardRequest loop = new DrawCardRequest();
				loop.deserialize(reader);
				// Each element is appended. This list is not cleared first, unlike the maps below,
				// so deserializing into a profile that already holds requests keeps the old
				// entries ahead of the new ones.
				userDrawCardRequest.Add(loop);
			}
			// userPurchasedCrystal
			userPurchasedCrystal = reader.ReadInt32();
			// userBaseCardCap
			userBaseCardCap = reader.ReadInt32();
			// userExtraCardCap
			userExtraCardCap = reader.ReadInt32();
			// userCardCost
			userCardCost = reader.ReadInt32();
			// userExtraCardCost
			userExtraCardCost = reader.ReadInt32();			
			// userAllCardList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// A new CharacterObject is built and then filled from the stream, so each card
				// consumes its own record before the next count or field.
				CharacterObject loop = new CharacterObject();
				loop.deserialize(reader);
				// Appended after any cards already in the list.
				userAllCardList.Add(loop);
			}
			// userPlayerTeams
			int c1 = reader.ReadInt32();
			// The map is cleared before it is filled, so it ends up holding only the stream's
			// entries.
			userPlayerTeams.Clear();
			for (int i1 = 0; i1 < c1; i1++)
			{
				// The key is read before its value, matching serialize.
				int key = reader.ReadInt32();
				PlayerTeam loop = new PlayerTeam();
				loop.deserialize(reader);
				// Dictionary.Add throws ArgumentException if the stream repeats a key, leaving the
				// reader partway through the record.
				userPlayerTeams.Add(key, loop);
			}
			// userMaxTeamAvailable
			userMaxTeamAvailable = reader.ReadInt32();
			// userCommunityId
			userCommunityId = reader.ReadInt64();
			// userCommunityTeamId
			userCommunityTeamId = reader.ReadInt64();
			// userCommunityTeamName
			int tmpuserCommunityTeamNameSize = reader.ReadInt32();
			// The team name is read as length-prefixed UTF-8 between the two community numbers.
			userCommunityTeamName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserCommunityTeamNameSize));
			// userCommunityGrade
			userCommunityGrade = reader.ReadInt32();
			// userFriendList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// Friends are appended one MiniUserProfile at a time, in stream order.
				MiniUserProfile loop = new MiniUserProfile();
				loop.deserialize(reader);
				userFriendList.Add(loop);
			}
			// userSlogan
			int tmpuserSloganSize = reader.ReadInt32();
			// The slogan's byte count comes right after the last friend record.
			userSlogan = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserSloganSize));
			// userExtraFriend
			userExtraFriend = reader.ReadInt32();
			// userMaxFriendAmount
			userMaxFriendAmount = reader.ReadInt32();
			// userMailReceived
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// Mail records are appended in the order they were written.
				MailReceived loop = new MailReceived();
				loop.deserialize(reader);
				userMailReceived.Add(loop);
			}
			// userBattleing
			userBattleing = reader.ReadBoolean();
			// userCurrentMissionState
			userCurrentMissionState = reader.ReadInt32();
			// userUseOrRecoverHpTime
			userUseOrRecoverHpTime = reader.ReadInt64();
			// userLastOnlineTime
			userLastOnlineTime = reader.ReadInt64();
			// userTotalOnlineDay
			userTotalOnlineDay = reader.ReadInt32();
			// userHadLoginDay
			userHadLoginDay = reader.ReadInt32();
			// userContinuousOnlineDay
			userContinuousOnlineDay = reader.ReadInt32();
			// userEventMissionList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// The countdown loop gives exactly the written count of EventMissionList records.
				EventMissionList loop = new EventMissionList();
				loop.deserialize(reader);
				userEventMissionList.Add(loop);
			}
			// userPowerAbilityList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// PowerAbility records are appended after any that were already present.
				PowerAbility loop = new PowerAbility();
				loop.deserialize(reader);
				userPowerAbilityList.Add(loop);
			}
			// userRankerDetailMap
			int c2 = reader.ReadInt32();
			// The ranker map is cleared before it is filled, the same as userPlayerTeams.
			userRankerDetailMap.Clear();
			for (int i1 = 0; i1 < c2; i1++)
			{
				// The Int32 key precedes each RankerDetail record.
				int key = reader.ReadInt32();
				RankerDetail loop = new RankerDetail();
				loop.deserialize(reader);
				userRankerDetailMap.Add(key, loop);
			}
			// userSettingMap
			int c3 = reader.ReadInt32();
			userSettingMap.Clear();
			// Reads c3 key-and-setting pairs. With c3 at 0 the map is left empty.
			for (int i1 = 0; i1 < c3; i1++)
			{
				int key = reader.ReadInt32();
				UserSetting loop = new UserSetting();
				loop.deserialize(reader);
				// A repeated key from the stream throws here, just as in the other maps.
				userSettingMap.Add(key, loop);
			}
			// userSpecial
			userSpecial = reader.ReadInt32();
			// userLuckyDrawIdx
			userLuckyDrawIdx = reader.ReadInt32();
			// userLuckyDrawKey
			userLuckyDrawKey = reader.ReadInt32();
			// userLuckyDrawLastState
			userLuckyDrawLastState = reader.ReadInt32();
			// userLuckyDrawDiamond
			userLuckyDrawDiamond = reader.ReadInt32();
			// userCurrentPowerAbility
			userCurrentPowerAbility = reader.ReadInt32();
			// userPurchaseReceipt
			int tmpuserPurchaseReceiptSize = reader.ReadInt32();
			// The receipt string is read between userCurrentPowerAbility and the main-character
			// stats.
			userPurchaseReceipt = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserPurchaseReceiptSize));
			// userMainCharBaseAtk
			userMainCharBaseAtk = reader.ReadInt32();
			// userMainCharBaseHp
			userMainCharBaseHp = reader.ReadInt32();
			// userMainCharAdditionalAtk
			userMainCharAdditionalAtk = reader.ReadInt32();
			// userMainCharAdditionalHp
			userMainCharAdditionalHp = reader.ReadInt32();
			// userMainCharWeaponList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// Weapon records are appended. userMainCharCurrentWeapon is read only after the
				// whole list.
				MainCharWeapon loop = new MainCharWeapon();
				loop.deserialize(reader);
				userMainCharWeaponList.Add(loop);
			}
			// userMainCharCurrentWeapon
			userMainCharCurrentWeapon = reader.ReadInt32();	
			// userMainCharUsingRunesList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// Runes in the using list are read first, matching the write order.
				Runes loop = new Runes();
				loop.deserialize(reader);
				userMainCharUsingRunesList.Add(loop);
			}
			// userMainCharAllRunesList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// The all-runes list is read second. Each element is a fresh Runes object, so
				// entries repeated in both lists come back as separate objects.
				Runes loop = new Runes();
				loop.deserialize(reader);
				userMainCharAllRunesList.Add(loop);
			}
			// userLastDrawRunsTime
			userLastDrawRunsTime = reader.ReadInt64();
			// userDrawedRunesTime
			userDrawedRunesTime = reader.ReadInt32();
			// userPushNotificationDeviceID
			int tmpuserPushNotificationDeviceIDSize = reader.ReadInt32();
			// This is the last read. Any bytes after it are left unread by this method.
			userPushNotificationDeviceID = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserPushNotificationDeviceIDSize));
			
		}
		
		/// <summary>
		/// This overload repeats the BinaryReader overload step for step against a BinaryReader2,
		/// calling the same ReadInt32, ReadInt64, ReadBoolean and ReadBytes names. Any change to
		/// the field order must be made in both overloads.
		/// </summary>
		public override void deserialize(BinaryReader2 reader)
		{
			// read attributes from parent class firstly.
			base.deserialize(reader);

			// userGameID
			userGameID = reader.ReadInt64();
			// userCreateAccountTime
			userCreateAccountTime = reader.ReadInt64();
			// FaceBookID
			FaceBookID = reader.ReadInt64();
			// userPasswd
			int tmpuserPasswdSize = reader.ReadInt32();
			// Same length-then-UTF-8 string read as in the other overload.
			userPasswd = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserPasswdSize));
			// userRemark
			int tmpuserRemarkSize = reader.ReadInt32();
			userRemark = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserRemarkSize));
			// userTrophy
			userTrophy = reader.ReadInt32();
			// userCommand
			int tmpuserCommandSize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserCommandSize));
			// userDisplayName
			int tmpuserDisplayNameSize = reader.ReadInt32();
			userDisplayName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserDisplayNameSize));
			// userLv
			userLv = reader.ReadInt32();
			// userExp
			userExp = reader.ReadInt64();
			// userGrade
			userGrade = reader.ReadInt32();
			// userCurrentEnergy
			userCurrentEnergy = reader.ReadInt32();
			// userBaseEnergy
			userBaseEnergy = reader.ReadInt32();
			// userCoins
			userCoins = reader.ReadInt32();
			// userDiamond
			userDiamond = reader.ReadInt32();
			// userFriendPoint
			userFriendPoint = reader.ReadInt32();
			// userPotion
			userPotion = reader.ReadInt32();
			// userBomb
			userBomb = reader.ReadInt32();			
			// userDrawCardRequest
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				// The same countdown loop applies: a count of 2 yields two DrawCardRequest
				// records.
				DrawCardRequest loop = new DrawCardRequest();
				loop.deserialize(reader);
				userDrawCardRequest.Add(loop);
			}
			// userPurchasedCrystal
			userPurchasedCrystal = reader.ReadInt32();
			// userBaseCardCap
			userBaseCardCap = reader.ReadInt32();
			// userExtraCardCap
			userExtraCardCap = reader.ReadInt32();
			// userCardCost
			userCardCost = reader.ReadInt32();
			// userExtraCardCost
			userExtraCardCost = reader.ReadInt32();			
			// userAllCardList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				CharacterObject loop = new CharacterObject();
				loop.deserialize(reader);
				userAllCardList.Add(loop);
			}
			// userPlayerTeams
			int c1 = reader.ReadInt32();
			// The maps are cleared before they are filled here as well, while the lists are
			// appended to.
			userPlayerTeams.Clear();
			for (int i1 = 0; i1 < c1; i1++)
			{
				int key = reader.ReadInt32();
				PlayerTeam loop = new PlayerTeam();
				loop.deserialize(reader);
				userPlayerTeams.Add(key, loop);
			}
			// userMaxTeamAvailable
			userMaxTeamAvailable = reader.ReadInt32();
			// userCommunityId
			userCommunityId = reader.ReadInt64();
			// userCommunityTeamId
			userCommunityTeamId = reader.ReadInt64();
			// userCommunityTeamName
			int tmpuserCommunityTeamNameSize = reader.ReadInt32();
			userCommunityTeamName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserCommunityTeamNameSize));
			// userCommunityGrade
			userCommunityGrade = reader.ReadInt32();
			// userFriendList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				MiniUserProfile loop = new MiniUserProfile();
				// Each friend record is read through the BinaryReader2 overload of
				// MiniUserProfile.deserialize.
				loop.deserialize(reader);
				userFriendList.Add(loop);
			}
			// userSlogan
			int tmpuserSloganSize = reader.ReadInt32();
			userSlogan = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserSloganSize));
			// userExtraFriend
			userExtraFriend = reader.ReadInt32();
			// userMaxFriendAmount
			userMaxFriendAmount = reader.ReadInt32();
			// userMailReceived
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				MailReceived loop = new MailReceived();
				loop.deserialize(reader);
				userMailReceived.Add(loop);
			}
			// userBattleing
			userBattleing = reader.ReadBoolean();
			// userCurrentMissionState
			userCurrentMissionState = reader.ReadInt32();
			// userUseOrRecoverHpTime
			userUseOrRecoverHpTime = reader.ReadInt64();
			// userLastOnlineTime
			userLastOnlineTime = reader.ReadInt64();
			// userTotalOnlineDay
			userTotalOnlineDay = reader.ReadInt32();
			// userHadLoginDay
			userHadLoginDay = reader.ReadInt32();
			// userContinuousOnlineDay
			userContinuousOnlineDay = reader.ReadInt32();
			// userEventMissionList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				EventMissionList loop = new EventMissionList();
				loop.deserialize(reader);
				userEventMissionList.Add(loop);
			}
			// userPowerAbilityList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				PowerAbility loop = new PowerAbility();
				loop.deserialize(reader);
				userPowerAbilityList.Add(loop);
			}
			// userRankerDetailMap
			int c2 = reader.ReadInt32();
			// The ranker map is cleared before the count c2 is used.
			userRankerDetailMap.Clear();
			for (int i1 = 0; i1 < c2; i1++)
			{
				int key = reader.ReadInt32();
				RankerDetail loop = new RankerDetail();
				loop.deserialize(reader);
				userRankerDetailMap.Add(key, loop);
			}
			// userSettingMap
			int c3 = reader.ReadInt32();
			userSettingMap.Clear();
			for (int i1 = 0; i1 < c3; i1++)
			{
				int key = reader.ReadInt32();
				UserSetting loop = new UserSetting();
				loop.deserialize(reader);
				userSettingMap.Add(key, loop);
			}
			// userSpecial
			userSpecial = reader.ReadInt32();
			// userLuckyDrawIdx
			userLuckyDrawIdx = reader.ReadInt32();
			// userLuckyDrawKey
			userLuckyDrawKey = reader.ReadInt32();
			// userLuckyDrawLastState
			userLuckyDrawLastState = reader.ReadInt32();
			// userLuckyDrawDiamond
			userLuckyDrawDiamond = reader.ReadInt32();
			// userCurrentPowerAbility
			userCurrentPowerAbility = reader.ReadInt32();
			// userPurchaseReceipt
			int tmpuserPurchaseReceiptSize = reader.ReadInt32();
			// The receipt is read as a length-prefixed string, in the same position as in the
			// other overload.
			userPurchaseReceipt = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserPurchaseReceiptSize));
			// userMainCharBaseAtk
			userMainCharBaseAtk = reader.ReadInt32();
			// userMainCharBaseHp
			userMainCharBaseHp = reader.ReadInt32();
			// userMainCharAdditionalAtk
			userMainCharAdditionalAtk = reader.ReadInt32();
			// userMainCharAdditionalHp
			userMainCharAdditionalHp = reader.ReadInt32();
			// userMainCharWeaponList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				MainCharWeapon loop = new MainCharWeapon();
				loop.deserialize(reader);
				userMainCharWeaponList.Add(loop);
			}
			// userMainCharCurrentWeapon
			userMainCharCurrentWeapon = reader.ReadInt32();	
			// userMainCharUsingRunesList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				Runes loop = new Runes();
				loop.deserialize(reader);
				userMainCharUsingRunesList.Add(loop);
			}
			// userMainCharAllRunesList
			for (int i1 = reader.ReadInt32(); --i1 >= 0;)
			{
				Runes loop = new Runes();
				loop.deserialize(reader);
				userMainCharAllRunesList.Add(loop);
			}
			// userLastDrawRunsTime
			userLastDrawRunsTime = reader.ReadInt64();
			// userDrawedRunesTime
			userDrawedRunesTime = reader.ReadInt32();
			// userPushNotificationDeviceID
			int tmpuserPushNotificationDeviceIDSize = reader.ReadInt32();
			// This is the last read, matching the final putString call in serialize.
			userPushNotificationDeviceID = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(tmpuserPushNotificationDeviceIDSize));
			
		}
		///</override>
		
		///<override>
		public override IContent NewInstance()
		{
			// Returns a profile with the field defaults, not a copy of this one. Use copyFrom for
			// a copy.
			return new UserProfile();
		}
		
		/// <summary>
		/// C# is case-sensitive, so this lowercase method does not override Object.ToString; string
		/// interpolation and ToString() calls do not reach it.
		/// </summary>
		public string toString()
		{
			// The string is built with repeated += on an empty start value. Each number is
			// converted with its default formatting.
			string tmpString = string.Empty;
			
			// Values run together with no separator, so a userGameID of 12 followed by a
			// userCreateAccountTime of 3 produces "123", and the output cannot be split back into
			// fields.
			tmpString += userGameID;
			tmpString += userCreateAccountTime;
			tmpString += FaceBookID;
			tmpString += userPasswd;
			tmpString += userRemark;
			tmpString += userTrophy;
			tmpString += userCommand;
			tmpString += userDisplayName;
			tmpString += userLv;
			tmpString += userExp;
			tmpString += userGrade;
			tmpString += userCurrentEnergy;
			tmpString += userBaseEnergy;
			tmpString += userCoins;
			tmpString += userDiamond;
			tmpString += userFriendPoint;
			tmpString += userPotion;
			tmpString += userBomb;

			// Collections are left out entirely. The blank lines mark the places where lists and
			// maps sit in the field order.
			tmpString += userPurchasedCrystal;
			tmpString += userBaseCardCap;
			tmpString += userExtraCardCap;
			tmpString += userCardCost;
			tmpString += userExtraCardCost;

			tmpString += userMaxTeamAvailable;

			tmpString += userCommunityId;
			tmpString += userCommunityTeamId;
			tmpString += userCommunityTeamName;
			tmpString += userCommunityGrade;

			tmpString += userSlogan;
			tmpString += userExtraFriend;
			tmpString += userMaxFriendAmount;
				
			// A bool is appended as "True" or "False".
			tmpString += userBattleing;
			tmpString += userCurrentMissionState;
			tmpString += userUseOrRecoverHpTime;
			tmpString += userLastOnlineTime;
			tmpString += userTotalOnlineDay;
			tmpString += userHadLoginDay;
			tmpString += userContinuousOnlineDay;

			tmpString += userSpecial;
			tmpString += userLuckyDrawIdx;
			tmpString += userLuckyDrawKey;
			tmpString += userLuckyDrawLastState;
			tmpString += userLuckyDrawDiamond;

			tmpString += userCurrentPowerAbility;

			tmpString += userPurchaseReceipt;
			
			tmpString += userMainCharBaseAtk;
			tmpString += userMainCharBaseHp;
			tmpString += userMainCharAdditionalAtk;
			tmpString += userMainCharAdditionalHp;
			tmpString += userMainCharCurrentWeapon;
			
			tmpString += userLastDrawRunsTime;
			tmpString += userDrawedRunesTime;
			
			// The last value appended is the device string, matching the last serialized field.
			tmpString += userPushNotificationDeviceID;

			return tmpString;
		}
		
		///<override>
		public override void copyFrom(IContent copyTarget)
		{
            // A copyTarget that is not a UserProfile, including null, leaves this instance
            // unchanged. Only fields declared in this class are copied; there is no call to
            // base.copyFrom, whereas serialize and deserialize start with the base attributes.
            if (copyTarget is UserProfile)
            {
                // Scalars are copied by value. Strings are assigned directly, and since .NET
                // strings are immutable, sharing them cannot change either profile.
                UserProfile formatCopyTarget = (UserProfile)copyTarget;

                //userGameID
                userGameID = formatCopyTarget.getUserGameID();
                //userCreateAccountTime
                userCreateAccountTime = formatCopyTarget.getUserCreateAccountTime();
                //FaceBookID
                FaceBookID = formatCopyTarget.getFaceBookID();
                //userPasswd
                userPasswd = formatCopyTarget.getUserPasswd();
                //userRemark
                userRemark = formatCopyTarget.getUserRemark();
                //userTrophy
                userTrophy = formatCopyTarget.getUserTrophy();
                //userCommand
                userCommand = formatCopyTarget.getUserCommand();
                //userDisplayName
                userDisplayName = formatCopyTarget.getUserDisplayName();
                //userLv
                userLv = formatCopyTarget.getUserLv();
                //userExp
                userExp = formatCopyTarget.getUserExp();
                //userGrade
                userGrade = formatCopyTarget.getUserGrade();
                //userCurrentEnergy
                userCurrentEnergy = formatCopyTarget.getUserCurrentEnergy();
                //userBaseEnergy
                userBaseEnergy = formatCopyTarget.getUserBaseEnergy();
                //userCoins
                userCoins = formatCopyTarget.getUserCoins();
                //userDiamond
                userDiamond = formatCopyTarget.getUserDiamond();
                //userFriendPoint
                userFriendPoint = formatCopyTarget.getUserFriendPoint();
                //userPotion
                userPotion = formatCopyTarget.getUserPotion();
                //userBomb
                userBomb = formatCopyTarget.getUserBomb();
                //userDrawCardRequest
                userDrawCardRequest.Clear();
                // Each element gets a new DrawCardRequest filled through copyFrom, so later edits
                // to the source's requests do not reach this profile.
                foreach (DrawCardRequest loop in formatCopyTarget.getUserDrawCardRequest())
                {
                    DrawCardRequest inner = new DrawCardRequest();
                    inner.copyFrom(loop);
                    // The list was cleared above, so it ends up holding only the source's
                    // entries.
                    userDrawCardRequest.Add(inner);
                }
                //userPurchasedCrystal
                userPurchasedCrystal = formatCopyTarget.getUserPurchasedCrystal();
                //userBaseCardCap
                userBaseCardCap = formatCopyTarget.getUserBaseCardCap();
                //userExtraCardCap
                userExtraCardCap = formatCopyTarget.getUserExtraCardCap();
                //userCardCost
                userCardCost = formatCopyTarget.getUserCardCost();
                //userExtraCardCost
                userExtraCardCost = formatCopyTarget.getUserExtraCardCost();
                //userAllCardList
                userAllCardList.Clear();
                // Cards are deep-copied the same way, with a new CharacterObject for each source
                // card.
                foreach (CharacterObject loop in formatCopyTarget.getUserAllCardList())
                {
                    CharacterObject inner = new CharacterObject();
                    inner.copyFrom(loop);
                    userAllCardList.Add(inner);
                }
                //userPlayerTeams
                userPlayerTeams.Clear();
                // Each value gets a new PlayerTeam under the same int key.
                foreach (KeyValuePair<int, PlayerTeam> loop in formatCopyTarget.getUserPlayerTeams())
                {
                    PlayerTeam inner = new PlayerTeam();
                    inner.copyFrom(loop.Value);
                    // The map was cleared above, so only the source's keys are added.
                    userPlayerTeams.Add(loop.Key, inner);
                }
                //userMaxTeamAvailable
                userMaxTeamAvailable = formatCopyTarget.getUserMaxTeamAvailable();
                //userCommunityId
                userCommunityId = formatCopyTarget.getUserCommunityId();
                //userCommunityTeamId
                userCommunityTeamId = formatCopyTarget.getUserCommunityTeamId();
                //userCommunityTeamName
                userCommunityTeamName = formatCopyTarget.getUserCommunityTeamName();
                //userCommunityGrade
                userCommunityGrade = formatCopyTarget.getUserCommunityGrade();
                //userFriendList
                userFriendList.Clear();
                // The friend list is emptied above and refilled with new MiniUserProfile copies,
                // in the source's order.
                foreach (MiniUserProfile loop in formatCopyTarget.getUserFriendList())
                {
                    MiniUserProfile inner = new MiniUserProfile();
                    inner.copyFrom(loop);
                    userFriendList.Add(inner);
                }
                //userSlogan
                userSlogan = formatCopyTarget.getUserSlogan();
                //userExtraFriend
                userExtraFriend = formatCopyTarget.getUserExtraFriend();
                //userMaxFriendAmount
                userMaxFriendAmount = formatCopyTarget.getUserMaxFriendAmount();
                //userMailReceived
                userMailReceived.Clear();
                // Mail entries are copied into new MailReceived objects.
                foreach (MailReceived loop in formatCopyTarget.getUserMailReceived())
                {
                    MailReceived inner = new MailReceived();
                    inner.copyFrom(loop);
                    userMailReceived.Add(inner);
                }
                //userBattleing
                userBattleing = formatCopyTarget.getUserBattleing();
                //userCurrentMissionState
                userCurrentMissionState = formatCopyTarget.getUserCurrentMissionState();
                //userUseOrRecoverHpTime
                userUseOrRecoverHpTime = formatCopyTarget.getUserUseOrRecoverHpTime();
                //userLastOnlineTime
                userLastOnlineTime = formatCopyTarget.getUserLastOnlineTime();
                //userTotalOnlineDay
                userTotalOnlineDay = formatCopyTarget.getUserTotalOnlineDay();
                //userHadLoginDay
                userHadLoginDay = formatCopyTarget.getUserHadLoginDay();
                //userContinuousOnlineDay
                userContinuousOnlineDay = formatCopyTarget.getUserContinuousOnlineDay();
                //userEventMissionList
                userEventMissionList.Clear();
                // Event mission entries are copied in source order.
                foreach (EventMissionList loop in formatCopyTarget.getUserEventMissionList())
                {
                    EventMissionList inner = new EventMissionList();
                    inner.copyFrom(loop);
                    userEventMissionList.Add(inner);
                }
                //userPowerAbilityList
                userPowerAbilityList.Clear();
                // Each PowerAbility is copied into a new object.
                foreach (PowerAbility loop in formatCopyTarget.getUserPowerAbilityList())
                {
                    PowerAbility inner = new PowerAbility();
                    inner.copyFrom(loop);
                    userPowerAbilityList.Add(inner);
                }
                //userRankerDetailMap
                userRankerDetailMap.Clear();
                // The ranker map is rebuilt key by key with new RankerDetail objects.
                foreach (KeyValuePair<int, RankerDetail> loop in formatCopyTarget.getUserRankerDetailMap())
                {
                    RankerDetail inner = new RankerDetail();
                    inner.copyFrom(loop.Value);
                    userRankerDetailMap.Add(loop.Key, inner);
                }
                //userSettingMap
                userSettingMap.Clear();
                // The settings map is rebuilt the same way with new UserSetting objects.
                foreach (KeyValuePair<int, UserSetting> loop in formatCopyTarget.getUserSettingMap())
                {
                    UserSetting inner = new UserSetting();
                    inner.copyFrom(loop.Value);
                    userSettingMap.Add(loop.Key, inner);
                }
                //userSpecial
                userSpecial = formatCopyTarget.getUserSpecial();
                //userLuckyDrawIdx
                userLuckyDrawIdx = formatCopyTarget.getUserLuckyDrawIdx();
                //userLuckyDrawKey
                userLuckyDrawKey = formatCopyTarget.getUserLuckyDrawKey();
                //userLuckyDrawLastState
                userLuckyDrawLastState = formatCopyTarget.getUserLuckyDrawLastState();
                //userLuckyDrawDiamond
                userLuckyDrawDiamond = formatCopyTarget.getUserLuckyDrawDiamond();
                //userCurrentPowerAbility
                userCurrentPowerAbility = formatCopyTarget.getUserCurrentPowerAbility();
                //userPurchaseReceipt
                userPurchaseReceipt = formatCopyTarget.getUserPurchaseReceipt();
                //userMainCharBaseAtk
                userMainCharBaseAtk = formatCopyTarget.getUserMainCharBaseAtk();
                //userMainCharBaseHp
                userMainCharBaseHp = formatCopyTarget.getUserMainCharBaseHp();
                //userMainCharAdditionalAtk
                userMainCharAdditionalAtk = formatCopyTarget.getUserMainCharAdditionalAtk();
                //userMainCharAdditionalHp
                userMainCharAdditionalHp = formatCopyTarget.getUserMainCharAdditionalHp();
                //userMainCharWeaponList
                userMainCharWeaponList.Clear();
                // Weapons are copied as new MainCharWeapon objects. The current-weapon int is
                // copied separately after this loop.
                foreach (MainCharWeapon loop in formatCopyTarget.getUserMainCharWeaponList())
                {
                    MainCharWeapon inner = new MainCharWeapon();
                    inner.copyFrom(loop);
                    userMainCharWeaponList.Add(inner);
                }
                //userMainCharCurrentWeapon
                userMainCharCurrentWeapon = formatCopyTarget.getUserMainCharCurrentWeapon();
                //userMainCharUsingRunesList
                userMainCharUsingRunesList.Clear();
                // The using runes are copied into new Runes objects.
                foreach (Runes loop in formatCopyTarget.getUserMainCharUsingRunesList())
                {
                    Runes inner = new Runes();
                    inner.copyFrom(loop);
                    userMainCharUsingRunesList.Add(inner);
                }
                //userMainCharAllRunesList
                userMainCharAllRunesList.Clear();
                foreach (Runes loop in formatCopyTarget.getUserMainCharAllRunesList())
                {
                    Runes inner = new Runes();
                    inner.copyFrom(loop);
                    // The all-runes list gets its own new Runes objects, never shared with the
                    // using list or with the source.
                    userMainCharAllRunesList.Add(inner);
                }
                //userLastDrawRunsTime
                userLastDrawRunsTime = formatCopyTarget.getUserLastDrawRunsTime();
                //userDrawedRunesTime
                userDrawedRunesTime = formatCopyTarget.getUserDrawedRunesTime();
                //userPushNotificationDeviceID
                userPushNotificationDeviceID = formatCopyTarget.getUserPushNotificationDeviceID();
            }

		}
		///</override>
	}
}
