/*
 * Holds the data for one opponent request and converts it to and from a binary stream. serialize
 * writes the base class fields first and then this class's fields in a fixed order. Both
 * deserialize overloads read them back in that same order, so the three methods have to change
 * together. The opponent map is written as a count followed by key and OpponentTeam pairs, with
 * each team serializing itself inline. copyFrom fills this instance from another OpponentRequest
 * and makes new team objects rather than sharing them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class OpponentRequest : AbstractContent
	{
		private long battleSession;
		private string opponentDisplayName = string.Empty;
		private int winTrophy;
		private int lossTrophy;
		private long opponentCommunityId;
		/// <summary>
		/// Starts as an empty dictionary and only becomes a different object through
		/// setOpponentMap; serialize, deserialize and copyFrom all use it directly, with no null
		/// check.
		/// </summary>
		private Dictionary<int, OpponentTeam> opponentMap = new Dictionary<int, OpponentTeam> ();
		private string userCommand = string.Empty;
		private int availableCoins;

		public OpponentRequest ()
		{}
		//Getter & Setter
		public long getBattleSession(){
			return this.battleSession;
		}
		public void setBattleSession(long value){
			this.battleSession = value;
		}

		public string getOpponentDisplayName(){
			return this.opponentDisplayName;
		}
		public void setOpponentDisplayName(string value){
			this.opponentDisplayName = value;
		}

		public int getWinTrophy(){
			return this.winTrophy;
		}
		public void setWinTrophy(int value){
			this.winTrophy = value;
		}

		public int getLossTrophy(){
			return this.lossTrophy;
		}
		public void setLossTrophy(int value){
			this.lossTrophy = value;
		}

		public long getOpponentCommunityId(){
			return this.opponentCommunityId;
		}
		public void setOpponentCommunityId(long value){
			this.opponentCommunityId = value;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy, so changes a caller makes to it show up in the
		/// next serialize.
		/// </summary>
		public Dictionary<int, OpponentTeam> getOpponentMap(){
			return this.opponentMap;
		}
		public void setOpponentMap (Dictionary<int, OpponentTeam> value){
			this.opponentMap = value;
		}

		public string getUserCommand(){
			return this.userCommand;
		}
		public void setUserCommand(string value){
			this.userCommand = value;
		}

		public int getAvailableCoins(){
			return this.availableCoins;
		}
		public void setAvailableCoins(int value){
			this.availableCoins = value;
		}



		/// <summary>
		/// Layout after the base fields: battleSession as 8 bytes, the display name, winTrophy and
		/// lossTrophy as 4 bytes each, opponentCommunityId as 8 bytes, the map count as 4 bytes,
		/// and for each entry a 4-byte key followed by that team's own serialized form. userCommand
		/// and availableCoins as 4 bytes come last. The fixed-size values total 32 bytes, besides
		/// the strings and the map entries.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize(writer);
			//serialize this class
			writer.Write (this.battleSession);
			this.putString(this.opponentDisplayName,writer);
			writer.Write (this.winTrophy);
			writer.Write (this.lossTrophy);
			writer.Write (this.opponentCommunityId);
			writer.Write(this.opponentMap.Count);
			foreach (KeyValuePair<int, OpponentTeam> pair in this.opponentMap){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
			this.putString(this.userCommand,writer);
			writer.Write (this.availableCoins);
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize(reader);
			// deserialize base 
			this.battleSession = reader.ReadInt64();
			// A string is read as an Int32 byte count followed by that many UTF-8 bytes. A
			// negative count makes ReadBytes throw, and a stream that ends early yields fewer
			// bytes and a shorter string.
			int opponentDisplayNameLength = reader.ReadInt32();
			this.opponentDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(opponentDisplayNameLength));
			this.winTrophy = reader.ReadInt32();
			this.lossTrophy = reader.ReadInt32();
			this.opponentCommunityId = reader.ReadInt64();
			int opponentMapLength = reader.ReadInt32();
			// Clearing first keeps entries from an earlier use of this instance from mixing with
			// the new ones; a repeated key in the stream makes Add throw ArgumentException.
			this.opponentMap.Clear();
			for (int i = 0; i < opponentMapLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				OpponentTeam value = new OpponentTeam ();
				value.deserialize (reader);
				this.opponentMap.Add(key, value);
			}
			int userCommandLength = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandLength));
			this.availableCoins = reader.ReadInt32();
		}


		/// <summary>
		/// Uses the same field order and reads as the BinaryReader overload; keep both overloads in
		/// step with serialize.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize(reader);
			// deserialize base 
			this.battleSession = reader.ReadInt64();
			int opponentDisplayNameLength = reader.ReadInt32();
			this.opponentDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(opponentDisplayNameLength));
			this.winTrophy = reader.ReadInt32();
			this.lossTrophy = reader.ReadInt32();
			this.opponentCommunityId = reader.ReadInt64();
			int opponentMapLength = reader.ReadInt32();
			this.opponentMap.Clear();
			for (int i = 0; i < opponentMapLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				OpponentTeam value = new OpponentTeam ();
				value.deserialize (reader);
				this.opponentMap.Add(key, value);
			}
			int userCommandLength = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandLength));
			this.availableCoins = reader.ReadInt32();
		}
		/// <summary>
		/// Returns a new default instance, not a copy: empty strings, an empty map and zero
		/// numbers.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new OpponentRequest();
		}

		/// <summary>
		/// Joins the scalar fields with no separator, so winTrophy 12 and lossTrophy 3 give "123";
		/// the map is left out.
		/// </summary>
		public string toString ()
		{
			string returnStr = string.Empty;
			returnStr += this.battleSession;
			returnStr += this.opponentDisplayName;
			returnStr += this.winTrophy;
			returnStr += this.lossTrophy;
			returnStr += this.opponentCommunityId;
			returnStr += this.userCommand;
			returnStr += this.availableCoins;
			return returnStr;
		}


		/// <summary>
		/// Does nothing unless the source is an OpponentRequest. The existing map is cleared, then
		/// teams are deep-copied into it.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is OpponentRequest) {
				OpponentRequest newCopyTarget = (OpponentRequest)copyTarget;
				this.battleSession = newCopyTarget.getBattleSession();
				this.opponentDisplayName = newCopyTarget.getOpponentDisplayName();
				this.winTrophy = newCopyTarget.getWinTrophy();
				this.lossTrophy = newCopyTarget.getLossTrophy();
				this.opponentCommunityId = newCopyTarget.getOpponentCommunityId();
				// Each team is rebuilt through its own copyFrom, so the two requests never share
				// an OpponentTeam object.
				Dictionary<int, OpponentTeam> newOpponentMap = newCopyTarget.getOpponentMap ();
				this.opponentMap.Clear();
				foreach (KeyValuePair<int, OpponentTeam> pair in newOpponentMap) {
					OpponentTeam validPair = new OpponentTeam();
					validPair.copyFrom(pair.Value);
					this.opponentMap.Add(pair.Key, validPair);
				}
				this.userCommand = newCopyTarget.getUserCommand();
				this.availableCoins = newCopyTarget.getAvailableCoins();
			}
		}

	}
}
