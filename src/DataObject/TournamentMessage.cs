/*
 * Holds one tournament entry (ID, user ID, user name, country code, score, rank, room number, room
 * rank, two timestamps and a command string) and moves it to and from a binary stream. serialize
 * writes the base class's data first and then each field in a fixed order. deserialize must read
 * the fields back in exactly that order, so the two methods always change together. copyFrom takes
 * every field from another instance of the same type, and toString joins the values into one
 * string.
 */
using System;
using System.IO;
using System.Text;

namespace DataObject{
	public class TournamentMessage : AbstractContent
	{
		private int tournamentID;
		private String tournamentUserID = string.Empty;
		private String tournamentUserName = string.Empty;
		private String tournamentCountryCode = string.Empty;
		private double tournamentCurrentScore;
		private int tournamentCurrentRank;
		private int tournamentCurrentRoomNo;
		private String tournamentCurrentRoomRank = string.Empty;
		private long tournamentLastUpdateTime;
		private long tournamentStartTime;
		private String userCommand = string.Empty;

		public TournamentMessage ()
		{
		}

		public int getTournamentID ()
		{
			return this.tournamentID;
		}

		public void setTournamentID (int value)
		{
			this.tournamentID = value;
		}

		public String getTournamentUserID ()
		{
			return this.tournamentUserID;
		}

		public void setTournamentUserID (String value)
		{
			this.tournamentUserID = value;
		}

		public String getTournamentUserName ()
		{
			return this.tournamentUserName;
		}

		public void setTournamentUserName (String value)
		{
			this.tournamentUserName = value;
		}

		public String getTournamentCountryCode ()
		{
			return this.tournamentCountryCode;
		}

		public void setTournamentCountryCode (String value)
		{
			this.tournamentCountryCode = value;
		}

		public double getTournamentCurrentScore ()
		{
			return this.tournamentCurrentScore;
		}

		public void setTournamentCurrentScore (double value)
		{
			this.tournamentCurrentScore = value;
		}

		public int getTournamentCurrentRank ()
		{
			return this.tournamentCurrentRank;
		}

		public void setTournamentCurrentRank (int value)
		{
			this.tournamentCurrentRank = value;
		}

		public int getTournamentCurrentRoomNo ()
		{
			return this.tournamentCurrentRoomNo;
		}

		public void setTournamentCurrentRoomNo (int value)
		{
			this.tournamentCurrentRoomNo = value;
		}

		public String getTournamentCurrentRoomRank ()
		{
			return this.tournamentCurrentRoomRank;
		}

		public void setTournamentCurrentRoomRank (String value)
		{
			this.tournamentCurrentRoomRank = value;
		}

		public long getTournamentLastUpdateTime ()
		{
			return this.tournamentLastUpdateTime;
		}

		public void setTournamentLastUpdateTime (long value)
		{
			this.tournamentLastUpdateTime = value;
		}

		public long getTournamentStartTime ()
		{
			return this.tournamentStartTime;
		}

		public void setTournamentStartTime (long value)
		{
			this.tournamentStartTime = value;
		}

		public String getUserCommand ()
		{
			return this.userCommand;
		}

		public void setUserCommand (String value)
		{
			this.userCommand = value;
		}

		/// <summary>
		/// Layout after the base data is a 4-byte ID, three strings, an 8-byte score, a 4-byte
		/// rank, a 4-byte room number, the room-rank string, two 8-byte times, then the command
		/// string. Inserting or reordering a write shifts every later field for any reader.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.tournamentID);
			putString (this.tournamentUserID,writer);
			putString (this.tournamentUserName,writer);
			putString (this.tournamentCountryCode,writer);
			writer.Write (this.tournamentCurrentScore);
			writer.Write (this.tournamentCurrentRank);
			writer.Write (this.tournamentCurrentRoomNo);
			putString (this.tournamentCurrentRoomRank,writer);
			writer.Write (this.tournamentLastUpdateTime);
			writer.Write (this.tournamentStartTime);
			putString (this.userCommand,writer);
		}

