/*
 * Holds one player's saved profile: account ids and times, text fields, level and currency values,
 * keyed collections of characters, weapons, settings, missions, events, combos, rankings and
 * achievements, and friend and mail lists. The profile is converted to and from a binary stream.
 * serialize lets the base class write its part first, then writes each of this class's fields in
 * one fixed sequence, and deserialize reads that same sequence back. The two methods must
 * therefore change together, or every later field is misread. copyFrom fills this profile from
 * another by building new element objects for every collection entry, and readUtf8String decodes
 * the length-prefixed strings in bounded chunks.
 */
namespace DataObject
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	
	/// <summary>
	/// The attribute only opens the type to .NET's reflection-based serializers; the byte layout
	/// this class produces comes from the serialize and deserialize overrides below.
	/// </summary>
	[Serializable]
	public class GameProfile : AbstractContent
	{
		/// <summary>
		/// String fields start as string.Empty, so a profile that was never loaded still holds a
		/// non-null value for every string that serialize writes and toString appends.
		/// </summary>
		private string userPasswd = string.Empty;
		private string userRemark = string.Empty;
		private int userTrophy;
		private string userCommand = string.Empty;
		private string userDisplayName = string.Empty;
		
		/// <summary>
		/// ObscuredInt from the CodeStage Anti-Cheat Toolkit keeps the number encoded in memory;
		/// serialize unwraps each one to a plain int and deserialize wraps it again, so the stream
		/// itself carries ordinary 4-byte values.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userLv = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userGrade = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userCurrentEnergy = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userBaseEnergy = 0;
		
		/// <summary>
		/// ObscuredDouble fields are unwrapped to plain doubles and travel as 8-byte values, unlike
		/// userPurchasedCrystal below, which is an ordinary int written in 4 bytes.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userCoins = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userCoinExpo = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userDiamond = 0;
		private int userPurchasedCrystal;
		
		/// <summary>
		/// Every keyed collection starts as an empty, non-null dictionary, so serialize can read
		/// Count on a fresh profile and deserialize can call Clear before refilling.
		/// </summary>
		private Dictionary<int, GameCharacter> mainHeroMap = new Dictionary<int, GameCharacter>();
		private Dictionary<int, GameCharacter> userHeroMap = new Dictionary<int, GameCharacter>();
		
		private Dictionary<int, GameWeapon> superToolMap = new Dictionary<int, GameWeapon>();
		/// <summary>
		/// superResourceMap, enemyLibrary and userSettingMap all hold UserSetting values, so all
		/// three share one element layout in the stream.
		/// </summary>
		private Dictionary<int, UserSetting> superResourceMap = new Dictionary<int, UserSetting>();
		
		private Dictionary<int, UserSetting> enemyLibrary = new Dictionary<int, UserSetting>();
		private Dictionary<int, GameMission> missionStars = new Dictionary<int, GameMission>();
		private Dictionary<int, GameWeapon> userItemLibrary = new Dictionary<int, GameWeapon>();
		
		private string userCommunityTeamName = string.Empty;
		private long userCommunityId;
		private long userCommunityTeamId;
		private int userCommunityGrade;

		/// <summary>
		/// MiniUserProfile list
		/// </summary>
		List<MiniUserProfile> userFriendList = new List<MiniUserProfile>();

		private string userSlogan = string.Empty;
		private int userExtraFriend;

		/// <summary>
		/// Lists such as this one and the friend list are written as a count followed by the
		/// elements in list order, with no keys, and are read back in that same order.
		/// </summary>
		List<MailReceived> userMailReceived = new List<MailReceived>();
		
		/// <summary>
		/// Mission id and wave start at 1 rather than 0, so a profile that is built but never
		/// loaded reports 1 for both.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userCurrentMissionId = 1;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userCurrentMissionWave = 1;
		
		/// <summary>
		/// The exit and enter times are ObscuredDouble and go out as 8-byte doubles, while
		/// userLastOnlineTime and the ads times are plain longs, also 8 bytes; changing one of
		/// these types changes how its bytes are decoded even though the width stays the same.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userLastExitTime = 0;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble userLastEnterTime = 0;
		private long userLastOnlineTime;
		private int userTotalOnlineDay;
		
		private int userSpecial;
		
		/// <summary>
		/// Event, combo, ranker, setting and achievement maps are written after the online-time
		/// fields, in the order they are declared here.
		/// </summary>
		private Dictionary<int, GameEvent> userEventMissionMap = new Dictionary<int, GameEvent>();
		
		private Dictionary<int, GameCombo> userComboMap = new Dictionary<int, GameCombo>();
		
		private int userLuckyDrawIdx;
		private int userLuckyDrawKey;
		private int userLuckyDrawLastState;
		private int userLuckyDrawDiamond;
		
		private Dictionary<int, RankerDetail> userRankerDetailMap = new Dictionary<int, RankerDetail>();
		int userCurrentPowerAbility;
		
		private Dictionary<int, UserSetting> userSettingMap = new Dictionary<int, UserSetting>();

		private Dictionary<int, GameAchievement> userAchievementMap = new Dictionary<int, GameAchievement>();

		private long userGameID;
		private long userCreateAccountTime;
		private long FaceBookID;
		private string userPurchaseReceipt = string.Empty;
		/// <summary>
		/// userCurrentModelId is written as a plain int between the purchase receipt and the
		/// push-notification device string.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt userCurrentModelId = 0;

		private string userPushNotificationDeviceID = string.Empty;

		private long userAdsId;
		private long userAdsLastPlayTime;
		
		/// <summary>
		/// The constructor does no work; every default comes from the field initializers above,
		/// which is also all that NewInstance returns.
		/// </summary>
		public GameProfile()
		{
		}
		
		/// <summary>
		/// The accessors below are plain pass-throughs with no range, null or sign checks; whatever
		/// a setter stores is exactly what serialize later writes.
		/// </summary>
		public long getUserGameID()
		{
			return this.userGameID;
		}

		public void setUserGameID(long value)
		{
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
			return this.userPasswd;
		}
		
		public void setUserPasswd(string value)
		{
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
			return this.userDisplayName;
		}
		
		public void setUserDisplayName(string value)
		{
			this.userDisplayName = value;
		}
		
		/// <summary>
		/// The obscured getters return the wrapped type, so callers convert to int or double
		/// themselves, the same way serialize does.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserLv()
		{
			return this.userLv;
		}
		
		public void setUserLv(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			this.userLv = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserGrade()
		{
			return this.userGrade;
		}
		
		public void setUserGrade(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			this.userGrade = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserCurrentEnergy()
		{
			return this.userCurrentEnergy;
		}
		
		public void setUserCurrentEnergy(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			this.userCurrentEnergy = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserBaseEnergy()
		{
			return this.userBaseEnergy;
		}
		
		public void setUserBaseEnergy(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			this.userBaseEnergy = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserCoins()
		{
			return this.userCoins;
		}
		
		public void setUserCoins(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userCoins = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserCoinExpo()
		{
			return this.userCoinExpo;
		}
		
		public void setUserCoinExpo(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userCoinExpo = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserDiamond()
		{
			return this.userDiamond;
		}
		
		public void setUserDiamond(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userDiamond = value;
		}
		
		public int getUserPurchasedCrystal()
		{
			return this.userPurchasedCrystal;
		}
		
		public void setUserPurchasedCrystal(int value)
		{
			this.userPurchasedCrystal = value;
		}
		
		/// <summary>
		/// Collection getters return the live dictionary rather than a copy, so entries a caller
		/// adds or removes appear in the next serialize and in any copyFrom that reads this
		/// profile.
		/// </summary>
		public Dictionary<int, GameCharacter> getMainHeroMap()
		{
			return this.mainHeroMap;
		}
		
		/// <summary>
		/// The setter keeps the caller's dictionary by reference. A null stored here makes
		/// serialize throw NullReferenceException at Count, and deserialize throw at Clear.
		/// </summary>
		public void setMainHeroMap(Dictionary<int, GameCharacter> value)
		{
			this.mainHeroMap = value;
		}
		
		public Dictionary<int, GameCharacter> getUserHeroMap()
		{
			return this.userHeroMap;
		}
		
		public void setUserHeroMap(Dictionary<int, GameCharacter> value)
		{
			this.userHeroMap = value;
		}
		
		public Dictionary<int, GameWeapon> getSuperToolMap()
		{
			return this.superToolMap;
		}
		
		public void setSuperToolMap(Dictionary<int, GameWeapon> value)
		{
			this.superToolMap = value;
		}
		
		public Dictionary<int, UserSetting> getSuperResourceMap()
		{
			return this.superResourceMap;
		}
		
		public void setSuperResourceMap(Dictionary<int, UserSetting> value)
		{
			this.superResourceMap = value;
		}
		
		public Dictionary<int, UserSetting> getEnemyLibrary()
		{
			return this.enemyLibrary;
		}
		
		public void setEnemyLibrary(Dictionary<int, UserSetting> value)
		{
			this.enemyLibrary = value;
		}
		
		public Dictionary<int, GameMission> getMissionStars()
		{
			return this.missionStars;
		}
		
		public void setMissionStars(Dictionary<int, GameMission> value)
		{
			this.missionStars = value;
		}
		
		public Dictionary<int, GameWeapon> getUserItemLibrary()
		{
			return this.userItemLibrary;
		}
		
		public void setUserItemLibrary(Dictionary<int, GameWeapon> value)
		{
			this.userItemLibrary = value;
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
		
		/// <summary>
		/// The friend list getter also exposes the live list, so callers can change it in place
		/// without going through the setter.
		/// </summary>
		public List<MiniUserProfile> getUserFriendList()
		{
			return this.userFriendList;
		}
		
		public void setUserFriendList(List<MiniUserProfile> value)
		{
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
		
		public List<MailReceived> getUserMailReceived()
		{
			return this.userMailReceived;
		}
		
		public void setUserMailReceived(List<MailReceived> value)
		{
			this.userMailReceived = value;
		}
		
		/// <summary>
		/// Mission id and wave are kept as doubles even though they start as whole numbers; they
		/// are written as 8-byte doubles and read back the same way.
		/// </summary>
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserCurrentMissionId()
		{
			return this.userCurrentMissionId;
		}
		
		public void setUserCurrentMissionId(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userCurrentMissionId = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserCurrentMissionWave()
		{
			return this.userCurrentMissionWave;
		}
		
		public void setUserCurrentMissionWave(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userCurrentMissionWave = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserLastExitTime()
		{
			return this.userLastExitTime;
		}
		
		public void setUserLastExitTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userLastExitTime = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble getUserLastEnterTime()
		{
			return this.userLastEnterTime;
		}
		
		public void setUserLastEnterTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			this.userLastEnterTime = value;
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
		
		public Dictionary<int, GameEvent> getUserEventMissionMap()
		{
			return this.userEventMissionMap;
		}
		
		public void setUserEventMissionMap(Dictionary<int, GameEvent> value)
		{
			this.userEventMissionMap = value;
		}
		
		public Dictionary<int, GameCombo> getUserComboMap()
		{
			return this.userComboMap;
		}
		
		public void setUserComboMap(Dictionary<int, GameCombo> value)
		{
			this.userComboMap = value;
		}
		
		public Dictionary<int, RankerDetail> getUserRankerDetailMap()
		{
			return this.userRankerDetailMap;
		}
		
		public void setUserRankerDetailMap(Dictionary<int, RankerDetail> value)
		{
			this.userRankerDetailMap = value;
		}
		
		public Dictionary<int, UserSetting> getUserSettingMap()
		{
			return this.userSettingMap;
		}
		
		public void setUserSettingMap(Dictionary<int, UserSetting> value)
		{
			this.userSettingMap = value;
		}
		
		public Dictionary<int, GameAchievement> getUserAchievementMap()
		{
			return this.userAchievementMap;
		}
		
		public void setUserAchievementMap(Dictionary<int, GameAchievement> value)
		{
			this.userAchievementMap = value;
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
		/// The receipt string is stored and written unchanged; deserialize restores it through
		/// readUtf8String like every other string.
		/// </summary>
		public string getUserPurchaseReceipt() 
		{
			return this.userPurchaseReceipt;
		}
		
		public void setUserPurchaseReceipt(string value) 
		{
			this.userPurchaseReceipt = value;
		}
		
		public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getUserCurrentModelId()
		{
			return this.userCurrentModelId;
		}
		
		public void setUserCurrentModelId(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
		{
			this.userCurrentModelId = value;
		}
		
		public string getUserPushNotificationDeviceID()
		{
			return this.userPushNotificationDeviceID;
		}

		public void setUserPushNotificationDeviceID(string value)
		{
			this.userPushNotificationDeviceID = value;
		}

		public long getUserAdsId() 
		{
			return this.userAdsId;
		}

		public void setUserAdsId(long value) 
		{
			this.userAdsId = value;
		}

		public long getUserAdsLastPlayTime() 
		{
			return this.userAdsLastPlayTime;
		}
		
		public void setUserAdsLastPlayTime(long value) 
		{
			this.userAdsLastPlayTime = value;
		}
		
		
		/// <summary>
		/// Order is the whole contract: BinaryWriter writes long and double as 8 bytes and int as
		/// 4, little-endian, with no field names, so deserialize must consume the same widths in
		/// the same order.
		/// </summary>
		override public void serialize(BinaryWriter writer)
		{
			// The base content goes first because deserialize calls base.deserialize before
			// reading anything of its own.
			base.serialize(writer);

			writer.Write(userGameID);
			writer.Write(userCreateAccountTime);
			writer.Write(FaceBookID);

			// At each string position, deserialize expects a 32-bit byte length followed by that
			// many UTF-8 bytes, so putString's output must have that shape.
			this.putString(this.userPasswd, writer);
			this.putString(this.userRemark, writer);
			
			writer.Write(userTrophy);
			
			this.putString(this.userCommand, writer);
			this.putString(this.userDisplayName, writer);
			
			// The casts unwrap the obscured values so that the plain 4-byte numbers reach the
			// stream.
			writer.Write((int)this.userLv);
			writer.Write((int)this.userGrade);
			writer.Write((int)this.userCurrentEnergy);
			writer.Write((int)this.userBaseEnergy);
			
			// Coins, coin exponent and diamonds follow as three 8-byte doubles, matching the three
			// ReadDouble calls in deserialize.
			writer.Write((double)this.userCoins);
			writer.Write((double)this.userCoinExpo);
			writer.Write((double)this.userDiamond);
			
			writer.Write(userPurchasedCrystal);
			
			//mainHeroMap
			writer.Write(mainHeroMap.Count);
            // Each map is written as its count, then a key followed by that value's own bytes for
            // every entry, in dictionary enumeration order. For example, keys 3 and 7 give int 2,
            // int 3, the bytes of value 3, int 7, then the bytes of value 7. A null value throws
            // here.
            foreach (KeyValuePair<int, GameCharacter> keyValue in mainHeroMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }
            
            // The remaining maps reuse the same count, key and value layout, so the reader can
            // only locate the next map if each value's deserialize consumes exactly what its
            // serialize wrote.
            writer.Write(userHeroMap.Count);
            foreach (KeyValuePair<int, GameCharacter> keyValue in userHeroMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }          
            
            writer.Write(superToolMap.Count);
            foreach (KeyValuePair<int, GameWeapon> keyValue in superToolMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }
            
            //superResourceMap
            writer.Write(superResourceMap.Count);
            foreach (KeyValuePair<int, UserSetting> keyValue in superResourceMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }          
            
            writer.Write(enemyLibrary.Count);
            foreach (KeyValuePair<int, UserSetting> keyValue in enemyLibrary)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }          
            
            writer.Write(missionStars.Count);
            foreach (KeyValuePair<int, GameMission> keyValue in missionStars)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }        
            
            writer.Write(userItemLibrary.Count);
            foreach (KeyValuePair<int, GameWeapon> keyValue in userItemLibrary)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }
 
            //community
            writer.Write(userCommunityId);
			// The team id follows the community id. The team name comes after both ids, even
			// though the name field is declared first, and deserialize follows this write order.
			writer.Write(userCommunityTeamId);
			
			putString(userCommunityTeamName, writer);
			
			writer.Write(userCommunityGrade);

			//friends
			writer.Write(userFriendList.Count);
			// Friends carry no key: the count is followed by each profile's own bytes.
			foreach (MiniUserProfile profile in userFriendList)
			{
				profile.serialize(writer);
			}
			
			
			this.putString(this.userSlogan, writer);
			
			writer.Write(userExtraFriend);
			
			//mail
			writer.Write(userMailReceived.Count);
			// Mail entries are written the same way as friends, after the slogan string and the
			// extra-friend int.
			foreach (MailReceived mail in userMailReceived)
			{
				mail.serialize(writer);
			}	
			
			// These four doubles must stay in this order, because deserialize assigns them one by
			// one to id, wave, exit time and enter time.
			writer.Write((double)this.userCurrentMissionId);
			writer.Write((double)this.userCurrentMissionWave);
			writer.Write((double)this.userLastExitTime);
			writer.Write((double)this.userLastEnterTime);
			
			// userLastOnlineTime is an 8-byte long; userTotalOnlineDay below is a 4-byte int.
			writer.Write(userLastOnlineTime);
			
			writer.Write(userTotalOnlineDay);
			
			
			//EventMissionMap
			writer.Write(userEventMissionMap.Count);
            // The five trailing maps (events, combos, rankers, settings, achievements) are written
            // here, before the scalar tail.
            foreach (KeyValuePair<int, GameEvent> keyValue in userEventMissionMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }          
            
            //combo
            writer.Write(userComboMap.Count);
            foreach (KeyValuePair<int, GameCombo> keyValue in userComboMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }            
            
            //userRankerDetailMap
            writer.Write(userRankerDetailMap.Count);
            foreach (KeyValuePair<int, RankerDetail> keyValue in userRankerDetailMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }       
            
            //userSettingMap
            writer.Write(userSettingMap.Count);
            foreach (KeyValuePair<int, UserSetting> keyValue in userSettingMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }            

            //userAchievementMap
            writer.Write(userAchievementMap.Count);
            foreach (KeyValuePair<int, GameAchievement> keyValue in userAchievementMap)
            {
                writer.Write((int)keyValue.Key);
                keyValue.Value.serialize(writer);
            }  
            
			// After the maps come five 4-byte ints: userSpecial, then the four lucky-draw values,
			// then the power ability int.
			writer.Write(userSpecial);

			writer.Write(userLuckyDrawIdx);
			writer.Write(userLuckyDrawKey);
			writer.Write(userLuckyDrawLastState);
			writer.Write(userLuckyDrawDiamond);
			
			writer.Write(userCurrentPowerAbility);

			// The receipt string precedes the model id, and the device-id string follows it.
			this.putString(this.userPurchaseReceipt, writer);
			writer.Write((int)this.userCurrentModelId);

			this.putString(this.userPushNotificationDeviceID, writer);

			// The two ads longs end the record. A new field has to be added at the same position
			// in both serialize and deserialize, or the reader runs out of bytes or misaligns.
			writer.Write(userAdsId);
			writer.Write(userAdsLastPlayTime);
		}
		
		
		/// <summary>
		/// Reads back what serialize wrote, field by field. If the stream ends early, BinaryReader
		/// throws EndOfStreamException partway through, leaving earlier fields already overwritten.
		/// </summary>
		override public void deserialize(BinaryReader reader)
		{
			// The base part must be consumed first so that the reader is positioned at userGameID.
			base.deserialize(reader);
			
			userGameID=reader.ReadInt64();
			userCreateAccountTime = reader.ReadInt64();
			FaceBookID = reader.ReadInt64();
			
			// Each string is read as a 32-bit length followed by readUtf8String, which consumes
			// that many bytes or stops at the end of the stream.
			int passwd_length = reader.ReadInt32();
            userPasswd=readUtf8String(reader, passwd_length);
			int remark_length = reader.ReadInt32();
            userRemark=readUtf8String(reader, remark_length);
            userTrophy = reader.ReadInt32();
			int command_length = reader.ReadInt32();
            userCommand=readUtf8String(reader, command_length);
            int displayName_length = reader.ReadInt32();
            userDisplayName=readUtf8String(reader, displayName_length);
            
            // The explicit casts wrap each plain int read from the stream back into the obscured
            // type.
            userLv = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            userGrade = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            userCurrentEnergy = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            userBaseEnergy = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            
            userCoins = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)reader.ReadDouble();
            userCoinExpo = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)reader.ReadDouble();
            userDiamond = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)reader.ReadDouble();
            
            userPurchasedCrystal = reader.ReadInt32();
            
			//mainHeroMap
			int mainHeroMap_count = reader.ReadInt32();
			
			// Clear runs before the refill, so the loaded map holds only entries from the stream.
			// A count of zero or less leaves it empty, and a repeated key in the stream makes Add
			// throw ArgumentException.
			mainHeroMap.Clear();
			
			for (int i = 0; i < mainHeroMap_count; i++)
			{
				int key = reader.ReadInt32();
				// A fresh element per entry means no two keys share an instance, and each element
				// reads only its own bytes.
				GameCharacter value = new GameCharacter();
				value.deserialize(reader);
				mainHeroMap.Add(key, value);
			}
			
			int userHeroMap_count = reader.ReadInt32();
			
			userHeroMap.Clear();
			
			for (int i = 0; i < userHeroMap_count; i++)
			{
				int key = reader.ReadInt32();
				GameCharacter value = new GameCharacter();
				value.deserialize(reader);
				userHeroMap.Add(key, value);
			}
			
			//superToolMap
			int superToolMap_count = reader.ReadInt32();
			
			// Weapon maps are rebuilt the same way, with new GameWeapon objects created here and
			// for userItemLibrary below.
			superToolMap.Clear();
			
			for (int i = 0; i < superToolMap_count; i++)
			{
				int key = reader.ReadInt32();
				GameWeapon value = new GameWeapon();
				value.deserialize(reader);
				superToolMap.Add(key, value);
			}
			
			//superResourceMap
			int superResourceMap_count = reader.ReadInt32();
			
			superResourceMap.Clear();
			
			for (int i = 0; i < superResourceMap_count; i++)
			{
				int key = reader.ReadInt32();
				UserSetting value = new UserSetting();
				value.deserialize(reader);
				superResourceMap.Add(key, value);
			}
			
			int enemyLibrary_count = reader.ReadInt32();
			
			enemyLibrary.Clear();
			
			for (int i = 0; i < enemyLibrary_count; i++)
			{
				int key = reader.ReadInt32();
				UserSetting value = new UserSetting();
				value.deserialize(reader);
				enemyLibrary.Add(key, value);
			}
			
			int missionStars_count = reader.ReadInt32();
			
			missionStars.Clear();
			
			for (int i = 0; i < missionStars_count; i++)
			{
				int key = reader.ReadInt32();
				GameMission value = new GameMission();
				value.deserialize(reader);
				missionStars.Add(key, value);
			}
			
			//userItemLibrary
			int userItemLibrary_count = reader.ReadInt32();
			
			userItemLibrary.Clear();
			
			for (int i = 0; i < userItemLibrary_count; i++)
			{
				int key = reader.ReadInt32();
				GameWeapon value = new GameWeapon();
				value.deserialize(reader);
				userItemLibrary.Add(key, value);
			}
			
			userCommunityId = reader.ReadInt64();
			userCommunityTeamId = reader.ReadInt64();

			// The team name length is read here, after both community ids, matching the write
			// order.
			var communityTeamName_length = reader.ReadInt32();
			userCommunityTeamName = readUtf8String(reader, communityTeamName_length);

			
			userCommunityGrade = reader.ReadInt32();

			var userFriendList_count = reader.ReadInt32();
			for (int friendIndex = 0; friendIndex < userFriendList_count; ++friendIndex)
			{
				// Each MiniUserProfile consumes its own bytes, leaving the reader at the next
				// friend or at the slogan length.
				var miniUserProfile = new MiniUserProfile();
				miniUserProfile.deserialize(reader);
				this.userFriendList.Add(miniUserProfile);
			}
			
			var slogan_length = reader.ReadInt32();
			userSlogan = readUtf8String(reader, slogan_length);
			
			userExtraFriend = reader.ReadInt32();

			var userMailReceived_count = reader.ReadInt32();
			for (int mailIndex = 0; mailIndex < userMailReceived_count; ++mailIndex)
			{
				// Mail entries are rebuilt in stream order, so list positions match those at write
				// time.
				var mailReceived = new MailReceived();
				mailReceived.deserialize(reader);
				this.userMailReceived.Add(mailReceived);
			}
			
			// The plain double is assigned through the implicit conversion to ObscuredDouble
			// rather than through an explicit cast as above.
			userCurrentMissionId = reader.ReadDouble();
			userCurrentMissionWave = reader.ReadDouble();
			userLastExitTime = reader.ReadDouble();
			userLastEnterTime = reader.ReadDouble();
			
			// The casts change nothing, because ReadInt64 and ReadInt32 already return long and
			// int.
			userLastOnlineTime = (long)reader.ReadInt64();
			
			userTotalOnlineDay = (int)reader.ReadInt32();

			//EventMissionMap
			int userEventMissionMap_count1 = reader.ReadInt32();
			
			userEventMissionMap.Clear();
			
			for (int i = 0; i < userEventMissionMap_count1; i++)
			{
				int key = reader.ReadInt32();
				GameEvent value = new GameEvent();
				value.deserialize(reader);
				userEventMissionMap.Add(key, value);
			}
			
			//combo
			int userComboMap_count = reader.ReadInt32();
			
			userComboMap.Clear();
			
			for (int i = 0; i < userComboMap_count; i++)
			{
				int key = reader.ReadInt32();
				GameCombo value = new GameCombo();
				value.deserialize(reader);
				userComboMap.Add(key, value);
			}
			
			//userRankerDetailMap
			int userRankerDetailMap_count = reader.ReadInt32();
			
			userRankerDetailMap.Clear();
			
			for (int i = 0; i < userRankerDetailMap_count; i++)
			{
				int key = reader.ReadInt32();
				RankerDetail value = new RankerDetail();
				value.deserialize(reader);
				userRankerDetailMap.Add(key, value);
			}
			
			//userSettingMap		
			int userSettingMap_count = reader.ReadInt32();
			
			userSettingMap.Clear();
			
			for (int i = 0; i < userSettingMap_count; i++)
			{
				int key = reader.ReadInt32();
				UserSetting value = new UserSetting();
				value.deserialize(reader);
				userSettingMap.Add(key, value);
			}			
			
			//userAchievementMap
			int dataNum8 = reader.ReadInt32();
			userAchievementMap.Clear();
			for (int i = 0; i < dataNum8; i++)
			{
				int key = reader.ReadInt32();
				GameAchievement value = new GameAchievement();
				value.deserialize(reader);
				userAchievementMap.Add(key, value);
			}
			
			// These six ints are read in the same order serialize writes them: special, four
			// lucky-draw values, then power ability.
			userSpecial = reader.ReadInt32();

			userLuckyDrawIdx = reader.ReadInt32();
			userLuckyDrawKey = reader.ReadInt32();
			userLuckyDrawLastState = reader.ReadInt32();
			userLuckyDrawDiamond = reader.ReadInt32();
			
			userCurrentPowerAbility = reader.ReadInt32();

            // tempStringLength is reused for both trailing strings; each length is read
            // immediately before its bytes.
            var tempStringLength = reader.ReadInt32();
            userPurchaseReceipt = readUtf8String(reader, tempStringLength);
            userCurrentModelId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            
			tempStringLength = reader.ReadInt32();
            userPushNotificationDeviceID = readUtf8String(reader, tempStringLength);

			// The two final longs are read last; any bytes left in the stream after this are not
			// consumed.
			userAdsId = reader.ReadInt64();
			userAdsLastPlayTime = reader.ReadInt64();
		}
		
		
		/// <summary>
		/// Decodes a length-prefixed UTF-8 string without allocating the declared length up front,
		/// so a huge or corrupt length costs only as much memory as the bytes actually present.
		/// </summary>
		private static string readUtf8String(BinaryReader reader, int length)
		{
			// A length of 0 gives ReadBytes(0), an empty array, and so an empty string. A negative
			// length reaches ReadBytes, which throws ArgumentOutOfRangeException.
			if (length <= 0)
			{
				return System.Text.Encoding.UTF8.GetString(reader.ReadBytes(length));
			}
			// The MemoryStream grows only with bytes actually read, so memory use follows the real
			// data rather than the declared length.
			using (MemoryStream buffer = new MemoryStream())
			{
				int remaining = length;
				while (remaining > 0)
				{
					// Each request is capped at 4096 bytes. For example, a length of 10000 is read
					// as chunks of 4096, 4096 and 1808.
					int requested = Math.Min(remaining, 4096);
					byte[] chunk = reader.ReadBytes(requested);
					buffer.Write(chunk, 0, chunk.Length);
					remaining -= chunk.Length;
					// ReadBytes returns fewer bytes than requested only at the end of the stream,
					// so a short chunk ends the loop. With 5000 bytes left against a declared
					// 10000, the reads are 4096 then 904, and 5000 bytes are decoded.
					if (chunk.Length < requested)
					{
						break;
					}
				}
				// GetBuffer can be larger than the data it holds, so Length limits the decode.
				// Decoding the whole buffer at once also keeps a multi-byte character split across
				// two chunks intact, and Encoding.UTF8 turns invalid sequences into replacement
				// characters.
				return System.Text.Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
			}
		}
		
		/// <summary>
		/// Returns a new, empty profile with the field defaults: empty strings and collections,
		/// zeros, and mission id and wave of 1.
		/// </summary>
		override public IContent NewInstance()
		{
			return new GameProfile();
		}
		
		/// <summary>
		/// Appends the scalar and string fields with no separators, so ids 12 and 3 run together as
		/// "123". The maps and lists are left out entirely, and obscured fields are appended
		/// through their own string conversion.
		/// </summary>
		public string toString()
		{
			string u_p = string.Empty;
			u_p += this.userGameID;
			u_p += this.userCreateAccountTime;
			u_p += this.FaceBookID;
			u_p += this.userPasswd;
			u_p += this.userRemark;
			u_p += this.userTrophy;
			u_p += this.userCommand;
			u_p += this.userDisplayName;
			u_p += this.userLv;
			u_p += this.userGrade;
			u_p += this.userCurrentEnergy;
			u_p += this.userBaseEnergy;
			u_p += this.userCoins;
			u_p += this.userCoinExpo;
			u_p += this.userDiamond;
			u_p += this.userPurchasedCrystal;
			
			u_p += this.userCommunityId;
			u_p += this.userCommunityTeamId;
			u_p += this.userCommunityTeamName;
			u_p += this.userCommunityGrade;
			
			u_p += this.userSlogan;
			u_p += this.userExtraFriend;
			
			u_p += this.userCurrentMissionId;
			u_p += this.userCurrentMissionWave;
			u_p += this.userLastExitTime;
			u_p += this.userLastEnterTime;
			u_p += this.userLastOnlineTime;

			u_p += this.userTotalOnlineDay;
			u_p += this.userSpecial;
			u_p += this.userLuckyDrawIdx;
			u_p += this.userLuckyDrawKey;
			u_p += this.userLuckyDrawLastState;
			u_p += this.userLuckyDrawDiamond;
			
			u_p += this.userCurrentPowerAbility;

			u_p += this.userPurchaseReceipt;
			u_p += this.userCurrentModelId;

			u_p += this.userPushNotificationDeviceID;

			u_p += this.userAdsId;
			u_p += this.userAdsLastPlayTime;
			
			return u_p;
		}

		
		/// <summary>
		/// Acts only when the source is a GameProfile; any other IContent leaves this profile
		/// untouched. Scalars and strings are assigned directly, while each collection element is
		/// rebuilt.
		/// </summary>
		override public void copyFrom(IContent copyTarget)
		{
			if (copyTarget is GameProfile) 
			{
				GameProfile profile = (GameProfile) copyTarget;
				this.userGameID = profile.getUserGameID();
				this.userCreateAccountTime = profile.getUserCreateAccountTime();
				this.FaceBookID = profile.getFaceBookID();
				
				this.userPasswd = profile.getUserPasswd();
				this.userRemark = profile.getUserRemark();
				this.userTrophy = profile.getUserTrophy();
				this.userCommand = profile.getUserCommand();
				this.userDisplayName = profile.getUserDisplayName();
				
				this.userLv = profile.getUserLv();
				this.userGrade = profile.getUserGrade();
				this.userCurrentEnergy = profile.getUserCurrentEnergy();
				this.userBaseEnergy = profile.getUserBaseEnergy();
				
				this.userCoins = profile.getUserCoins();
				this.userCoinExpo = profile.getUserCoinExpo();
				this.userDiamond = profile.getUserDiamond();
				
				this.userPurchasedCrystal = profile.getUserPurchasedCrystal();
				
				// Each element is a new object filled by its own copyFrom, so the two profiles
				// share no element instances. Entries are added to this profile's existing maps,
				// so its maps must not already hold any of the source's keys, as with a profile
				// from NewInstance; otherwise Add throws ArgumentException.
				foreach (KeyValuePair<int, GameCharacter> pair in profile.getMainHeroMap ()) 
				{
					GameCharacter copyPair = new GameCharacter ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.mainHeroMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, GameCharacter> pair in profile.getUserHeroMap ()) 
				{
					GameCharacter copyPair = new GameCharacter ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.userHeroMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, GameWeapon> pair in profile.getSuperToolMap ()) 
				{
					GameWeapon copyPair = new GameWeapon ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.superToolMap.Add (pair.Key, copyPair);
				}
				
				// The UserSetting maps copy through new UserSetting instances, in the same way as
				// the character and weapon maps above.
				foreach (KeyValuePair<int, UserSetting> pair in profile.getSuperResourceMap ()) 
				{
					var copyPair = new UserSetting ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.superResourceMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, UserSetting> pair in profile.getEnemyLibrary ()) 
				{
					var copyPair = new UserSetting ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.enemyLibrary.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, GameMission> pair in profile.getMissionStars()) 
				{
					var copyPair = new GameMission ();
					copyPair.copyFrom((IContent)pair.Value);
					this.missionStars.Add(pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, GameWeapon> pair in profile.getUserItemLibrary ()) 
				{
					GameWeapon copyPair = new GameWeapon ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.userItemLibrary.Add (pair.Key, copyPair);
				}
				
				// Community ids, team name and grade are plain values and are assigned directly.
				this.userCommunityId = profile.getUserCommunityId();
				this.userCommunityTeamId = profile.getUserCommunityTeamId();
				this.userCommunityTeamName = profile.getUserCommunityTeamName();
				this.userCommunityGrade = profile.getUserCommunityGrade();

				// Friends and mail are copied element by element and appended in source order
				// after any entries this list already holds.
				foreach (MiniUserProfile pair in profile.getUserFriendList())
				{
					var copyPair = new MiniUserProfile();
					copyPair.copyFrom(pair);
					this.userFriendList.Add(copyPair);
				}
				
				this.userSlogan = profile.getUserSlogan();
				this.userExtraFriend = profile.getUserExtraFriend();
				
				foreach (MailReceived pair in profile.getUserMailReceived())
				{
					MailReceived copyPair = new MailReceived();
					copyPair.copyFrom (pair);
					this.userMailReceived.Add(copyPair);
				}
				
				// Mission position and time fields are taken straight from the source's getters,
				// including the obscured doubles.
				this.userCurrentMissionId = profile.getUserCurrentMissionId();
				this.userCurrentMissionWave = profile.getUserCurrentMissionWave();
				this.userLastExitTime = profile.getUserLastExitTime();
				this.userLastEnterTime = profile.getUserLastEnterTime();
				this.userLastOnlineTime = profile.getUserLastOnlineTime();
				
				this.userTotalOnlineDay = profile.getUserTotalOnlineDay();
				
				// Event, combo, ranker, setting and achievement maps follow the same per-element
				// copy, each through a new instance of the element type.
				foreach (KeyValuePair<int, GameEvent> pair in profile.getUserEventMissionMap ()) 
				{
					var copyPair = new GameEvent ();
					copyPair.copyFrom((IContent)pair.Value);
					this.userEventMissionMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, GameCombo> pair in profile.getUserComboMap ()) 
				{
					var copyPair = new GameCombo ();
					copyPair.copyFrom((IContent)pair.Value);
					this.userComboMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, RankerDetail> pair in profile.getUserRankerDetailMap()) 
				{
					RankerDetail copyPair = new RankerDetail ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.userRankerDetailMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, UserSetting> pair in profile.getUserSettingMap()) 
				{
					var copyPair = new UserSetting ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.userSettingMap.Add (pair.Key, copyPair);
				}
				
				foreach (KeyValuePair<int, GameAchievement> pair in profile.getUserAchievementMap()) 
				{
					GameAchievement copyPair = new GameAchievement ();
					copyPair.copyFrom ((IContent)pair.Value);
					this.userAchievementMap.Add (pair.Key, copyPair);
				}
				
				// The remaining scalar fields are assigned last, in the same order serialize
				// writes them, through to the two ads values.
				this.userSpecial = profile.getUserSpecial ();

				this.userLuckyDrawIdx = profile.getUserLuckyDrawIdx();
				this.userLuckyDrawKey = profile.getUserLuckyDrawKey();
				this.userLuckyDrawLastState = profile.getUserLuckyDrawLastState();
				this.userLuckyDrawDiamond = profile.getUserLuckyDrawDiamond();
				
				this.userCurrentPowerAbility = profile.getUserCurrentPowerAbility();
				
				this.userPurchaseReceipt = profile.getUserPurchaseReceipt();
				this.userCurrentModelId = profile.getUserCurrentModelId();
				
				this.userPushNotificationDeviceID = profile.getUserPushNotificationDeviceID();
				
				this.userAdsId = profile.getUserAdsId();
				this.userAdsLastPlayTime = profile.getUserAdsLastPlayTime();
			}
			
		}
	}
}
