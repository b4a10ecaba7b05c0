/*
 * Holds one ranking entry: its IDs, rank position and type, the user's game ID, display name,
 * score, leader character, player level and a rank time string. serialize writes these after the
 * base fields in declaration order, and both deserialize overloads read them back in the same
 * order. Any added field therefore has to go in the same place in all three methods. copyFrom
 * copies every field from another RankerDetail, and RankerRequest keeps these entries in its four
 * rank tables.
 */
using System;
using System.Text;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class RankerDetail : AbstractContent
	{
		private long rankID;
		private int ranking;
		private int rankType;
		private long userGameId;
		private string userDisplayName = string.Empty;
		private int score;
		private int teamLeaderCharacterId;
		private int playerLv;
		/// <summary>
		/// Kept as a string and passed through unparsed by every method here.
		/// </summary>
		private string rankTime = string.Empty;

		public RankerDetail ()
		{}
		//Getter & Setter
		public long getRankID(){
			return this.rankID;
		}
		public void setRankID(long value){
			this.rankID = value;
		}

		public int getRanking(){
			return this.ranking;
		}
		public void setRanking(int value){
			this.ranking = value;
		}

		public int getRankType(){
			return this.rankType;
		}
		public void setRankType(int value){
			this.rankType = value;
		}

		public long getUserGameId(){
			return this.userGameId;
		}
		public void setUserGameId(long value){
			this.userGameId = value;
		}

		public string getUserDisplayName(){
			return this.userDisplayName;
		}
		public void setUserDisplayName(string value){
			this.userDisplayName = value;
		}

		public int getScore(){
			return this.score;
		}
		public void setScore(int value){
			this.score = value;
		}

		public int getTeamLeaderCharacterId(){
			return this.teamLeaderCharacterId;
		}
		public void setTeamLeaderCharacterId(int value){
			this.teamLeaderCharacterId = value;
		}

		public int getPlayerLv(){
			return this.playerLv;
		}
		public void setPlayerLv(int value){
			this.playerLv = value;
		}

		public string getRankTime(){
			return this.rankTime;
		}
		public void setRankTime(string value){
			this.rankTime = value;
		}



		/// <summary>
		/// After the base fields: rankID as 8 bytes, ranking and rankType as 4 each, userGameId as
		/// 8, the display name, then score, teamLeaderCharacterId and playerLv as 4 each, and
		/// finally rankTime. The fixed-size values total 36 bytes.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize(writer);
			//serialize this class
			writer.Write (this.rankID);
			writer.Write (this.ranking);
			writer.Write (this.rankType);
			writer.Write (this.userGameId);
			this.putString(this.userDisplayName,writer);
			writer.Write (this.score);
			writer.Write (this.teamLeaderCharacterId);
			writer.Write (this.playerLv);
			this.putString(this.rankTime,writer);
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize(reader);
			// deserialize base 
			this.rankID = reader.ReadInt64();
			this.ranking = reader.ReadInt32();
			this.rankType = reader.ReadInt32();
			this.userGameId = reader.ReadInt64();
			// Each string is an Int32 byte count followed by that many UTF-8 bytes. A negative
			// count makes ReadBytes throw, and a stream that ends early gives a shorter string
			// rather than an error.
			int userDisplayNameLength = reader.ReadInt32();
			this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(userDisplayNameLength));
			this.score = reader.ReadInt32();
			this.teamLeaderCharacterId = reader.ReadInt32();
			this.playerLv = reader.ReadInt32();
			int rankTimeLength = reader.ReadInt32();
			this.rankTime = Encoding.UTF8.GetString(reader.ReadBytes(rankTimeLength));
		}


		/// <summary>
		/// Makes the identical sequence of reads to the BinaryReader overload.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize(reader);
			// deserialize base 
			this.rankID = reader.ReadInt64();
			this.ranking = reader.ReadInt32();
			this.rankType = reader.ReadInt32();
			this.userGameId = reader.ReadInt64();
			int userDisplayNameLength = reader.ReadInt32();
			this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(userDisplayNameLength));
			this.score = reader.ReadInt32();
			this.teamLeaderCharacterId = reader.ReadInt32();
			this.playerLv = reader.ReadInt32();
			int rankTimeLength = reader.ReadInt32();
			this.rankTime = Encoding.UTF8.GetString(reader.ReadBytes(rankTimeLength));
		}
		public override IContent NewInstance ()
		{
			return new RankerDetail();
		}

		/// <summary>
		/// Joins all nine fields with no separator, so ranking 1 and rankType 2 appear as "12" and
		/// cannot be split back apart.
		/// </summary>
		public string toString ()
		{
			string returnStr = string.Empty;
			returnStr += this.rankID;
			returnStr += this.ranking;
			returnStr += this.rankType;
			returnStr += this.userGameId;
			returnStr += this.userDisplayName;
			returnStr += this.score;
			returnStr += this.teamLeaderCharacterId;
			returnStr += this.playerLv;
			returnStr += this.rankTime;
			return returnStr;
		}


		/// <summary>
		/// A source of any other type is ignored. Strings are assigned by reference, which is
		/// enough because .NET strings are immutable.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is RankerDetail) {
				RankerDetail newCopyTarget = (RankerDetail)copyTarget;
				this.rankID = newCopyTarget.getRankID();
				this.ranking = newCopyTarget.getRanking();
				this.rankType = newCopyTarget.getRankType();
				this.userGameId = newCopyTarget.getUserGameId();
				this.userDisplayName = newCopyTarget.getUserDisplayName();
				this.score = newCopyTarget.getScore();
				this.teamLeaderCharacterId = newCopyTarget.getTeamLeaderCharacterId();
				this.playerLv = newCopyTarget.getPlayerLv();
				this.rankTime = newCopyTarget.getRankTime();
			}
		}

	}
}
