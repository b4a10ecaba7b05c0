/*
 * Holds the outcome of one mission run and moves it to and from a binary stream. That outcome
 * covers identifiers, the win flag, team and friend choices, rewards, combo statistics,
 * defeated-monster cards and user profiles. serialize writes the base content first and then every
 * field in one fixed order, and both deserialize overloads read that order back. A field added,
 * removed or moved in one of those three methods must change in all three, or every later value is
 * misread. Mission and combo counters are kept as CodeStage.AntiCheat ObscuredInt values and
 * become plain 32-bit integers on the wire.
 */
using System;
using System.IO;
using Util;
using System.Text;
using System.Collections.Generic;

using UtilGameMessage = Util.GameMessage;

namespace DataObject
{
    /// <summary>
    /// The [Serializable] attribute is separate from the hand-written binary format below, which
    /// BinaryWriter and BinaryReader produce without looking at it.
    /// </summary>
    [Serializable]
    public class BattleResult : AbstractContent
    {
        /// <summary>
        /// Starts empty rather than null, so serialize can write it and toString can append it
        /// before any setter runs.
        /// </summary>
        private String userCommand = String.Empty;
        private long missionUniqueSessionId;
        /// <summary>
        /// Each ObscuredInt starts at 0 through an explicit cast from int. On the wire it is
        /// written as a plain 4-byte int and cast back when read.
        /// </summary>
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt missionRegion = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt missionSession = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt missionId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt missionState = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;
        // INSTANCE of MissionIDObject.MissionState
        private String missionTitle = String.Empty;

        private bool winResult;

        /// <summary>
        /// Defaults to 1, not 0, so a new instance serializes team 1 unless setTeamSelected changes
        /// it.
        /// </summary>
        private int teamSelected = 1;
        /// <summary>
        /// Every collection starts empty, never null. serialize reads .Count on each one, so
        /// passing null to a setter makes the next serialize throw NullReferenceException.
        /// </summary>
        private List<CharacterLite> friendCharacter = new List<CharacterLite>();
        private int friendId;
        private List<MissionSet> mission = new List<MissionSet>();

        private bool useBomb;
        private bool useRainbow;

        // CardID, Gift
        private Dictionary<int, CardGift> cardGained = new Dictionary<int, CardGift>();

        // <ReceivedCard.getListIndex(), DrawCardRequest>
        private Dictionary<int, DrawCardRequest> luckDrawMap = new Dictionary<int, DrawCardRequest>();

        private int diamondGained;
        private int extraCoinGift;
        private int expGained;
        private int coinsGained;

        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxHit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;               // 最大HIT數
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt normalCombo = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;         // 普通幾Combo, -1 表全消
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt maxCharge = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;           // 最大Charge倍率
        private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt starResult = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)0;          // 此經歷有幾星

        // ProfileLibraryId, Card
        private Dictionary<int, UserLibraryCard> monstorKOList = new Dictionary<int, UserLibraryCard>();

        // UserId, Profile
        private Dictionary<int, UserProfile> userProfileMap = new Dictionary<int, UserProfile>();

        /// <summary>
        /// Written and read as 8-byte doubles; they are the last two values in the stream.
        /// </summary>
        private double expRatio;
        private double moneyRatio;

        public BattleResult()
                : base()
        {

        }

        public long getMissionUniqueSessionId()
        {
            return missionUniqueSessionId;
        }

        public void setMissionUniqueSessionId(long value)
        {
            missionUniqueSessionId = value;
        }

        public bool getWinResult()
        {
            return winResult;
        }

        public void setWinResult(bool value)
        {
            winResult = value;
        }

        public String getUserCommand()
        {
            return userCommand;
        }

