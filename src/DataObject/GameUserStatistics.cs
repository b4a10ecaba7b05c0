/*
 * Carries one user's statistics plus a command string, every value held as text, and moves them
 * through a binary stream after the AbstractContent fields. Counts and times such as taps or
 * online time are kept as strings, so any arithmetic on them needs parsing first. serialize writes
 * the ten strings in a fixed order, deserialize reads them back field by field in that same order,
 * and copyFrom copies all ten from another instance.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	public class GameUserStatistics : AbstractContent
	{
		/// <summary>
		/// Every field starts as an empty string, so a fresh instance can be serialized without
		/// setting anything. Ten empty strings then cost 40 bytes of length prefixes, if each is
		/// written as an Int32 count as deserialize expects.
		/// </summary>
		private String StatUserID = String.Empty;
		private String StatUserName = String.Empty;
		private String StatUserMissionID = String.Empty;
		private String StatUserTotalOnlineDay = String.Empty;
		private String StatUserNumberOfAdsViewed = String.Empty;
		private String StatUserNumberOfTaps = String.Empty;
		private String StatUserDiamondPurchased = String.Empty;
		private String StatUserTotalOnlineTime = String.Empty;
		private String StatUserCreateAccountTime = String.Empty;
		/// <summary>
		/// Serialized last, after the nine Stat fields, so adding a field before it moves where
		/// every reader finds it.
		/// </summary>
		private String userCommand = String.Empty;
		
		//constructor
		public GameUserStatistics ()
		{
		
		}
		//getter
		public String getStatUserID()
		{
			return this.StatUserID;
		}
		public String getStatUserName()
		{
			return this.StatUserName;
		}
		public String getStatUserMissionID()
		{
			return this.StatUserMissionID;
		}
		public String getStatUserTotalOnlineDay()
		{
			return this.StatUserTotalOnlineDay;
		}
		public String getStatUserNumberOfAdsViewed()
		{
			return this.StatUserNumberOfAdsViewed;
		}
		public String getStatUserNumberOfTaps()
		{
			return this.StatUserNumberOfTaps;
		}
		
		public String getStatUserDiamondPurchased()
		{
			return this.StatUserDiamondPurchased;
		}
		public String getStatUserTotalOnlineTime()
		{
			return this.StatUserTotalOnlineTime;
		}
		public String getStatUserCreateAccountTime()
		{
			return this.StatUserCreateAccountTime;
		}
		
		public String getUserCommand()
		{
			return this.userCommand;
		}
		
		//setter
		public void setStatUserID(String value)
		{
			this.StatUserID = value;
		}
		public void setStatUserName(String value)
		{
			this.StatUserName = value;
		}
		public void setStatUserMissionID(String value)
		{
			this.StatUserMissionID = value;
		}
		public void setStatUserTotalOnlineDay(String value)
		{
			this.StatUserTotalOnlineDay = value;
		}
		public void setStatUserNumberOfAdsViewed(String value)
		{
			this.StatUserNumberOfAdsViewed = value;
		}
		public void setStatUserNumberOfTaps(String value)
		{
			this.StatUserNumberOfTaps = value;
		}
		public void setStatUserDiamondPurchased(String value)
		{
			this.StatUserDiamondPurchased = value;
		}
		public void setStatUserTotalOnlineTime(String value)
		{
			this.StatUserTotalOnlineTime = value;
		}
		public void setStatUserCreateAccountTime(String value)
		{
			this.StatUserCreateAccountTime = value;
		}
		
		public void setUserCommand(String value)
		{
			this.userCommand = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			// Order here defines the stream layout, and deserialize reads the strings in exactly
			// this sequence. Inserting or moving a line here needs the same change in deserialize.
			this.putString(StatUserID, writer);
			this.putString(StatUserName, writer);
			this.putString(StatUserMissionID, writer);
			this.putString(StatUserTotalOnlineDay, writer);
			this.putString(StatUserNumberOfAdsViewed, writer);
			this.putString(StatUserNumberOfTaps, writer);
			this.putString(StatUserDiamondPurchased, writer);
			this.putString(StatUserTotalOnlineTime, writer);
			this.putString(StatUserCreateAccountTime, writer);
			this.putString(userCommand, writer);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			// Each string is read as an Int32 byte count followed by that many UTF-8 bytes. A
			// count of 0 gives an empty string, a negative count makes ReadBytes throw, and a
			// missing length at the end of the stream raises EndOfStreamException.
			int StringLength1 = reader.ReadInt32();
			StatUserID = Encoding.UTF8.GetString(reader.ReadBytes(StringLength1));
			int StringLength2 = reader.ReadInt32();
			StatUserName = Encoding.UTF8.GetString(reader.ReadBytes(StringLength2));
			int StringLength3 = reader.ReadInt32();
			StatUserMissionID = Encoding.UTF8.GetString(reader.ReadBytes(StringLength3));
			int StringLength4 = reader.ReadInt32();
			StatUserTotalOnlineDay = Encoding.UTF8.GetString(reader.ReadBytes(StringLength4));
			int StringLength5 = reader.ReadInt32();
			StatUserNumberOfAdsViewed = Encoding.UTF8.GetString(reader.ReadBytes(StringLength5));
			int StringLength6 = reader.ReadInt32();
			StatUserNumberOfTaps = Encoding.UTF8.GetString(reader.ReadBytes(StringLength6));
			int StringLength7 = reader.ReadInt32();
			StatUserDiamondPurchased = Encoding.UTF8.GetString(reader.ReadBytes(StringLength7));
			int StringLength8 = reader.ReadInt32();
			StatUserTotalOnlineTime = Encoding.UTF8.GetString(reader.ReadBytes(StringLength8));
			int StringLength9 = reader.ReadInt32();
			StatUserCreateAccountTime = Encoding.UTF8.GetString(reader.ReadBytes(StringLength9));
			int StringLengthB = reader.ReadInt32();
			userCommand = Encoding.UTF8.GetString(reader.ReadBytes(StringLengthB));
		}
		
		public override IContent NewInstance()
		{
			return new GameUserStatistics();
		}
		
		public String toString()
		{
			String ret = String.Empty;
			// Fields are concatenated with no separator, so StatUserID "1" with StatUserName "2a"
			// reads the same as "12" with "a". The result suits display, not parsing.
			ret += StatUserID;
			ret += StatUserName;
			ret += StatUserMissionID;
			ret += StatUserTotalOnlineDay;
			ret += StatUserNumberOfAdsViewed;
			ret += StatUserNumberOfTaps;
			ret += StatUserDiamondPurchased;
			ret += StatUserTotalOnlineTime;
			ret += StatUserCreateAccountTime;
			ret += userCommand;
			return ret;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// A null or differently typed argument fails the is check and leaves this object
			// untouched. Strings are shared by reference, which is harmless since .NET strings are
			// immutable.
			if (copyTarget is GameUserStatistics) {
				GameUserStatistics dataPackage = (GameUserStatistics)copyTarget;
				this.StatUserID = dataPackage.getStatUserID();
				this.StatUserName = dataPackage.getStatUserName();
				this.StatUserMissionID = dataPackage.getStatUserMissionID();
				this.StatUserTotalOnlineDay = dataPackage.getStatUserTotalOnlineDay();
				this.StatUserNumberOfAdsViewed = dataPackage.getStatUserNumberOfAdsViewed();
				this.StatUserNumberOfTaps = dataPackage.getStatUserNumberOfTaps();
				this.StatUserDiamondPurchased = dataPackage.getStatUserDiamondPurchased();
				this.StatUserTotalOnlineTime = dataPackage.getStatUserTotalOnlineTime();
				this.StatUserCreateAccountTime = dataPackage.getStatUserCreateAccountTime();
				this.userCommand = dataPackage.getUserCommand();
			}
		}
	}
}
