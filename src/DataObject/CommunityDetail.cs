/*
 * Holds one community's summary plus a map of member UserProfiles keyed by int, and moves it to
 * and from binary streams. serialize writes the inherited content, the scalar fields, a member
 * count with key/profile pairs, then the totals and ranks. The two deserialize overloads read that
 * same sequence, rebuilding each member by calling deserialize on a new UserProfile. copyFrom
 * rebuilds the member map with fresh UserProfile objects instead of sharing the source's.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace DataObject
{
    [Serializable]
    public class CommunityDetail : AbstractContent
    {
        private long communityId;
        private string communityName = string.Empty;
        private int communityTrophy;
        /// <summary>
        /// Stored as its own value and not derived from member.Count. Nothing in this class keeps
        /// the two in step.
        /// </summary>
        private int numberOfMember;
        private int maxMemberCap;
        /// <summary>
        /// The map that serialize writes after maxMemberCap. Its int keys are written and read
        /// alongside each profile.
        /// </summary>
        private Dictionary<int, UserProfile> member = new Dictionary<int, UserProfile>();
        private long totalDonationCoins;
        private int totalDiamond;
        private int rankInGlobal;
        private int rankInLocal;

        public CommunityDetail()
        {
        }

		public long getCommunityId() {return this.communityId;}
		public void setCommunityId(long value) {this.communityId = value;}
		public string getCommunityName() {return this.communityName;}
		public void setCommunityName(string value) {this.communityName = value;}
		public int getCommunityTrophy() {return this.communityTrophy;}
		public void setCommunityTrophy(int value) {this.communityTrophy = value;}
		public int getNumberOfMember() {return this.numberOfMember;}
		public void setNumberOfMember(int value) {this.numberOfMember = value;}
		public int getMaxMemberCap() {return this.maxMemberCap;}
		public void setMaxMemberCap(int value) {this.maxMemberCap = value;}
		/// <summary>
		/// getMember returns the live dictionary and setMember stores the given reference, so
		/// changes made by a caller through either are seen by this object.
		/// </summary>
		public Dictionary<int, UserProfile> getMember() {return this.member;}
		public void setMember(Dictionary<int, UserProfile> value) {this.member = value;}
		public long getTotalDonationCoins() {return this.totalDonationCoins;}
		public void setTotalDonationCoins(long value) {this.totalDonationCoins = value;}
		public int getTotalDiamond() {return this.totalDiamond;}
		public void setTotalDiamond(int value) {this.totalDiamond = value;}
		public int getRankInGlobal() {return this.rankInGlobal;}
		public void setRankInGlobal(int value) {this.rankInGlobal = value;}
		public int getRankInLocal() {return this.rankInLocal;}
		public void setRankInLocal(int value) {this.rankInLocal = value;}

	    public override void serialize(BinaryWriter writer)
	    {
		base.serialize(writer);
		writer.Write(this.communityId);
		this.putString(this.communityName, writer);
		writer.Write(this.communityTrophy);
		writer.Write(this.numberOfMember);
		writer.Write(this.maxMemberCap);
		// Writes the entry count first, then each key followed by that UserProfile's own record.
		// With two members the order is count 2, key, profile, key, profile.
		writer.Write(this.member.Count);
		foreach (KeyValuePair<int, UserProfile> entry in this.member)
        {
		    	writer.Write(entry.Key);
		    	entry.Value.serialize(writer);
		    }
		writer.Write(this.totalDonationCoins);
		writer.Write(this.totalDiamond);
		writer.Write(this.rankInGlobal);
		writer.Write(this.rankInLocal);
	}

	   public override void deserialize(BinaryReader reader) 
	   {
		base.deserialize(reader);
		this.communityId = reader.ReadInt64();
		this.communityName = readString(reader);
		this.communityTrophy = reader.ReadInt32();
		this.numberOfMember = reader.ReadInt32();
		this.maxMemberCap = reader.ReadInt32();
		{int size = reader.ReadInt32();
		// Clearing first means a reused instance ends up holding only the members in this stream.
		// A key repeated in the stream makes Dictionary.Add throw ArgumentException.
		this.member.Clear();
		for (int i = 0; i < size ; i++) {
			int itemKey = reader.ReadInt32();
			UserProfile itemValue = new UserProfile();
			itemValue.deserialize(reader);
	        this.member.Add(itemKey,itemValue);
		}}
		this.totalDonationCoins = reader.ReadInt64();
		this.totalDiamond = reader.ReadInt32();
		this.rankInGlobal = reader.ReadInt32();
		this.rankInLocal = reader.ReadInt32();
	}
	
	    /// <summary>
	    /// Same read order as the BinaryReader overload. Both must change together with serialize.
	    /// </summary>
	    public override void deserialize(BinaryReader2 reader) 
	    {
		base.deserialize(reader);
		this.communityId = reader.ReadInt64();
		this.communityName = readString(reader);
		this.communityTrophy = reader.ReadInt32();
		this.numberOfMember = reader.ReadInt32();
		this.maxMemberCap = reader.ReadInt32();
		{int size = reader.ReadInt32();
		this.member.Clear();
		for (int i = 0; i < size ; i++) {
			int itemKey = reader.ReadInt32();
			UserProfile itemValue = new UserProfile();
			itemValue.deserialize(reader);
	        this.member.Add(itemKey,itemValue);
		}}
		this.totalDonationCoins = reader.ReadInt64();
		this.totalDiamond = reader.ReadInt32();
		this.rankInGlobal = reader.ReadInt32();
		this.rankInLocal = reader.ReadInt32();
	}
	
	    /// <summary>
	    /// Reads a 4-byte length, then at most 4096 bytes per chunk until that length is reached,
	    /// and decodes them as UTF-8. A length of 0 returns "".
	    /// </summary>
	    private static string readString(BinaryReader reader)
	    {
		int size = reader.ReadInt32();
		if (size < 0) throw new ArgumentOutOfRangeException("size");
		MemoryStream buffer = new MemoryStream(Math.Min(size, 4096));
		while (buffer.Length < size)
		{
			byte[] chunk = reader.ReadBytes((int) Math.Min(size - buffer.Length, 4096L));
			// An empty chunk means the stream ran out before the declared length, so reading stops
			// with an exception instead of looping.
			if (chunk == null || chunk.Length == 0) throw new EndOfStreamException();
			buffer.Write(chunk, 0, chunk.Length);
		}
		return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int) buffer.Length);
	    }

	    private static string readString(BinaryReader2 reader)
	    {
		int size = reader.ReadInt32();
		if (size < 0) throw new ArgumentOutOfRangeException("size");
		MemoryStream buffer = new MemoryStream(Math.Min(size, 4096));
		while (buffer.Length < size)
		{
			byte[] chunk = reader.ReadBytes((int) Math.Min(size - buffer.Length, 4096L));
			if (chunk == null || chunk.Length == 0) throw new EndOfStreamException();
			buffer.Write(chunk, 0, chunk.Length);
		}
		return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int) buffer.Length);
	    }

	    public override IContent NewInstance() 
	    {
		return new CommunityDetail();
	    }
	    
	    /// <summary>
	    /// Appends the scalar fields with no separators. The member map is not included.
	    /// </summary>
	    public string toString(  ) 
	    {
		string ret = string.Empty;
			ret += this.communityId;
			ret += this.communityName;
			ret += this.communityTrophy;
			ret += this.numberOfMember;
			ret += this.maxMemberCap;
			ret += this.totalDonationCoins;
			ret += this.totalDiamond;
			ret += this.rankInGlobal;
			ret += this.rankInLocal;
		return ret;
	    }
	    
	    public override void copyFrom(IContent copyTarget) 
	    {
		if (copyTarget is CommunityDetail)
		{
		CommunityDetail ins = (CommunityDetail) copyTarget;
			this.communityId = ins.getCommunityId();
			this.communityName = ins.getCommunityName();
			this.communityTrophy = ins.getCommunityTrophy();
			this.numberOfMember = ins.getNumberOfMember();
			this.maxMemberCap = ins.getMaxMemberCap();
		// A new dictionary replaces this.member. Each value is a new UserProfile filled by
		// copyFrom, not the source's own instance, so the copy does not hold the source's profile
		// objects.
		Dictionary<int, UserProfile> source = ins.getMember();
		this.member = new Dictionary<int, UserProfile>();
		foreach(KeyValuePair<int, UserProfile> entry in source)
        {
			UserProfile tempInstance = new UserProfile();
			tempInstance.copyFrom(entry.Value);
			this.member.Add(entry.Key,tempInstance);
		}
			this.totalDonationCoins = ins.getTotalDonationCoins();
			this.totalDiamond = ins.getTotalDiamond();
			this.rankInGlobal = ins.getRankInGlobal();
			this.rankInLocal = ins.getRankInLocal();
		}
	}
	}
}