		/// <summary>
		/// Reads the same layout that serialize writes. Each string is a 4-byte byte count followed
		/// by that many bytes decoded as UTF-8, so putString's output needs that shape for a round
		/// trip. For example, a count of 2 followed by the bytes of "JP" yields "JP", and a count
		/// of 0 yields an empty string.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			this.tournamentID = reader.ReadInt32 ();
			// A negative count makes ReadBytes throw. If the stream ends early, ReadBytes returns
			// fewer bytes and the shorter string is kept without error.
			int userIdLength = reader.ReadInt32 ();
			this.tournamentUserID =Encoding.UTF8.GetString (reader.ReadBytes(userIdLength));
			int userNameLength = reader.ReadInt32 ();
			this.tournamentUserName =Encoding.UTF8.GetString (reader.ReadBytes(userNameLength));
			int countryCodeLength = reader.ReadInt32 ();
			this.tournamentCountryCode =Encoding.UTF8.GetString (reader.ReadBytes(countryCodeLength));
			this.tournamentCurrentScore = reader.ReadDouble ();
			this.tournamentCurrentRank = reader.ReadInt32 ();
			this.tournamentCurrentRoomNo = reader.ReadInt32 ();
			int roomRankLength = reader.ReadInt32 ();
			this.tournamentCurrentRoomRank =Encoding.UTF8.GetString(reader.ReadBytes(roomRankLength)) ;
			this.tournamentLastUpdateTime = reader.ReadInt64 ();
			this.tournamentStartTime = reader.ReadInt64 ();
			int commandLength = reader.ReadInt32 ();
			this.userCommand =Encoding.UTF8.GetString (reader.ReadBytes(commandLength));
		}

		/// <summary>
		/// Returns a new instance with default values, not a copy of this one; copyFrom or
		/// deserialize can then fill it.
		/// </summary>
		public override IContent NewInstance(){	
			return new TournamentMessage();
		}

		/// <summary>
		/// Appends every field with no separator, so an ID of 7 followed by user ID "ab" starts the
		/// result with "7ab". Numbers are formatted with the current culture, so the score's
		/// decimal separator can differ between machines.
		/// </summary>
		public string toString() {
			String buffer = string.Empty;
			buffer+= tournamentID ;
			buffer+= tournamentUserID;
			buffer+= tournamentUserName;
			buffer+= tournamentCountryCode;
			buffer+= tournamentCurrentScore;
			buffer+= tournamentCurrentRank;
			buffer+= tournamentCurrentRoomNo;
			buffer+= tournamentCurrentRoomRank;
			buffer+= tournamentLastUpdateTime;
			buffer+= tournamentStartTime;
			buffer+= userCommand;
			return buffer;
		}

		/// <summary>
		/// Leaves this instance unchanged when the argument is not a TournamentMessage, including
		/// null. Strings are assigned by reference, which is enough because .NET strings cannot be
		/// changed.
		/// </summary>
		public override void copyFrom(IContent copyTarget) {
			if (copyTarget is TournamentMessage) {
				TournamentMessage source = (TournamentMessage)copyTarget;
				this.tournamentID = source.getTournamentID();
				this.tournamentUserID = source.getTournamentUserID() ;
				this.tournamentUserName = source.getTournamentUserName();
				this.tournamentCountryCode = source.getTournamentCountryCode() ;
				this.tournamentCurrentScore = source.getTournamentCurrentScore() ;
				this.tournamentCurrentRank = source.getTournamentCurrentRank() ;
				this.tournamentCurrentRoomNo = source.getTournamentCurrentRoomNo() ;
				this.tournamentCurrentRoomRank = source.getTournamentCurrentRoomRank() ;
				this.tournamentLastUpdateTime = source.getTournamentLastUpdateTime() ;
				this.tournamentStartTime = source.getTournamentStartTime() ;
				this.userCommand = source.getUserCommand() ;

			}
		}
	}
}
