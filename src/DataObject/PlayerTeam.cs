/*
 * Holds a player's team: identity and display strings, overall level and hit points, a command
 * string and a keyed map of CharacterObject entries. serialize writes the base fields, then
 * userId, userDisplayName, the two ints, userCommand, and the map as a count plus key and
 * character pairs. Both deserialize overloads read in exactly that order. copyFrom copies the
 * scalars and builds a new CharacterObject for each source entry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class PlayerTeam : AbstractContent
	{
		private string userId = string.Empty;
		private string userDisplayName = string.Empty;
		private int userOverallLevel;
		private int userOverallHitPoints;
		private string userCommand = string.Empty;
		private Dictionary<int, CharacterObject> characterMap = new Dictionary<int, CharacterObject> ();

		public PlayerTeam ()
		{}
		//Getter & Setter
		public string getUserId(){
			return this.userId;
		}
		public void setUserId(string value){
			this.userId = value;
		}

		public string getUserDisplayName(){
			return this.userDisplayName;
		}
		public void setUserDisplayName(string value){
			this.userDisplayName = value;
		}

		public int getUserOverallLevel(){
			return this.userOverallLevel;
		}
		public void setUserOverallLevel(int value){
			this.userOverallLevel = value;
		}

		public int getUserOverallHitPoints(){
			return this.userOverallHitPoints;
		}
		public void setUserOverallHitPoints(int value){
			this.userOverallHitPoints = value;
		}

		public string getUserCommand(){
			return this.userCommand;
		}
		public void setUserCommand(string value){
			this.userCommand = value;
		}

		/// <summary>
		/// Returns the live map; setCharacterMap stores the given dictionary itself, so the caller
		/// and the instance share it.
		/// </summary>
		public Dictionary<int, CharacterObject> getCharacterMap(){
			return this.characterMap;
		}
		public void setCharacterMap (Dictionary<int, CharacterObject> value){
			this.characterMap = value;
		}



		/// <summary>
		/// A team with no characters ends with a 4-byte zero count and nothing after it; with two
		/// characters, the count 2 is followed by two key-and-character blocks.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize(writer);
			//serialize this class
			this.putString(this.userId,writer);
			this.putString(this.userDisplayName,writer);
			writer.Write (this.userOverallLevel);
			writer.Write (this.userOverallHitPoints);
			this.putString(this.userCommand,writer);
			writer.Write(this.characterMap.Count);
			foreach (KeyValuePair<int, CharacterObject> pair in this.characterMap){
				// serialize this class
				writer.Write (pair.Key);
				pair.Value.serialize(writer);
			}
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize(reader);
			// deserialize base 
			int userIdLength = reader.ReadInt32();
			this.userId = Encoding.UTF8.GetString(reader.ReadBytes(userIdLength));
			int userDisplayNameLength = reader.ReadInt32();
			this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(userDisplayNameLength));
			this.userOverallLevel = reader.ReadInt32();
			this.userOverallHitPoints = reader.ReadInt32();
			int userCommandLength = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandLength));
			int characterMapLength = reader.ReadInt32();
			// Clearing keeps a reused instance from mixing old characters with new ones; a
			// repeated key in the stream makes Add throw ArgumentException.
			this.characterMap.Clear();
			for (int i = 0; i < characterMapLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				CharacterObject value = new CharacterObject ();
				value.deserialize (reader);
				this.characterMap.Add(key, value);
			}
		}


		/// <summary>
		/// Makes the same reads as the BinaryReader overload; change both together with serialize.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize(reader);
			// deserialize base 
			int userIdLength = reader.ReadInt32();
			this.userId = Encoding.UTF8.GetString(reader.ReadBytes(userIdLength));
			int userDisplayNameLength = reader.ReadInt32();
			this.userDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(userDisplayNameLength));
			this.userOverallLevel = reader.ReadInt32();
			this.userOverallHitPoints = reader.ReadInt32();
			int userCommandLength = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(userCommandLength));
			int characterMapLength = reader.ReadInt32();
			this.characterMap.Clear();
			for (int i = 0; i < characterMapLength; i++) {
				// deserialize this class
				int key = reader.ReadInt32 ();
				CharacterObject value = new CharacterObject ();
				value.deserialize (reader);
				this.characterMap.Add(key, value);
			}
		}
		public override IContent NewInstance ()
		{
			return new PlayerTeam();
		}

		/// <summary>
		/// Concatenates the scalar fields without separators and leaves out the character map.
		/// </summary>
		public string toString ()
		{
			string returnStr = string.Empty;
			returnStr += this.userId;
			returnStr += this.userDisplayName;
			returnStr += this.userOverallLevel;
			returnStr += this.userOverallHitPoints;
			returnStr += this.userCommand;
			return returnStr;
		}


		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is PlayerTeam) {
				PlayerTeam newCopyTarget = (PlayerTeam)copyTarget;
				this.userId = newCopyTarget.getUserId();
				this.userDisplayName = newCopyTarget.getUserDisplayName();
				this.userOverallLevel = newCopyTarget.getUserOverallLevel();
				this.userOverallHitPoints = newCopyTarget.getUserOverallHitPoints();
				this.userCommand = newCopyTarget.getUserCommand();
				// The map is not cleared before adding, so a target that already holds a source
				// key makes Add throw ArgumentException. New CharacterObjects keep the two teams
				// from sharing entries.
				Dictionary<int, CharacterObject> newCharacterMap = newCopyTarget.getCharacterMap ();
				foreach (KeyValuePair<int, CharacterObject> pair in newCharacterMap) {
					CharacterObject validPair = new CharacterObject();
					validPair.copyFrom(pair.Value);
					this.characterMap.Add(pair.Key, validPair);
				}
			}
		}

	}
}
