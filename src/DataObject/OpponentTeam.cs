/*
 * Holds a keyed set of CharacterLite entries. After the base class fields it writes an Int32 count
 * followed by key and character pairs, and both deserialize overloads read them back in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class OpponentTeam : AbstractContent
	{
		private Dictionary<int, CharacterLite> opponentMap = new Dictionary<int, CharacterLite> ();

		public OpponentTeam ()
		{}
		//Getter & Setter

		public Dictionary<int, CharacterLite> getOpponentMap(){
			return this.opponentMap;
		}
		public void setOpponentMap (Dictionary<int, CharacterLite> value){
			this.opponentMap = value;
		}



		public override void serialize (BinaryWriter writer)
		{
			base.serialize(writer);
			//serialize this class
			writer.Write(this.opponentMap.Count);
			foreach (KeyValuePair<int, CharacterLite> pair in this.opponentMap){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize(reader);
			// deserialize base 
			int opponentMapLength = reader.ReadInt32();
			// Cleared before reading, so a reused instance holds only what the stream contains.
			this.opponentMap.Clear();
			for (int i = 0; i < opponentMapLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				CharacterLite value = new CharacterLite ();
				value.deserialize (reader);
				this.opponentMap.Add(key, value);
			}
		}


		/// <summary>
		/// Mirrors the BinaryReader overload read for read.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize(reader);
			// deserialize base 
			int opponentMapLength = reader.ReadInt32();
			this.opponentMap.Clear();
			for (int i = 0; i < opponentMapLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				CharacterLite value = new CharacterLite ();
				value.deserialize (reader);
				this.opponentMap.Add(key, value);
			}
		}
		public override IContent NewInstance ()
		{
			return new OpponentTeam();
		}

		/// <summary>
		/// Always returns an empty string; the map is not included.
		/// </summary>
		public string toString ()
		{
			string returnStr = string.Empty;
			return returnStr;
		}


		/// <summary>
		/// Unlike deserialize, this does not clear the map first, so copying into a team that
		/// already holds one of the source keys makes Add throw ArgumentException. Each character
		/// is copied into a new CharacterLite.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is OpponentTeam) {
				OpponentTeam newCopyTarget = (OpponentTeam)copyTarget;
				Dictionary<int, CharacterLite> newOpponentMap = newCopyTarget.getOpponentMap ();
				foreach (KeyValuePair<int, CharacterLite> pair in newOpponentMap) {
					CharacterLite validPair = new CharacterLite();
					validPair.copyFrom(pair.Value);
					this.opponentMap.Add(pair.Key, validPair);
				}
			}
		}

	}
}
