/*
 * Carries a request made of an int-keyed map of CommunityDetail records, a command string and two
 * donation amounts, and moves it to and from binary streams. serialize writes the inherited
 * content, the map as a count followed by key/record pairs, then the string and the two ints. Each
 * record writes its own nested member map, so the stream holds counts at two levels. The
 * deserialize overloads read the same order, and copyFrom fills the map with new CommunityDetail
 * objects copied from the source.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace DataObject
{
    [Serializable]
    public class CommunityRequest : AbstractContent
    {
        /// <summary>
        /// Each CommunityDetail value carries its own member map, so serializing this map also
        /// writes every nested UserProfile.
        /// </summary>
        private Dictionary<int, CommunityDetail> communityMap = new Dictionary<int, CommunityDetail>();
        private string userCommand = string.Empty;
        private int donateDiamond;
        private int donateCoins;

        public CommunityRequest()
        {
        }

		public Dictionary<int, CommunityDetail> getCommunityMap() {return this.communityMap;}
		public void setCommunityMap(Dictionary<int, CommunityDetail> value) {this.communityMap = value;}
		public string getUserCommand() {return this.userCommand;}
		public void setUserCommand(string value) {this.userCommand = value;}
		public int getDonateDiamond() {return this.donateDiamond;}
		public void setDonateDiamond(int value) {this.donateDiamond = value;}
		public int getDonateCoins() {return this.donateCoins;}
		public void setDonateCoins(int value) {this.donateCoins = value;}

	    public override void serialize(BinaryWriter writer) {
		base.serialize(writer);
		// The count goes out first so the reader knows how many key/record pairs follow. For one
		// community with three members, the stream holds count 1, key, then that record including
		// its own count 3 and three profiles.
		writer.Write(this.communityMap.Count);
		foreach (KeyValuePair<int, CommunityDetail> entry in this.communityMap)
        {
		    	writer.Write(entry.Key);
		    	entry.Value.serialize(writer);
		    }
		this.putString(this.userCommand, writer);
		writer.Write(this.donateDiamond);
		writer.Write(this.donateCoins);
	}
	
	   public override void deserialize(BinaryReader reader) 
	   {
		base.deserialize(reader);
		{int size = reader.ReadInt32();
		// Old entries are dropped before reading. A duplicate key in the stream makes
		// Dictionary.Add throw ArgumentException.
		this.communityMap.Clear();
		for (int i = 0; i < size ; i++) {
			int itemKey = reader.ReadInt32();
			CommunityDetail itemValue = new CommunityDetail();
			itemValue.deserialize(reader);
	        this.communityMap.Add(itemKey,itemValue);
		}}
		this.userCommand = readString(reader);
		this.donateDiamond = reader.ReadInt32();
		this.donateCoins = reader.ReadInt32();
	}
	
	    /// <summary>
	    /// Mirrors the BinaryReader overload. Both must stay in the same order as serialize.
	    /// </summary>
	    public override void deserialize(BinaryReader2 reader) 
	    {
		base.deserialize(reader);
		{int size = reader.ReadInt32();
		this.communityMap.Clear();
		for (int i = 0; i < size ; i++) {
			int itemKey = reader.ReadInt32();
			CommunityDetail itemValue = new CommunityDetail();
			itemValue.deserialize(reader);
	        this.communityMap.Add(itemKey,itemValue);
		}}
		this.userCommand = readString(reader);
		this.donateDiamond = reader.ReadInt32();
		this.donateCoins = reader.ReadInt32();
	}
	
	    /// <summary>
	    /// Length-prefixed UTF-8 reader, read in chunks of at most 4096 bytes. A negative length or
	    /// a stream that ends early raises an exception.
	    /// </summary>
	    private static string readString(BinaryReader reader)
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
		return new CommunityRequest();
	    }
	    
	    /// <summary>
	    /// Joins only the command and the two donation values, with no separator. The community map
	    /// is left out.
	    /// </summary>
	    public string toString() 
	    {
		string ret = string.Empty;
			ret += this.userCommand;
			ret += this.donateDiamond;
			ret += this.donateCoins;
		return ret;
	    }
	    
	    public override void copyFrom(IContent copyTarget) 
	    {
		if (copyTarget is CommunityRequest)
		{
		CommunityRequest ins = (CommunityRequest) copyTarget;
		// Each entry becomes a new CommunityDetail filled by its own copyFrom, which in turn
		// builds fresh UserProfile objects for its members.
		foreach(KeyValuePair<int, CommunityDetail> entry in ins.getCommunityMap())
        {
			CommunityDetail tempInstance = new CommunityDetail();
			tempInstance.copyFrom(entry.Value);
			this.communityMap.Add(entry.Key,tempInstance);
		}
			this.userCommand = ins.getUserCommand();
			this.donateDiamond = ins.getDonateDiamond();
			this.donateCoins = ins.getDonateCoins();
		}
	}
	}
}
