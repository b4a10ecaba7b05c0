/*
 * Holds a clan's scalar values, four text fields and nine keyed maps of CharacterLite, ClanMessage
 * and ComboProfile values, and moves that state between instances and binary streams. serialize
 * writes the base data, then this class's fields in a fixed order. Each map goes out as an Int32
 * count followed by key/value pairs, and each value writes itself through its own serialize. The
 * two deserialize overloads read exactly that sequence back, clearing each map before refilling
 * it, so all three methods must change together. copyFrom fills this instance from another
 * ClanProfile with new element objects, and NewInstance supplies a blank profile to fill.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DataObject
{
    /// <summary>
    /// Marked [Serializable], so .NET runtime serialization can also process its fields; that path
    /// is separate from the hand-written serialize and deserialize methods, which define the byte
    /// layout used below. Each override calls the AbstractContent version first, so base data
    /// precedes this class's fields in the stream.
    /// </summary>
    [Serializable]
    public class ClanProfile : AbstractContent
    {
        /// <summary>
        /// Written with BinaryWriter as an Int64 (8 bytes) and read back with ReadInt64; every
        /// other scalar field in this class is an Int32 (4 bytes).
        /// </summary>
        private long clanID;
        private int clanRank;
        private int clanLevel;
        private int clanPower;

        /// <summary>
        /// Six resource counters with no range check, so negative values are stored and streamed
        /// unchanged. In the stream they come after the first five maps and before clanSkill.
        /// </summary>
        private int clanDiamondInventory;
        private int clanCoinInventory;
        private int clanRuneStoneInventory;
        private int clanWoodInventory;
        private int clanSoulInventory;
        private int clanReputation;
        
        /// <summary>
        /// Six requirement values, stored and streamed like the counters above; nothing in this
        /// class compares them with the inventory fields.
        /// </summary>
        private int clanUpgradeNeedDiamond;
        private int clanUpgradeNeedCoins;
        private int clanUpgradeNeedWood;
        private int clanUpgradeNeedSoul;
        private int clanUpgradeNeedRuneStone;
        private int clanUpgradeNeedReputation;

        /// <summary>
        /// Text starts empty rather than null, so a new profile never holds null strings.
        /// deserialize reads each one as an Int32 byte count followed by that many UTF-8 bytes, so
        /// putString's output has to match. For example "abc" is 3 and then three bytes, and a
        /// non-ASCII character takes more than one byte.
        /// </summary>
        private string clanName = string.Empty;
        private string clanBoard = string.Empty;
        private string clanChatRoom = string.Empty;
        private string userCommand = string.Empty;
        /// <summary>
        /// Defaults to 10 on a new instance; deserialize and copyFrom overwrite it. No code in this
        /// class checks clanMemberMap.Count against it.
        /// </summary>
        private int clanMemberMaxNumber = 10;
	    /// <summary>
	    /// These two maps have long keys, written as 8 bytes; the other seven have int keys of 4
	    /// bytes. All nine start empty, so a new profile writes a count of 0 for each.
	    /// </summary>
	    private Dictionary<long,CharacterLite> clanMemberMap = new Dictionary<long,CharacterLite>();
	    private Dictionary<long,CharacterLite> clanRequestJoinMap = new Dictionary<long,CharacterLite>();
	    private Dictionary<int,ClanMessage> clanPvpReport = new Dictionary<int,ClanMessage>();
	    private Dictionary<int,ClanMessage> clanChatMessage = new Dictionary<int,ClanMessage>();
	    private Dictionary<int,ClanMessage> clanRequestHelp = new Dictionary<int,ClanMessage>();
        private Dictionary<int,ComboProfile> clanSkill = new Dictionary<int,ComboProfile>();
        private Dictionary<int, CharacterLite> clanBossTeamMap = new Dictionary<int, CharacterLite>();
        private Dictionary<int, CharacterLite> clanWarTeamMap = new Dictionary<int, CharacterLite>();
        private Dictionary<int, ClanMessage> clanWarMap = new Dictionary<int, ClanMessage>();

        /// <summary>
        /// Field initializers have already created the empty strings and maps; numbers stay 0 apart
        /// from clanMemberMaxNumber.
        /// </summary>
        public ClanProfile()
        {
        }

        /// <summary>
        /// Plain accessors: each getter returns the stored field and each setter assigns it with no
        /// validation, so any int, including negatives, is accepted.
        /// </summary>
        public long getClanID()
        {
            return this.clanID;
        }

        public void setClanID(long value)
        {
            this.clanID = value;
        }

        public int getClanRank()
        {
            return this.clanRank;
        }

        public void setClanRank(int value)
        {
            this.clanRank = value;
        }

        public string getClanName()
        {
            return this.clanName;
        }

        public void setClanName(string value)
        {
            this.clanName = value;
        }

        public int getClanLevel()
        {
            return this.clanLevel;
        }

        public void setClanLevel(int value)
        {
            this.clanLevel = value;
        }

        public string getClanBoard()
        {
            return this.clanBoard;
        }

        public void setClanBoard(string value)
        {
            this.clanBoard = value;
        }

        public string getClanChatRoom()
        {
            return this.clanChatRoom;
        }

        public void setClanChatRoom(string value)
        {
            this.clanChatRoom = value;
        }

        public string getUserCommand()
        {
            return this.userCommand;
        }

        public void setUserCommand(string value)
        {
            this.userCommand = value;
        }

        public int getClanMemberMaxNumber()
        {
            return this.clanMemberMaxNumber;
        }

        public void setClanMemberMaxNumber(int value)
        {
            this.clanMemberMaxNumber = value;
        }

        public int getClanPower()
        {
            return this.clanPower;
        }

        public void setClanPower(int value)
        {
            this.clanPower = value;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy: adding or removing entries through the result
        /// changes this profile and what serialize will write. The same holds for every map getter
        /// below.
        /// </summary>
        public Dictionary<long,CharacterLite> getClanMemberMap()
        {
            return this.clanMemberMap;
        }

        /// <summary>
        /// Stores the given dictionary reference, so caller and profile share it afterwards. The
        /// value must not be null: serialize reads its Count, and both deserialize overloads and
        /// copyFrom call Clear on it. The same applies to every map setter below.
        /// </summary>
        public void setClanMemberMap(Dictionary<long,CharacterLite> value)
        {
            this.clanMemberMap = value;
        }

        public Dictionary<long,CharacterLite> getClanRequestJoinMap()
        {
            return this.clanRequestJoinMap;
        }

        public void setClanRequestJoinMap(Dictionary<long,CharacterLite> value)
        {
            this.clanRequestJoinMap = value;
        }

        public Dictionary<int,ClanMessage> getClanPvpReport()
        {
            return this.clanPvpReport;
        }

        public void setClanPvpReport(Dictionary<int,ClanMessage> value)
        {
            this.clanPvpReport = value;
        }

        public Dictionary<int,ClanMessage> getClanChatMessage()
        {
            return this.clanChatMessage;
        }

        public void setClanChatMessage(Dictionary<int,ClanMessage> value)
        {
            this.clanChatMessage = value;
        }

        public Dictionary<int,ClanMessage> getClanRequestHelp()
        {
            return this.clanRequestHelp;
        }

        public void setClanRequestHelp(Dictionary<int,ClanMessage> value)
        {
            this.clanRequestHelp = value;
        }
        
        public int getClanDiamondInventory()
        {
            return this.clanDiamondInventory;
        }

        public void setClanDiamondInventory(int value)
        {
            this.clanDiamondInventory = value;
        }
        
        public int getClanCoinInventory()
        {
            return this.clanCoinInventory;
        }

        public void setClanCoinInventory(int value)
        {
            this.clanCoinInventory = value;
        }
        
        public int getClanRuneStoneInventory()
        {
            return this.clanRuneStoneInventory;
        }

        public void setClanRuneStoneInventory(int value)
        {
            this.clanRuneStoneInventory = value;
        }
        
        public int getClanWoodInventory()
        {
            return this.clanWoodInventory;
        }

        public void setClanWoodInventory(int value)
        {
            this.clanWoodInventory = value;
        }
        
        public int getClanSoulInventory()
        {
            return this.clanSoulInventory;
        }

        public void setClanSoulInventory(int value)
        {
            this.clanSoulInventory = value;
        }
        
        public int getClanReputation()
        {
            return this.clanReputation;
        }

        public void setClanReputation(int value)
        {
            this.clanReputation = value;
        }
        
        public int getClanUpgradeNeedDiamond()
        {
            return this.clanUpgradeNeedDiamond;
        }

        public void setClanUpgradeNeedDiamond(int value)
        {
            this.clanUpgradeNeedDiamond = value;
        }
        
        public int getClanUpgradeNeedCoins()
        {
            return this.clanUpgradeNeedCoins;
        }

        public void setClanUpgradeNeedCoins(int value)
        {
            this.clanUpgradeNeedCoins = value;
        }
        
        public int getClanUpgradeNeedWood()
        {
            return this.clanUpgradeNeedWood;
        }

        public void setClanUpgradeNeedWood(int value)
        {
            this.clanUpgradeNeedWood = value;
        }
        
        public int getClanUpgradeNeedSoul()
        {
            return this.clanUpgradeNeedSoul;
        }

        public void setClanUpgradeNeedSoul(int value)
        {
            this.clanUpgradeNeedSoul = value;
        }
        
        public int getClanUpgradeNeedRuneStone()
        {
            return this.clanUpgradeNeedRuneStone;
        }

        public void setClanUpgradeNeedRuneStone(int value)
        {
            this.clanUpgradeNeedRuneStone = value;
        }
        
        public int getClanUpgradeNeedReputation()
        {
            return this.clanUpgradeNeedReputation;
        }

        public void setClanUpgradeNeedReputation(int value)
        {
            this.clanUpgradeNeedReputation = value;
        }
        
        public Dictionary<int,ComboProfile> getClanSkill()
        {
            return this.clanSkill;
        }

        public void setClanSkill(Dictionary<int,ComboProfile> value)
        {
            this.clanSkill = value;
        }
        
        public Dictionary<int, CharacterLite> getClanBossTeamMap()
        {
            return this.clanBossTeamMap;
        }

        public void setClanBossTeamMap(Dictionary<int, CharacterLite> value)
        {
            this.clanBossTeamMap = value;
        }

        public Dictionary<int, CharacterLite> getClanWarTeamMap()
        {
            return this.clanWarTeamMap;
        }

        public void setClanWarTeamMap(Dictionary<int, CharacterLite> value)
        {
            this.clanWarTeamMap = value;
        }

        public Dictionary<int, ClanMessage> getClanWarMap()
        {
            return this.clanWarMap;
        }

        public void setClanWarMap(Dictionary<int, ClanMessage> value)
        {
            this.clanWarMap = value;
        }
        
        /// <summary>
        /// Writes this class's fields in the order both deserialize overloads read them back. Entry
        /// order within each map follows the dictionary's enumeration order. For a member map with
        /// two entries the block is the Int32 2, then the first key and its CharacterLite bytes,
        /// then the second key and its bytes.
        /// </summary>
        public override void serialize(System.IO.BinaryWriter writer)
        {
            // Base data must come first; both deserialize overloads call base.deserialize before
            // reading anything of their own.
            base.serialize(writer);
            writer.Write(clanID);
            writer.Write(clanRank);
            // The text fields sit between scalars, so clanLevel follows clanName's bytes; a
            // different length prefix here would shift every later read.
            putString(clanName, writer);
            writer.Write(clanLevel);
            putString(clanBoard, writer);
            putString(clanChatRoom, writer);
            putString(userCommand, writer);
            writer.Write(clanMemberMaxNumber);
            writer.Write(clanPower);
	
            // The Int32 count tells the reader how many key/value pairs follow; an empty map
            // writes only this 0.
            writer.Write(clanMemberMap.Count);
	        // entry.Value.serialize is called directly, so every value must be non-null. A null
	        // value throws NullReferenceException partway through, after part of the record has
	        // already been written.
	        foreach(KeyValuePair<long,CharacterLite> entry in clanMemberMap) {
              writer.Write(entry.Key);
              entry.Value.serialize(writer);
            }
	
            writer.Write(clanRequestJoinMap.Count);
	        foreach(KeyValuePair<long,CharacterLite> entry in clanRequestJoinMap) {
              writer.Write(entry.Key);
              entry.Value.serialize(writer);
            }
	
            writer.Write(clanPvpReport.Count);
	        foreach(KeyValuePair<int,ClanMessage> entry in clanPvpReport) {
              writer.Write(entry.Key);
              entry.Value.serialize(writer);
            }
	
            writer.Write(clanChatMessage.Count);
	        foreach(KeyValuePair<int,ClanMessage> entry in clanChatMessage) {
              writer.Write(entry.Key);
              entry.Value.serialize(writer);
            }
	
            writer.Write(clanRequestHelp.Count);
	        foreach(KeyValuePair<int,ClanMessage> entry in clanRequestHelp) {
              writer.Write(entry.Key);
              entry.Value.serialize(writer);
            }
	
            // The counter block sits between clanRequestHelp and the requirement block;
            // deserialize depends on this exact placement.
            writer.Write(clanDiamondInventory);
            writer.Write(clanCoinInventory);
            writer.Write(clanRuneStoneInventory);
            writer.Write(clanWoodInventory);
            writer.Write(clanSoulInventory);
            writer.Write(clanReputation);
            
            // The requirement order differs from the inventory order above: RuneStone is fifth
            // here but third there. Making either block match the other would misread streams
            // written in this order.
            writer.Write(clanUpgradeNeedDiamond);
            writer.Write(clanUpgradeNeedCoins);
            writer.Write(clanUpgradeNeedWood);
            writer.Write(clanUpgradeNeedSoul);
            writer.Write(clanUpgradeNeedRuneStone);
            writer.Write(clanUpgradeNeedReputation);
            
	        // clanSkill values are ComboProfile objects, each writing its own layout after its int
	        // key.
	        writer.Write(clanSkill.Count);
	        foreach(KeyValuePair<int,ComboProfile> entry in clanSkill) {
              writer.Write(entry.Key);
              entry.Value.serialize(writer);
            }
	
            // These three maps end the record, so bytes written after clanWarMap belong to
            // whatever the caller writes next.
            writer.Write(clanBossTeamMap.Count);
            foreach (KeyValuePair<int, CharacterLite> entry in clanBossTeamMap)
            {
                writer.Write(entry.Key);
                entry.Value.serialize(writer);
            }

            writer.Write(clanWarTeamMap.Count);
            foreach (KeyValuePair<int, CharacterLite> entry in clanWarTeamMap)
            {
                writer.Write(entry.Key);
                entry.Value.serialize(writer);
            }

            writer.Write(clanWarMap.Count);
            foreach (KeyValuePair<int, ClanMessage> entry in clanWarMap)
            {
                writer.Write(entry.Key);
                entry.Value.serialize(writer);
            }
        }
        
        /// <summary>
        /// Reads the layout serialize writes, assigning each field as soon as it is read. If the
        /// stream ends early, ReadInt32 and ReadInt64 throw EndOfStreamException. The profile is
        /// then left partly updated: fields read so far hold new values, and the map being filled
        /// may be cleared or partial.
        /// </summary>
        public override void deserialize(System.IO.BinaryReader reader)
        {
            // Must run before the reads below, because serialize wrote the base data first;
            // swapping them would misalign every later field.
            base.deserialize(reader);
            clanID = reader.ReadInt64();
            clanRank = reader.ReadInt32();
            // A length of 0 gives an empty string, and a negative length makes ReadBytes throw
            // ArgumentOutOfRangeException. At the end of the stream ReadBytes returns fewer bytes
            // than asked, and the shorter buffer is decoded as it is.
            int tmpLength = reader.ReadInt32();
            var buffer = reader.ReadBytes(tmpLength);
            clanName = Encoding.UTF8.GetString(buffer);
            clanLevel = reader.ReadInt32();
            tmpLength = reader.ReadInt32();
            buffer = reader.ReadBytes(tmpLength);
            clanBoard = Encoding.UTF8.GetString(buffer);
            tmpLength = reader.ReadInt32();
            buffer = reader.ReadBytes(tmpLength);
            clanChatRoom = Encoding.UTF8.GetString(buffer);
            tmpLength = reader.ReadInt32();
            buffer = reader.ReadBytes(tmpLength);
            userCommand = Encoding.UTF8.GetString(buffer);
            clanMemberMaxNumber = reader.ReadInt32();
            clanPower = reader.ReadInt32();
	
            // Each map is cleared before reading, so deserializing into a reused profile replaces
            // its entries rather than merging them. A count of 0 or below runs the loop zero
            // times, and a duplicate key in the stream makes Dictionary.Add throw
            // ArgumentException.
            int length = reader.ReadInt32();
            clanMemberMap.Clear();
            for (int i = 0; i < length; i++) {
            	// Read as Int64 to match the long keys serialize wrote; reading an Int32 here
            	// would shift everything after it by 4 bytes.
            	long key = reader.ReadInt64();
            	// A new CharacterLite is built for each entry and fills itself from the same
            	// reader, so it must consume exactly its own bytes before the next key is read.
            	CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanMemberMap.Add(key, content);                
            }
	
            length = reader.ReadInt32();
            clanRequestJoinMap.Clear();
            for (int i = 0; i < length; i++) {
            	long key = reader.ReadInt64();
            	CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanRequestJoinMap.Add(key, content);                
            }
	
            length = reader.ReadInt32();
            clanPvpReport.Clear();
            for (int i = 0; i < length; i++) {
            	// Keys for clanPvpReport, clanChatMessage and clanRequestHelp are Int32, matching
            	// the int keys on the write side.
            	int key = reader.ReadInt32();
            	ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanPvpReport.Add(key, content);                
            }
	
            length = reader.ReadInt32();
            clanChatMessage.Clear();
            for (int i = 0; i < length; i++) {
            	int key = reader.ReadInt32();
            	ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanChatMessage.Add(key, content);                
            }
	
            length = reader.ReadInt32();
            clanRequestHelp.Clear();
            for (int i = 0; i < length; i++) {
            	int key = reader.ReadInt32();
            	ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanRequestHelp.Add(key, content);                
            }
            
            // Read in the order serialize wrote them: diamond, coin, rune stone, wood, soul and
            // reputation, then the requirements as diamond, coins, wood, soul, rune stone and
            // reputation.
            clanDiamondInventory = reader.ReadInt32();
            clanCoinInventory = reader.ReadInt32();
            clanRuneStoneInventory = reader.ReadInt32();
            clanWoodInventory = reader.ReadInt32();
            clanSoulInventory = reader.ReadInt32();
            clanReputation = reader.ReadInt32();
            
            clanUpgradeNeedDiamond = reader.ReadInt32();
            clanUpgradeNeedCoins = reader.ReadInt32();
            clanUpgradeNeedWood = reader.ReadInt32();
            clanUpgradeNeedSoul = reader.ReadInt32();
            clanUpgradeNeedRuneStone = reader.ReadInt32();
            clanUpgradeNeedReputation = reader.ReadInt32();
            length = reader.ReadInt32();
            clanSkill.Clear();
            for (int i = 0; i < length; i++) {
                int key = reader.ReadInt32();
                ComboProfile content = new ComboProfile();
                content.deserialize(reader);
                clanSkill.Add(key, content);
            }

            // After clanWarMap the reader sits just past this profile's bytes, where any following
            // data begins.
            int length2 = reader.ReadInt32();
            clanBossTeamMap.Clear();
            for (int i = 0; i < length2; i++)
            {
                int key = reader.ReadInt32();
                CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanBossTeamMap.Add(key, content);
            }

            int length3 = reader.ReadInt32();
            clanWarTeamMap.Clear();
            for (int i = 0; i < length3; i++)
            {
                int key = reader.ReadInt32();
                CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanWarTeamMap.Add(key, content);
            }

            int length4 = reader.ReadInt32();
            clanWarMap.Clear();
            for (int i = 0; i < length4; i++)
            {
                int key = reader.ReadInt32();
                ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanWarMap.Add(key, content);
            }
        }

        /// <summary>
        /// Same steps as the BinaryReader overload, using the same calls on a BinaryReader2 and
        /// passing that reader to each element's deserialize. A change to the layout has to be made
        /// here, in the other overload and in serialize.
        /// </summary>
        public override void deserialize(BinaryReader2 reader)
        {
            base.deserialize(reader);
            clanID = reader.ReadInt64();
            clanRank = reader.ReadInt32();
            int tmpLength = reader.ReadInt32();
            var buffer = reader.ReadBytes(tmpLength);
            clanName = Encoding.UTF8.GetString(buffer);
            clanLevel = reader.ReadInt32();
            tmpLength = reader.ReadInt32();
            buffer = reader.ReadBytes(tmpLength);
            clanBoard = Encoding.UTF8.GetString(buffer);
            tmpLength = reader.ReadInt32();
            buffer = reader.ReadBytes(tmpLength);
            clanChatRoom = Encoding.UTF8.GetString(buffer);
            tmpLength = reader.ReadInt32();
            buffer = reader.ReadBytes(tmpLength);
            userCommand = Encoding.UTF8.GetString(buffer);
            clanMemberMaxNumber = reader.ReadInt32();
            clanPower = reader.ReadInt32();

            int length = reader.ReadInt32();
            clanMemberMap.Clear();
            for (int i = 0; i < length; i++)
            {
                long key = reader.ReadInt64();
                CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanMemberMap.Add(key, content);
            }

            length = reader.ReadInt32();
            clanRequestJoinMap.Clear();
            for (int i = 0; i < length; i++)
            {
                long key = reader.ReadInt64();
                CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanRequestJoinMap.Add(key, content);
            }

            length = reader.ReadInt32();
            clanPvpReport.Clear();
            for (int i = 0; i < length; i++)
            {
                int key = reader.ReadInt32();
                ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanPvpReport.Add(key, content);
            }

            length = reader.ReadInt32();
            clanChatMessage.Clear();
            for (int i = 0; i < length; i++)
            {
                int key = reader.ReadInt32();
                ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanChatMessage.Add(key, content);
            }

            length = reader.ReadInt32();
            clanRequestHelp.Clear();
            for (int i = 0; i < length; i++)
            {
                int key = reader.ReadInt32();
                ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanRequestHelp.Add(key, content);
            }

            clanDiamondInventory = reader.ReadInt32();
            clanCoinInventory = reader.ReadInt32();
            clanRuneStoneInventory = reader.ReadInt32();
            clanWoodInventory = reader.ReadInt32();
            clanSoulInventory = reader.ReadInt32();
            clanReputation = reader.ReadInt32();

            clanUpgradeNeedDiamond = reader.ReadInt32();
            clanUpgradeNeedCoins = reader.ReadInt32();
            clanUpgradeNeedWood = reader.ReadInt32();
            clanUpgradeNeedSoul = reader.ReadInt32();
            clanUpgradeNeedRuneStone = reader.ReadInt32();
            clanUpgradeNeedReputation = reader.ReadInt32();
            length = reader.ReadInt32();
            clanSkill.Clear();
            for (int i = 0; i < length; i++)
            {
                int key = reader.ReadInt32();
                ComboProfile content = new ComboProfile();
                content.deserialize(reader);
                clanSkill.Add(key, content);
            }

            int length2 = reader.ReadInt32();
            clanBossTeamMap.Clear();
            for (int i = 0; i < length2; i++)
            {
                int key = reader.ReadInt32();
                CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanBossTeamMap.Add(key, content);
            }

            int length3 = reader.ReadInt32();
            clanWarTeamMap.Clear();
            for (int i = 0; i < length3; i++)
            {
                int key = reader.ReadInt32();
                CharacterLite content = new CharacterLite();
                content.deserialize(reader);
                clanWarTeamMap.Add(key, content);
            }

            int length4 = reader.ReadInt32();
            clanWarMap.Clear();
            for (int i = 0; i < length4; i++)
            {
                int key = reader.ReadInt32();
                ClanMessage content = new ClanMessage();
                content.deserialize(reader);
                clanWarMap.Add(key, content);
            }
        }

        /// <summary>
        /// Returns a profile with default state (empty strings and maps, clanMemberMaxNumber 10),
        /// which deserialize or copyFrom can then fill.
        /// </summary>
        public override IContent NewInstance()
        {
            return new ClanProfile();
        }

        /// <summary>
        /// Concatenates the scalar and string fields with no separators, so clanID 12 followed by
        /// clanRank 3 appears as "123" and the boundaries between values can't be recovered. The
        /// nine maps are left out. Being lowercase, it does not override Object.ToString, so
        /// ToString() and interpolation still give the default text.
        /// </summary>
        public string toString()
        {
            string returnString = string.Empty;
            returnString += clanID;
            returnString += clanRank;
            returnString += clanName;
            returnString += clanLevel;
            returnString += clanBoard;
            returnString += clanChatRoom;
            returnString += userCommand;
            returnString += clanMemberMaxNumber;
            returnString += clanPower;
            
            returnString += clanDiamondInventory;
            returnString += clanCoinInventory;
            returnString += clanRuneStoneInventory;
            returnString += clanWoodInventory;
            returnString += clanSoulInventory;
            returnString += clanReputation;
            
            returnString += clanUpgradeNeedDiamond;
            returnString += clanUpgradeNeedCoins;
            returnString += clanUpgradeNeedWood;
            returnString += clanUpgradeNeedSoul;
            returnString += clanUpgradeNeedRuneStone;
            returnString += clanUpgradeNeedReputation;
            return returnString;
        }
        
        /// <summary>
        /// Any other IContent, and null, fails the is test and leaves this profile unchanged.
        /// Scalars and strings are assigned directly; strings are immutable, so sharing them is
        /// harmless. Only fields declared in this class are assigned here, since base.copyFrom is
        /// not called.
        /// </summary>
        public override void copyFrom(IContent copyTarget)
        {
            if (copyTarget is ClanProfile)
            {
                ClanProfile target = (ClanProfile)copyTarget;
                this.clanID = target.getClanID();
                this.clanRank = target.getClanRank();
                this.clanName = target.getClanName();
                this.clanLevel = target.getClanLevel();
                this.clanBoard = target.getClanBoard();
                this.clanChatRoom = target.getClanChatRoom();
                this.userCommand = target.getUserCommand();
                this.clanMemberMaxNumber = target.getClanMemberMaxNumber();
                this.clanPower = target.getClanPower();
	
                // Every map is cleared before entries are added, so copying into a reused profile
                // replaces its contents rather than merging. On a fresh profile the maps start empty.
                this.clanMemberMap.Clear();
                this.clanRequestJoinMap.Clear();
                this.clanPvpReport.Clear();
                this.clanChatMessage.Clear();
                this.clanRequestHelp.Clear();
                this.clanSkill.Clear();
                this.clanBossTeamMap.Clear();
                this.clanWarTeamMap.Clear();
                this.clanWarMap.Clear();
                // Each entry gets a new CharacterLite filled through its copyFrom, so this profile
                // holds its own element objects rather than references into the source's maps. The
                // key is copied as a value.
                foreach(KeyValuePair<long,CharacterLite> entry in target.getClanMemberMap()) {
		            CharacterLite clone = new CharacterLite();
		            clone.copyFrom(entry.Value);
		            this.clanMemberMap.Add(entry.Key, clone);
	            }

	            foreach(KeyValuePair<long,CharacterLite> entry in target.getClanRequestJoinMap()) {
		            CharacterLite clone = new CharacterLite();
		            clone.copyFrom(entry.Value);
		            this.clanRequestJoinMap.Add(entry.Key, clone);
	            }

	            foreach(KeyValuePair<int,ClanMessage> entry in target.getClanPvpReport()) {
		            ClanMessage clone = new ClanMessage();
		            clone.copyFrom(entry.Value);
		            this.clanPvpReport.Add(entry.Key, clone);
	            }

	            foreach(KeyValuePair<int,ClanMessage> entry in target.getClanChatMessage()) {
		            ClanMessage clone = new ClanMessage();
		            clone.copyFrom(entry.Value);
		            this.clanChatMessage.Add(entry.Key, clone);
	            }

	            foreach(KeyValuePair<int,ClanMessage> entry in target.getClanRequestHelp()) {
		            ClanMessage clone = new ClanMessage();
		            clone.copyFrom(entry.Value);
		            this.clanRequestHelp.Add(entry.Key, clone);
	            }
	
                this.clanDiamondInventory = target.getClanDiamondInventory();
                this.clanCoinInventory = target.getClanCoinInventory();
                this.clanRuneStoneInventory = target.getClanRuneStoneInventory();
                this.clanWoodInventory = target.getClanWoodInventory();
                this.clanSoulInventory = target.getClanSoulInventory();
                this.clanReputation = target.getClanReputation();
                
                this.clanUpgradeNeedDiamond = target.getClanUpgradeNeedDiamond();
                this.clanUpgradeNeedCoins = target.getClanUpgradeNeedCoins();
                this.clanUpgradeNeedWood = target.getClanUpgradeNeedWood();
                this.clanUpgradeNeedSoul = target.getClanUpgradeNeedSoul();
                this.clanUpgradeNeedRuneStone = target.getClanUpgradeNeedRuneStone();
                this.clanUpgradeNeedReputation = target.getClanUpgradeNeedReputation();
	
	            // Unlike in serialize, the position of these loops does not matter here, because
	            // each field is assigned on its own.
	            foreach(KeyValuePair<int,ComboProfile> entry in target.getClanSkill()) {
		            ComboProfile clone = new ComboProfile();
		            clone.copyFrom(entry.Value);
		            this.clanSkill.Add(entry.Key, clone);
	            }

                foreach (KeyValuePair<int, CharacterLite> entry in target.getClanBossTeamMap())
                {
                    CharacterLite clone = new CharacterLite();
                    clone.copyFrom(entry.Value);
                    this.clanBossTeamMap.Add(entry.Key, clone);
                }

                foreach (KeyValuePair<int, CharacterLite> entry in target.getClanWarTeamMap())
                {
                    CharacterLite clone = new CharacterLite();
                    clone.copyFrom(entry.Value);
                    this.clanWarTeamMap.Add(entry.Key, clone);
                }

                foreach (KeyValuePair<int, ClanMessage> entry in target.getClanWarMap())
                {
                    ClanMessage clone = new ClanMessage();
                    clone.copyFrom(entry.Value);
                    this.clanWarMap.Add(entry.Key, clone);
                }
            }
        }
    }
}
