/*
 * Carries a user command, four best values and four rank tables of RankerDetail entries keyed by
 * int. serialize writes the base fields, userCommand and the four ints, then each table as an
 * Int32 count followed by key and RankerDetail pairs, always in the order attack, combo, team,
 * reputation. Both deserialize overloads read that same sequence and clear each table before
 * refilling it, so a table's entries can only be found by reading every table before it. copyFrom
 * copies the scalars and builds new RankerDetail objects for each table entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class RankerRequest : AbstractContent
	{
		private string userCommand = string.Empty;
		private int bestAttack;
		private int bestCombo;
		private int bestTeamValue;
		private int bestReputationValue;
		/// <summary>
		/// The four tables share one shape and differ only in their position in the stream.
		/// Swapping two of them in serialize without doing the same in deserialize would load each
		/// table's entries into the other.
		/// </summary>
		private Dictionary<int, RankerDetail> bestAttackRankTable = new Dictionary<int, RankerDetail> ();
		private Dictionary<int, RankerDetail> bestComboRankTable = new Dictionary<int, RankerDetail> ();
		private Dictionary<int, RankerDetail> bestTeamRankTable = new Dictionary<int, RankerDetail> ();
		private Dictionary<int, RankerDetail> bestReputationTable = new Dictionary<int, RankerDetail> ();

		public RankerRequest ()
		{}
		//Getter & Setter
		public string getUserCommand(){
			return this.userCommand;
		}
		public void setUserCommand(string value){
			this.userCommand = value;
		}

		public int getBestAttack(){
			return this.bestAttack;
		}
		public void setBestAttack(int value){
			this.bestAttack = value;
		}

		public int getBestCombo(){
			return this.bestCombo;
		}
		public void setBestCombo(int value){
			this.bestCombo = value;
		}

		public int getBestTeamValue(){
			return this.bestTeamValue;
		}
		public void setBestTeamValue(int value){
			this.bestTeamValue = value;
		}

		public int getBestReputationValue(){
			return this.bestReputationValue;
		}
		public void setBestReputationValue(int value){
			this.bestReputationValue = value;
		}

		/// <summary>
		/// Each table getter returns the live dictionary, and each setter stores the given one
		/// without copying.
		/// </summary>
		public Dictionary<int, RankerDetail> getBestAttackRankTable(){
			return this.bestAttackRankTable;
		}
		public void setBestAttackRankTable (Dictionary<int, RankerDetail> value){
			this.bestAttackRankTable = value;
		}

		public Dictionary<int, RankerDetail> getBestComboRankTable(){
			return this.bestComboRankTable;
		}
		public void setBestComboRankTable (Dictionary<int, RankerDetail> value){
			this.bestComboRankTable = value;
		}

		public Dictionary<int, RankerDetail> getBestTeamRankTable(){
			return this.bestTeamRankTable;
		}
		public void setBestTeamRankTable (Dictionary<int, RankerDetail> value){
			this.bestTeamRankTable = value;
		}

		public Dictionary<int, RankerDetail> getBestReputationTable(){
			return this.bestReputationTable;
		}
		public void setBestReputationTable (Dictionary<int, RankerDetail> value){
			this.bestReputationTable = value;
		}



		/// <summary>
		/// With two attack entries and the other tables empty, the tail after the four ints is:
		/// count 2, key and detail, key and detail, then three 4-byte zero counts.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize(writer);
			//serialize this class
			this.putString(this.userCommand,writer);
			writer.Write (this.bestAttack);
			writer.Write (this.bestCombo);
			writer.Write (this.bestTeamValue);
			writer.Write (this.bestReputationValue);
			// The count comes before the entries so the reader knows how many key and detail pairs
			// follow; a table set to null makes Count throw NullReferenceException.
			writer.Write(this.bestAttackRankTable.Count);
			foreach (KeyValuePair<int, RankerDetail> pair in this.bestAttackRankTable){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
			writer.Write(this.bestComboRankTable.Count);
			foreach (KeyValuePair<int, RankerDetail> pair in this.bestComboRankTable){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
			writer.Write(this.bestTeamRankTable.Count);
			foreach (KeyValuePair<int, RankerDetail> pair in this.bestTeamRankTable){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
			writer.Write(this.bestReputationTable.Count);
			foreach (KeyValuePair<int, RankerDetail> pair in this.bestReputationTable){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize(reader);
			// deserialize base 
			int userCommandLength = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandLength));
			// These four ints are 4 bytes each, 16 bytes in all.
			this.bestAttack = reader.ReadInt32();
			this.bestCombo = reader.ReadInt32();
			this.bestTeamValue = reader.ReadInt32();
			this.bestReputationValue = reader.ReadInt32();
			int bestAttackRankTableLength = reader.ReadInt32();
			// Clearing before each loop keeps a reused instance from carrying old ranks. A key
			// repeated within one table makes Add throw ArgumentException, while the same key in
			// two different tables is fine.
			this.bestAttackRankTable.Clear();
			for (int i = 0; i < bestAttackRankTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestAttackRankTable.Add(key, value);
			}
			int bestComboRankTableLength = reader.ReadInt32();
			this.bestComboRankTable.Clear();
			for (int i = 0; i < bestComboRankTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestComboRankTable.Add(key, value);
			}
			int bestTeamRankTableLength = reader.ReadInt32();
			this.bestTeamRankTable.Clear();
			for (int i = 0; i < bestTeamRankTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestTeamRankTable.Add(key, value);
			}
			// Reputation is the last table, so reading stops after its entries.
			int bestReputationTableLength = reader.ReadInt32();
			this.bestReputationTable.Clear();
			for (int i = 0; i < bestReputationTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestReputationTable.Add(key, value);
			}
		}


		/// <summary>
		/// Uses the same order of reads as the BinaryReader overload; a change to one must be
		/// copied to the other and to serialize.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize(reader);
			// deserialize base 
			int userCommandLength = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandLength));
			this.bestAttack = reader.ReadInt32();
			this.bestCombo = reader.ReadInt32();
			this.bestTeamValue = reader.ReadInt32();
			this.bestReputationValue = reader.ReadInt32();
			int bestAttackRankTableLength = reader.ReadInt32();
			this.bestAttackRankTable.Clear();
			for (int i = 0; i < bestAttackRankTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestAttackRankTable.Add(key, value);
			}
			int bestComboRankTableLength = reader.ReadInt32();
			this.bestComboRankTable.Clear();
			for (int i = 0; i < bestComboRankTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestComboRankTable.Add(key, value);
			}
			int bestTeamRankTableLength = reader.ReadInt32();
			this.bestTeamRankTable.Clear();
			for (int i = 0; i < bestTeamRankTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestTeamRankTable.Add(key, value);
			}
			int bestReputationTableLength = reader.ReadInt32();
			this.bestReputationTable.Clear();
			for (int i = 0; i < bestReputationTableLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				RankerDetail value = new RankerDetail ();
				value.deserialize (reader);
				this.bestReputationTable.Add(key, value);
			}
		}
		/// <summary>
		/// Returns a fresh instance with empty tables and zero values, not a copy of this one.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new RankerRequest();
		}

		/// <summary>
		/// Only the command and the four best values are joined, with no separator; the rank tables
		/// are left out.
		/// </summary>
		public string toString ()
		{
			string returnStr = string.Empty;
			returnStr += this.userCommand;
			returnStr += this.bestAttack;
			returnStr += this.bestCombo;
			returnStr += this.bestTeamValue;
			returnStr += this.bestReputationValue;
			return returnStr;
		}


		/// <summary>
		/// Copies only from another RankerRequest; other types leave this instance as it was.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is RankerRequest) {
				RankerRequest newCopyTarget = (RankerRequest)copyTarget;
				this.userCommand = newCopyTarget.getUserCommand();
				this.bestAttack = newCopyTarget.getBestAttack();
				this.bestCombo = newCopyTarget.getBestCombo();
				this.bestTeamValue = newCopyTarget.getBestTeamValue();
				this.bestReputationValue = newCopyTarget.getBestReputationValue();
				// Tables are added to rather than cleared, so a target that already holds one of
				// the source keys in the same table makes Add throw ArgumentException.
				Dictionary<int, RankerDetail> newBestAttackRankTable = newCopyTarget.getBestAttackRankTable ();
				foreach (KeyValuePair<int, RankerDetail> pair in newBestAttackRankTable) {
					// A new RankerDetail per entry keeps the two requests from sharing entry
					// objects, so editing one copy leaves the other unchanged.
					RankerDetail validPair = new RankerDetail();
					validPair.copyFrom(pair.Value);
					this.bestAttackRankTable.Add(pair.Key, validPair);
				}
				Dictionary<int, RankerDetail> newBestComboRankTable = newCopyTarget.getBestComboRankTable ();
				foreach (KeyValuePair<int, RankerDetail> pair in newBestComboRankTable) {
					RankerDetail validPair = new RankerDetail();
					validPair.copyFrom(pair.Value);
					this.bestComboRankTable.Add(pair.Key, validPair);
				}
				Dictionary<int, RankerDetail> newBestTeamRankTable = newCopyTarget.getBestTeamRankTable ();
				foreach (KeyValuePair<int, RankerDetail> pair in newBestTeamRankTable) {
					RankerDetail validPair = new RankerDetail();
					validPair.copyFrom(pair.Value);
					this.bestTeamRankTable.Add(pair.Key, validPair);
				}
				Dictionary<int, RankerDetail> newBestReputationTable = newCopyTarget.getBestReputationTable ();
				foreach (KeyValuePair<int, RankerDetail> pair in newBestReputationTable) {
					RankerDetail validPair = new RankerDetail();
					validPair.copyFrom(pair.Value);
					this.bestReputationTable.Add(pair.Key, validPair);
				}
			}
		}

	}
}