        public void setUserCommand(String value)
        {
            userCommand = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getMissionRegion()
        {
            return missionRegion;
        }

        public void setMissionRegion(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            missionRegion = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getMissionSession()
        {
            return missionSession;
        }

        public void setMissionSession(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            missionSession = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getMissionId()
        {
            return missionId;
        }

        public void setMissionId(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            missionId = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getMissionState()
        {
            return missionState;
        }

        public void setMissionState(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            missionState = value;
        }

        public String getMissionTitle()
        {
            return missionTitle;
        }

        public void setMissionTitle(String value)
        {
            missionTitle = value;
        }

        public int getTeamSelected()
        {
            return teamSelected;
        }

        public void setTeamSelected(int value)
        {
            teamSelected = value;
        }

        public int getFriendId()
        {
            return friendId;
        }

        public void setFriendId(int value)
        {
            friendId = value;
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes the caller makes show up in the next
        /// serialize or copyFrom.
        /// </summary>
        public List<CharacterLite> getFriendCharacter()
        {
            return friendCharacter;
        }

        public void setFriendCharacter(List<CharacterLite> value)
        {
            friendCharacter = value;
        }

        public List<MissionSet> getMission()
        {
            return mission;
        }

        public void setMission(List<MissionSet> value)
        {
            mission = value;
        }

        public bool getUseBomb()
        {
            return useBomb;
        }

        public void setUseBomb(bool value)
        {
            useBomb = value;
        }

        public bool getUseRainbow()
        {
            return useRainbow;
        }

        public void setUseRainbow(bool value)
        {
            useRainbow = value;
        }

        /// <summary>
        /// Like the other map getters, this hands out the internal dictionary itself, so callers
        /// can add or remove entries in place.
        /// </summary>
        public Dictionary<int, CardGift> getCardGained()
        {
            return cardGained;
        }

        public void setCardGained(Dictionary<int, CardGift> value)
        {
            cardGained = value;
        }

        public Dictionary<int, DrawCardRequest> getLuckDrawMap()
        {
            return luckDrawMap;
        }

        public void setLuckDrawMap(Dictionary<int, DrawCardRequest> value)
        {
            luckDrawMap = value;
        }

        public int getDiamondGained()
        {
            return diamondGained;
        }

        public void setDiamondGained(int value)
        {
            diamondGained = value;
        }

        public int getExtraCoinGift()
        {
            return extraCoinGift;
        }

        public void setExtraCoinGift(int value)
        {
            extraCoinGift = value;
        }

        public int getExpGained()
        {
            return expGained;
        }

        public void setExpGained(int value)
        {
            expGained = value;
        }

        public int getCoinsGained()
        {
            return coinsGained;
        }

        public void setCoinsGained(int value)
        {
            coinsGained = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getMaxHit()
        {
            return maxHit;
        }

        public void setMaxHit(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            maxHit = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getNormalCombo()
        {
            return normalCombo;
        }

        public void setNormalCombo(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            normalCombo = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getMaxCharge()
        {
            return maxCharge;
        }

        public void setMaxCharge(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            maxCharge = value;
        }

        public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt getStarResult()
        {
            return starResult;
        }

        public void setStarResult(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt value)
        {
            starResult = value;
        }

        public Dictionary<int, UserLibraryCard> getMonstorKOList()
        {
            return monstorKOList;
        }

        public void setMonstorKOList(Dictionary<int, UserLibraryCard> value)
        {
            monstorKOList = value;
        }

        public Dictionary<int, UserProfile> getUserProfileMap()
        {
            return userProfileMap;
        }

        public void setUserProfileMap(Dictionary<int, UserProfile> value)
        {
            userProfileMap = value;
        }

        public double getExpRatio()
        {
            return expRatio;
        }

        public void setExpRatio(double value)
        {
            expRatio = value;
        }

        public double getMoneyRatio()
        {
            return moneyRatio;
        }

        public void setMoneyRatio(double value)
        {
            moneyRatio = value;
        }

        /// <summary>
        /// Layout after the base content: an Int64 session id, a Boolean win flag, the userCommand
        /// string, four Int32 mission values, the missionTitle string, an Int32 team and an Int32
        /// friend id. Then come the two lists, two Boolean flags, two maps, four Int32 rewards,
        /// four Int32 statistics, two maps and two doubles.
        /// </summary>
        public override void serialize(BinaryWriter writer)
        {
            base.serialize(writer);
            writer.Write(missionUniqueSessionId);
            writer.Write(winResult);

            // Whatever putString emits must match what deserialize expects: a 32-bit byte length
            // followed by that many UTF-8 bytes.
            putString(userCommand, writer);
            writer.Write((int)missionRegion);
            writer.Write((int)missionSession);
            writer.Write((int)missionId);
            writer.Write((int)missionState);
            putString(missionTitle, writer);
            writer.Write(teamSelected);
            writer.Write(friendId);

            // The count goes before the items so the reader knows how many objects to build. Each
            // item then writes its own fields.
            writer.Write(friendCharacter.Count);
            foreach (CharacterLite i in friendCharacter)
            {
                i.serialize(writer);
            }

            writer.Write(mission.Count);
            foreach (MissionSet i in mission)
            {
                i.serialize(writer);
            }

            writer.Write(useBomb);
            writer.Write(useRainbow);

            writer.Write(cardGained.Count);
            foreach (KeyValuePair<int, CardGift> item in cardGained)
            {
                // Each map entry is its Int32 key followed by the value's own serialized fields.
                // Entries go out in the dictionary's enumeration order.
                writer.Write((int)item.Key);
                item.Value.serialize(writer);
            }


            writer.Write(luckDrawMap.Count);
            foreach (KeyValuePair<int, DrawCardRequest> item in luckDrawMap)
            {
                writer.Write((int)item.Key);
                item.Value.serialize(writer);
            }

            writer.Write(diamondGained);
            writer.Write(extraCoinGift);
            writer.Write(expGained);
            writer.Write(coinsGained);

            // The four statistics are cast to int so each takes 4 bytes. A normalCombo of -1 is
            // written as an ordinary negative int.
            writer.Write((int)maxHit);
            writer.Write((int)normalCombo);
            writer.Write((int)maxCharge);
            writer.Write((int)starResult);

            writer.Write(monstorKOList.Count);
            foreach (KeyValuePair<int, UserLibraryCard> item in monstorKOList)
            {
                writer.Write((int)item.Key);
                item.Value.serialize(writer);
            }


            writer.Write(userProfileMap.Count);
            foreach (KeyValuePair<int, UserProfile> item in userProfileMap)
            {
                writer.Write((int)item.Key);
                item.Value.serialize(writer);
            }


            writer.Write(expRatio);
            writer.Write(moneyRatio);
        }

        /// <summary>
        /// Mirrors serialize field for field. Reading past the end of the stream makes the reader
        /// throw EndOfStreamException.
        /// </summary>
        public override void deserialize(BinaryReader reader)
        {
            base.deserialize(reader);
            missionUniqueSessionId = reader.ReadInt64();
            winResult = reader.ReadBoolean();


            // A length of 0 gives an empty string. A negative length makes ReadBytes throw. A
            // stream that ends early yields fewer bytes, so the string comes back shortened.
            int length = reader.ReadInt32();
            byte[] buf = reader.ReadBytes(length);
            userCommand = Encoding.UTF8.GetString(buf);
            missionRegion = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            missionSession = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            missionId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            missionState = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            length = reader.ReadInt32();
            buf = reader.ReadBytes(length);
            missionTitle = Encoding.UTF8.GetString(buf);
            teamSelected = reader.ReadInt32();
            friendId = reader.ReadInt32();



            // Items are appended to the list as it stands; on an instance from the constructor or
            // NewInstance it starts empty. A count of 0 or below runs the loop zero times.
            int friendCharacterSize = reader.ReadInt32();
            for (int i = 0; i < friendCharacterSize; i++)
            {
                CharacterLite e = new CharacterLite();
                e.deserialize(reader);
                friendCharacter.Add(e);
            }

            int missionSize = reader.ReadInt32();
            for (int i = 0; i < missionSize; i++)
            {
                MissionSet e = new MissionSet();
                e.deserialize(reader);
                mission.Add(e);
            }

            useBomb = reader.ReadBoolean();
            useRainbow = reader.ReadBoolean();

            int cardGainedSize = reader.ReadInt32();
            // The map is cleared first so only the streamed entries remain. If the stream carries
            // the same key twice, Dictionary.Add throws ArgumentException.
            cardGained.Clear();
            for (int i = 0; i < cardGainedSize; ++i)
            {
                int key = reader.ReadInt32();
                CardGift value = new CardGift();
                value.deserialize(reader);
                cardGained.Add(key, value);
            }

            int luckDrawMapSize = reader.ReadInt32();
            luckDrawMap.Clear();
            for (int i = 0; i < luckDrawMapSize; ++i)
            {
                int key = reader.ReadInt32();
                DrawCardRequest value = new DrawCardRequest();
                value.deserialize(reader);
                luckDrawMap.Add(key, value);
            }

            diamondGained = reader.ReadInt32();
            extraCoinGift = reader.ReadInt32();
            expGained = reader.ReadInt32();
            coinsGained = reader.ReadInt32();

            // The values come back as plain ints, and the cast wraps each in an ObscuredInt again.
            maxHit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            normalCombo = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            maxCharge = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            starResult = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();

            int monstorKOListSize = reader.ReadInt32();
            monstorKOList.Clear();
            for (int i = 0; i < monstorKOListSize; ++i)
            {
                int key = reader.ReadInt32();
                UserLibraryCard value = new UserLibraryCard();
                value.deserialize(reader);
                monstorKOList.Add(key, value);
            }

            int userProfileMapSize = reader.ReadInt32();
            userProfileMap.Clear();
            for (int i = 0; i < userProfileMapSize; ++i)
            {
                int key = reader.ReadInt32();
                UserProfile value = new UserProfile();
                value.deserialize(reader);
                userProfileMap.Add(key, value);
            }


            expRatio = reader.ReadDouble();
            moneyRatio = reader.ReadDouble();
        }

        /// <summary>
        /// Same sequence as the BinaryReader overload, read through BinaryReader2. The nested
        /// deserialize calls receive the same BinaryReader2, so any order change must be made here
        /// too.
        /// </summary>
        public override void deserialize(BinaryReader2 reader)
        {
            base.deserialize(reader);
            missionUniqueSessionId = reader.ReadInt64();
            winResult = reader.ReadBoolean();


            // Strings are decoded as in the other overload: an Int32 length, then that many UTF-8
            // bytes.
            int length = reader.ReadInt32();
            byte[] buf = reader.ReadBytes(length);

            userCommand = Encoding.UTF8.GetString(buf);
            missionRegion = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            missionSession = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            missionId = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            missionState = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            length = reader.ReadInt32();
            buf = reader.ReadBytes(length);
            missionTitle = Encoding.UTF8.GetString(buf);
            teamSelected = reader.ReadInt32();
            friendId = reader.ReadInt32();



            int friendCharacterSize = reader.ReadInt32();
            for (int i = 0; i < friendCharacterSize; i++)
            {
                CharacterLite e = new CharacterLite();
                e.deserialize(reader);
                friendCharacter.Add(e);
            }

            int missionSize = reader.ReadInt32();
            for (int i = 0; i < missionSize; i++)
            {
                MissionSet e = new MissionSet();
                e.deserialize(reader);
                mission.Add(e);
            }

            useBomb = reader.ReadBoolean();
            useRainbow = reader.ReadBoolean();

            int cardGainedSize = reader.ReadInt32();
            cardGained.Clear();
            for (int i = 0; i < cardGainedSize; ++i)
            {
                int key = reader.ReadInt32();
                CardGift value = new CardGift();
                value.deserialize(reader);
                cardGained.Add(key, value);
            }

            int luckDrawMapSize = reader.ReadInt32();
            luckDrawMap.Clear();
            for (int i = 0; i < luckDrawMapSize; ++i)
            {
                int key = reader.ReadInt32();
                DrawCardRequest value = new DrawCardRequest();
                value.deserialize(reader);
                luckDrawMap.Add(key, value);
            }

            diamondGained = reader.ReadInt32();
            extraCoinGift = reader.ReadInt32();
            expGained = reader.ReadInt32();
            coinsGained = reader.ReadInt32();

            maxHit = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            normalCombo = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            maxCharge = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();
            starResult = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)reader.ReadInt32();

            int monstorKOListSize = reader.ReadInt32();
            monstorKOList.Clear();
            for (int i = 0; i < monstorKOListSize; ++i)
            {
                int key = reader.ReadInt32();
                UserLibraryCard value = new UserLibraryCard();
                value.deserialize(reader);
                monstorKOList.Add(key, value);
            }

            int userProfileMapSize = reader.ReadInt32();
            userProfileMap.Clear();
            for (int i = 0; i < userProfileMapSize; ++i)
            {
                int key = reader.ReadInt32();
                UserProfile value = new UserProfile();
                value.deserialize(reader);
                userProfileMap.Add(key, value);
            }


            expRatio = reader.ReadDouble();
            moneyRatio = reader.ReadDouble();
        }

        /// <summary>
        /// Returns a fresh instance with the field defaults above, for example teamSelected 1 and
        /// empty collections.
        /// </summary>
        public override IContent NewInstance()
        {
            return new BattleResult();
        }

    
		/// <summary>
		/// Concatenates the scalar fields with no separators, so missionUniqueSessionId 12 followed
		/// by winResult true gives "12True"; collections are left out. Because the name is lower
		/// case, it does not override object.ToString and string formatting does not call it.
		/// </summary>
		public string toString() {
            String ret = String.Empty;

			ret += missionUniqueSessionId ;
			ret += winResult ;
			ret += userCommand ;
			ret += missionRegion ;
			ret += missionSession ;
			ret += missionId ;
			ret += missionState ;
			ret += missionTitle ;
			ret += teamSelected ;
			ret += friendId ;

			ret += useBomb ;
			ret += useRainbow ;

			ret += diamondGained ;
			ret += extraCoinGift ;
			ret += expGained ;
			ret += coinsGained ;

			ret += maxHit ;
			ret += normalCombo ;
			ret += maxCharge ;
			ret += starResult ;

			// The doubles are formatted with the current culture, so the decimal separator can
			// differ between machines.
			ret += expRatio ;
			ret += moneyRatio ;

			return ret;
        }

        /// <summary>
        /// Does nothing unless the argument is a BattleResult, and it does not call the base
        /// copyFrom. Scalars and strings are assigned directly. Each nested object is a new
        /// instance filled by its own copyFrom.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is BattleResult)
            {
                BattleResult br = (BattleResult)copyTarget;
                missionUniqueSessionId = br.getMissionUniqueSessionId();
                winResult = br.getWinResult();
                userCommand = br.getUserCommand();
                missionRegion = br.getMissionRegion();
                missionSession = br.getMissionSession();
                missionId = br.getMissionId();
                missionState = br.getMissionState();
                missionTitle = br.getMissionTitle();
                teamSelected = br.getTeamSelected();
                friendId = br.getFriendId();

                // New items are added after any items this instance already holds.
                foreach (CharacterLite i in br.getFriendCharacter())
                {
                    CharacterLite e = new CharacterLite();
                    e.copyFrom(i);
                    this.friendCharacter.Add(e);
                }

                foreach (MissionSet i in br.getMission())
                {
                    MissionSet e = new MissionSet();
                    e.copyFrom(i);
                    this.mission.Add(e);
                }
                useBomb = br.getUseBomb();
                useRainbow = br.getUseRainbow();

                // If this map already holds one of the copied keys, Dictionary.Add throws
                // ArgumentException, as happens when copyFrom runs twice on the same instance.
                foreach (KeyValuePair<int, CardGift> item in br.getCardGained())
                {
                    CardGift i = new CardGift();
                    i.copyFrom(item.Value);
                    this.cardGained.Add(item.Key, i);
                }

                foreach (KeyValuePair<int, DrawCardRequest> item in br.getLuckDrawMap())
                {
                    DrawCardRequest i = new DrawCardRequest();
                    i.copyFrom(item.Value);
                    this.luckDrawMap.Add(item.Key, i);
                }

                diamondGained = br.getDiamondGained();
                extraCoinGift = br.getExtraCoinGift();
                expGained = br.getExpGained();
                coinsGained = br.getCoinsGained();

                // ObscuredInt values are assigned directly, without the int conversion used on the
                // wire.
                maxHit = br.getMaxHit();
                normalCombo = br.getNormalCombo();
                maxCharge = br.getMaxCharge();
                starResult = br.getStarResult();

                foreach (KeyValuePair<int, UserLibraryCard> item in br.getMonstorKOList())
                {
                    UserLibraryCard i = new UserLibraryCard();
                    i.copyFrom(item.Value);
                    this.monstorKOList.Add(item.Key, i);
                }

                foreach (KeyValuePair<int, UserProfile> item in br.getUserProfileMap())
                {
                    UserProfile i = new UserProfile();
                    i.copyFrom(item.Value);
                    this.userProfileMap.Add(item.Key, i);
                }

                expRatio = br.getExpRatio();
                moneyRatio = br.getMoneyRatio();
            }
        }
    }
}
