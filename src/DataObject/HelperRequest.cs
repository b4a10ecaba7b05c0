/*
 * Carries two maps of CharacterLite entries keyed by int, one for helpers and one for friends,
 * plus a command string, and encodes them into a binary stream after the AbstractContent fields.
 * Each map is written as its entry count followed by the key and serialized value of every entry.
 * Both deserialize overloads rebuild the maps in that order before reading the command. copyFrom
 * builds a fresh CharacterLite for each entry instead of sharing the source's objects.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace DataObject{

	[Serializable]
	public class HelperRequest : AbstractContent
	{
		/// <summary>
		/// Getters return these dictionaries themselves, and setters store the passed reference, so
		/// a caller that changes a returned map changes this object.
		/// </summary>
		private Dictionary<int, CharacterLite> helperMap = new Dictionary<int, CharacterLite>();
		private Dictionary<int, CharacterLite> friendMap = new Dictionary<int, CharacterLite>();
		private String userCommand = String.Empty;
		
		//constructor
		public HelperRequest ()
		{
		
		}
		//getter
		public Dictionary<int, CharacterLite> getHelperMap()
		{
			return this.helperMap;
		}
		public Dictionary<int, CharacterLite> getFriendMap()
		{
			return this.friendMap;
		}
		public String getUserCommand()
		{
			return this.userCommand;
		}
		
		//setter
		public void setHelperMap(Dictionary<int, CharacterLite> value)
		{
			this.helperMap = value;
		}
		public void setFriendMap(Dictionary<int, CharacterLite> value)
		{
			this.friendMap = value;
		}
		public void setUserCommand(String value)
		{
			this.userCommand = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(this.helperMap.Count);
			// Entries are written in the dictionary's enumeration order, which is not guaranteed
			// to be sorted. deserialize restores the same keys and values, not necessarily in the
			// same order.
			foreach(KeyValuePair<int, CharacterLite> kvp in this.helperMap)
			{
				writer.Write(kvp.Key);
				// A null value in either map makes this call throw NullReferenceException.
				kvp.Value.serialize(writer);
			}
			
			writer.Write(this.friendMap.Count);
			foreach(KeyValuePair<int, CharacterLite> kvp in this.friendMap)
			{
				writer.Write(kvp.Key);
				kvp.Value.serialize(writer);
			}
			
			this.putString(this.userCommand, writer);

		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			int len1 = reader.ReadInt32();
			// Clearing first makes deserialize replace the map rather than merge into it. A key
			// that appears twice in the stream makes Dictionary.Add throw ArgumentException.
			this.helperMap.Clear();
			for(int i = 0 ; i < len1 ; i ++)
			{
				int aKey1 = reader.ReadInt32();
				CharacterLite aValue1 = new CharacterLite();
				aValue1.deserialize(reader);
				this.helperMap.Add(aKey1, aValue1);
			}
			int len2 = reader.ReadInt32();
			this.friendMap.Clear();
			for(int j = 0 ; j < len2 ; j ++)
			{
				int aKey2 = reader.ReadInt32();
				CharacterLite aValue2 = new CharacterLite();
				aValue2.deserialize(reader);
				this.friendMap.Add(aKey2, aValue2);
			}
			
			int StringLengthA = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(StringLengthA));
		}
		
		public override void deserialize(BinaryReader2 reader)
		{
			base.deserialize(reader);
			int len1 = reader.ReadInt32();
			this.helperMap.Clear();
			for(int i = 0 ; i < len1 ; i ++)
			{
				int aKey1 = reader.ReadInt32();
				CharacterLite aValue1 = new CharacterLite();
				aValue1.deserialize(reader);
				this.helperMap.Add(aKey1, aValue1);
			}
			int len2 = reader.ReadInt32();
			this.friendMap.Clear();
			for(int j = 0 ; j < len2 ; j ++)
			{
				int aKey2 = reader.ReadInt32();
				CharacterLite aValue2 = new CharacterLite();
				aValue2.deserialize(reader);
				this.friendMap.Add(aKey2, aValue2);
			}
			
			int StringLengthA = reader.ReadInt32();
			this.userCommand = Encoding.UTF8.GetString(reader.ReadBytes(StringLengthA));
		}
		
		public override IContent NewInstance()
		{
			return new HelperRequest();
		}
		
		public String toString()
		{
			// Only the command string is included, and the map contents are left out.
			String ret = String.Empty;
			ret += this.userCommand;
			return ret;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is HelperRequest) {
				HelperRequest dataPackage = (HelperRequest)copyTarget;
				
				// Entries are added on top of whatever this object's maps already hold, so a key
				// already present makes Add throw. Each value is a new CharacterLite filled by
				// copyFrom, so this copy does not share CharacterLite objects with the source.
				foreach(KeyValuePair<int, CharacterLite> kvp in dataPackage.getHelperMap())
				{
					CharacterLite newValue = new CharacterLite();
					newValue.copyFrom((IContent) kvp.Value);
					this.helperMap.Add(kvp.Key, newValue);
				}
				foreach(KeyValuePair<int, CharacterLite> kvp in dataPackage.getFriendMap())
				{
					CharacterLite newValue = new CharacterLite();
					newValue.copyFrom((IContent) kvp.Value);
					this.friendMap.Add(kvp.Key, newValue);
				}
				
		        this.userCommand = dataPackage.getUserCommand();
			}
		}
	}
}
