/*
 * Pairs a FaceBookID with a GameID, along with name, country and gender strings, and carries the
 * pair across a binary stream. The two ids go first as 8-byte longs, and the three strings follow,
 * each read back as a length-prefixed UTF-8 block. Both deserialize overloads must match serialize
 * field for field. copyFrom overwrites all five fields from another instance of this class.
 */
using System;
using System.IO;

namespace DataObject {
	[Serializable]
	public class FBidToGameId: AbstractContent {
	
	
		private long FaceBookID;
		private long GameID;
	
		/// <summary>
		/// The three text fields default to empty strings, so an object built with the no-argument
		/// constructor holds no null text until a setter passes one in.
		/// </summary>
		private string userActualName = string.Empty;
		private string userCountry = string.Empty;
		private string userGender = string.Empty;
	
	
		public FBidToGameId () {
		}
	
	
		public long getFaceBookID () {
			return FaceBookID;
		}
	
		public void setFaceBookID (long value) {
			FaceBookID = value;
		}
	
		public long getGameID () {
			return GameID;
		}
	
		public void setGameID (long value) {
			GameID = value;
		}
	
		public string getUserActualName () {
			return userActualName;
		}
	
		public void setUserActualName (string value) {
			userActualName = value;
		}
	
		public string getUserCountry () {
			return userCountry;
		}
	
		public void setUserCountry (string value) {
			userCountry = value;
		}
	
		public string getUserGender () {
			return userGender;
		}
	
		public void setUserGender (string value) {
			userGender = value;
		}
	
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			writer.Write(FaceBookID);
			writer.Write(GameID);
			
			putString(this.userActualName, writer);
			putString(this.userCountry, writer);
			putString(this.userGender, writer);
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			// The read order is FaceBookID, GameID, name, country, gender. Both ids are longs, so
			// swapping them in serialize would raise no error but would silently exchange them on
			// the reading side.
			FaceBookID = reader.ReadInt64();
			GameID = reader.ReadInt64();
			int userActualNamesize = reader.ReadInt32();
			userActualName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userActualNamesize));
			int userCountrysize = reader.ReadInt32();
			userCountry = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCountrysize));
			int userGendersize = reader.ReadInt32();
			userGender = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userGendersize));
		}
	
		public override void deserialize (BinaryReader2 reader) {
			base.deserialize(reader);
			FaceBookID = reader.ReadInt64();
			GameID = reader.ReadInt64();
			int userActualNamesize = reader.ReadInt32();
			userActualName = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userActualNamesize));
			int userCountrysize = reader.ReadInt32();
			userCountry = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCountrysize));
			int userGendersize = reader.ReadInt32();
			userGender = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userGendersize));
		}
		
		public override IContent NewInstance () {
			return new FBidToGameId();
		}
	
		/// <summary>
		/// Ids 10 and 20 with name "N", country "C" and gender "G" give "1020NCG"; with no
		/// separators, the result can't be parsed back into fields.
		/// </summary>
		public string toString () {
			string ret = string.Empty;
			ret += this.FaceBookID;
			 		ret += this.GameID;
		    ret += this.userActualName;
		    ret += this.userCountry;
		    ret += this.userGender;
			return ret;
		}
	
		/// <summary>
		/// Any other argument type leaves this object as it was.
		/// </summary>
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is FBidToGameId) {
				FBidToGameId copyFromVar = (FBidToGameId)copyTarget;
				FaceBookID = copyFromVar.getFaceBookID();
				GameID = copyFromVar.getGameID();
				userActualName = copyFromVar.getUserActualName();
				userCountry = copyFromVar.getUserCountry();
				userGender = copyFromVar.getUserGender();
			}
		}
	
	}
}
