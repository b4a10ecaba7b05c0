/*
 * Holds a command string and a map from long keys to CharacterObject values. It writes them as the
 * string, then the entry count, then each key as 8 bytes followed by that value's own serialized
 * form. Both deserialize overloads clear the map and rebuild it from that sequence, so serialize,
 * the readers and CharacterObject's layout must all agree.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DataObject {
	[Serializable]
	public class FullCardSet: AbstractContent {
	
		private string userCommand = string.Empty;
		private Dictionary<long, CharacterObject> characterMap = new Dictionary<long, CharacterObject>();
	
	
		public FullCardSet () {
		}
	
	
		public string getUserCommand () {
			return userCommand;
		}
	
		public void setUserCommand (string value) {
			userCommand = value;
		}
	
		public Dictionary<long, CharacterObject> getCharacterMap () {
			return characterMap;
		}
	
		public void setCharacterMap (Dictionary<long, CharacterObject> value) {
			characterMap = value;
		}
	
		public override void serialize (BinaryWriter writer) {
			base.serialize(writer);
			putString(this.userCommand, writer);
			// Entries come out in the dictionary's enumeration order. The reader doesn't depend on
			// that order, because each key travels next to its value.
			writer.Write(characterMap.Count);
			foreach (KeyValuePair<long, CharacterObject> mapcharacterMap in characterMap) {
				writer.Write(mapcharacterMap.Key);
				mapcharacterMap.Value.serialize(writer);
			}
		}
	
	
		public override void deserialize (BinaryReader reader) {
			base.deserialize(reader);
			int userCommandsize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCommandsize));
			int sizecharacterMap = reader.ReadInt32();
			// Clearing first means a reused instance ends up with only the streamed entries.
			// Dictionary.Add still throws ArgumentException if the stream repeats a key.
			characterMap.Clear();
			for (int sizecharacterMapi=0; sizecharacterMapi<sizecharacterMap; sizecharacterMapi++) {
				long key = reader.ReadInt64();
				CharacterObject valcharacterMap = new CharacterObject();
				valcharacterMap.deserialize(reader);
				characterMap.Add(key,valcharacterMap);
			}
		}
	
		public override void deserialize (BinaryReader2 reader) {
			base.deserialize(reader);
			int userCommandsize = reader.ReadInt32();
			userCommand = System.Text.Encoding.UTF8.GetString(reader.ReadBytes(userCommandsize));
			int sizecharacterMap = reader.ReadInt32();
			characterMap.Clear();
			for (int sizecharacterMapi=0; sizecharacterMapi<sizecharacterMap; sizecharacterMapi++) {
				long key = reader.ReadInt64();
				CharacterObject valcharacterMap = new CharacterObject();
				valcharacterMap.deserialize(reader);
				characterMap.Add(key,valcharacterMap);
			}
		}
		
		public override IContent NewInstance () {
			return new FullCardSet();
		}
	
		/// <summary>
		/// Only the command string is returned; the map is not included.
		/// </summary>
		public string toString () {
			string ret = string.Empty;
			ret += this.userCommand;
			return ret;
		}
	
		/// <summary>
		/// The map is not cleared here, so copying into an object that already holds one of the
		/// source keys makes Add throw ArgumentException. Each value becomes a new CharacterObject
		/// filled by its own copyFrom.
		/// </summary>
		public override void copyFrom (IContent copyTarget) {
			if (copyTarget is FullCardSet) {
				FullCardSet copyFromVar = (FullCardSet)copyTarget;
				userCommand = copyFromVar.getUserCommand();
				foreach (KeyValuePair<long, CharacterObject> mapcharacterMapcopy in copyFromVar.getCharacterMap()) {
					CharacterObject itemcharacterMapcopy = new CharacterObject();
					itemcharacterMapcopy.copyFrom(mapcharacterMapcopy.Value);
					this.characterMap.Add(mapcharacterMapcopy.Key, itemcharacterMapcopy);
				}
			}
		}
	
	}
}
