/*
 * Describes a character card's fixed profile: an int ID, two text fields and nineteen int stats
 * covering grade, level limits, experience, combat values, element and class, skill, cost,
 * bonuses, size and a countdown. serialize writes the base content and then each field in
 * declaration order. Both deserialize overloads read them back in that order, and copyFrom copies
 * every field from another CharacterBaseProfile. None of the methods compute or check any stat;
 * each value passes through unchanged.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

namespace DataObject
{
	[System.Serializable]
	public class CharacterBaseProfile : AbstractContent
	{
		private int characterId;
		/// <summary>
		/// Both text fields start as empty strings, so a new profile has defined values to write
		/// and to concatenate.
		/// </summary>
		private string characterDisplayId = string.Empty;
		private string characterDisplayName = string.Empty;
		private int cardGrade;
		private int cardRank;
		private int maxLevel;
		private int expToNextLv;
		private int expCurrentLv;
		/// <summary>
		/// hp and health are two separate stored ints; this class neither links them nor checks
		/// that either stays within maxLevel-related limits.
		/// </summary>
		private int hp;
		private int attack;
		private int health;
		private int def;
		private int elementType;
		private int jobClassType;
		private int comboNormal;
		private int specialSkill;
		private int cardCost;
		private int extraCoins;
		private int extraExp;
		private int cardSize;
		private int cardHeight;
		private int countDown;
		
		public CharacterBaseProfile() {}
		
		public int getCharacterId() { return characterId; }
		public void setCharacterId( int value ) { characterId = value; }
		
		public string getCharacterDisplayId() { return characterDisplayId; }
		public void setCharacterDisplayId( string value ) { characterDisplayId = value; }
		
		public string getCharacterDisplayName() { return characterDisplayName; }
		public void setCharacterDisplayName( string value ) { characterDisplayName = value; }
		
		public int getCardGrade() { return cardGrade; }
		public void setCardGrade( int value ) { cardGrade = value; }
		
		public int getCardRank() { return cardRank; }
		public void setCardRank( int value ) { cardRank = value; }
		
		public int getMaxLevel() { return maxLevel; }
		public void setMaxLevel( int value ) { maxLevel = value; }
		
		public int getExpToNextLv() { return expToNextLv; }
		public void setExpToNextLv( int value ) { expToNextLv = value; }
		
		public int getExpCurrentLv() { return expCurrentLv; }
		public void setExpCurrentLv( int value ) { expCurrentLv = value; }
		
		public int getHp() { return hp; }
		public void setHp( int value ) { hp = value; }
		
		public int getAttack() { return attack; }
		public void setAttack( int value ) { attack = value; }
		
		public int getHealth() { return health; }
		public void setHealth( int value ) { health = value; }
		
		public int getDef() { return def; }
		public void setDef( int value ) { def = value; }
		
		public int getElementType() { return elementType; }
		public void setElementType( int value ) { elementType = value; }
		
		public int getJobClassType() { return jobClassType; }
		public void setJobClassType( int value ) { jobClassType = value; }
		
		public int getComboNormal() { return comboNormal; }
		public void setComboNormal( int value ) { comboNormal = value; }
		
		public int getSpecialSkill() { return specialSkill; }
		public void setSpecialSkill( int value ) { specialSkill = value; }
		
		public int getCardCost() { return cardCost; }
		public void setCardCost( int value ) { cardCost = value; }
		
		public int getExtraCoins() { return extraCoins; }
		public void setExtraCoins( int value ) { extraCoins = value; }
		
		public int getExtraExp() { return extraExp; }
		public void setExtraExp( int value ) { extraExp = value; }
		
		public int getCardSize() { return cardSize; }
		public void setCardSize( int value ) { cardSize = value; }
		
		public int getCardHeight() { return cardHeight; }
		public void setCardHeight( int value ) { cardHeight = value; }
		
		public int getCountDown() { return countDown; }
		public void setCountDown( int value ) { countDown = value; }
		
		/// <summary>
		/// After the base data the record holds the 4-byte ID, two length-prefixed UTF-8 strings
		/// and nineteen 4-byte ints. That gives 88 fixed bytes plus the text. A display ID of "A1"
		/// and a name of "Knight" add 8 bytes, for 96.
		/// </summary>
		override public void serialize( BinaryWriter writer )
		{
			base.serialize( writer );
			writer.Write( characterId );
			// The two strings are written back to back, display ID then display name. Swapping
			// them here without swapping the readers would quietly exchange the two values.
			putString( characterDisplayId, writer );
			putString( characterDisplayName, writer );
			writer.Write( cardGrade );
			writer.Write( cardRank );
			writer.Write( maxLevel );
			writer.Write( expToNextLv );
			writer.Write( expCurrentLv );
			writer.Write( hp );
			writer.Write( attack );
			writer.Write( health );
			writer.Write( def );
			writer.Write( elementType );
			writer.Write( jobClassType );
			writer.Write( comboNormal );
			writer.Write( specialSkill );
			writer.Write( cardCost );
			writer.Write( extraCoins );
			writer.Write( extraExp );
			writer.Write( cardSize );
			writer.Write( cardHeight );
			writer.Write( countDown );
		}
		
		/// <summary>
		/// Reads each string as a 4-byte byte count followed by that many bytes decoded as UTF-8,
		/// then the nineteen ints in written order. A stream that ends early throws
		/// EndOfStreamException, and the fields already read stay overwritten.
		/// </summary>
		override public void deserialize( BinaryReader reader )
		{
			base.deserialize( reader );
			characterId = reader.ReadInt32();
			int CharacterDisplayIdLength = reader.ReadInt32();
			// A negative length makes BinaryReader.ReadBytes throw, and a length beyond the stream
			// returns fewer bytes, which misaligns every int after it.
			characterDisplayId = Encoding.UTF8.GetString(reader.ReadBytes(CharacterDisplayIdLength));
			int CharacterDisplayNameLength = reader.ReadInt32();
			characterDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(CharacterDisplayNameLength));
			cardGrade = reader.ReadInt32();
			cardRank = reader.ReadInt32();
			maxLevel = reader.ReadInt32();
			expToNextLv = reader.ReadInt32();
			expCurrentLv = reader.ReadInt32();
			hp = reader.ReadInt32();
			attack = reader.ReadInt32();
			health = reader.ReadInt32();
			def = reader.ReadInt32();
			elementType = reader.ReadInt32();
			jobClassType = reader.ReadInt32();
			comboNormal = reader.ReadInt32();
			specialSkill = reader.ReadInt32();
			cardCost = reader.ReadInt32();
			extraCoins = reader.ReadInt32();
			extraExp = reader.ReadInt32();
			cardSize = reader.ReadInt32();
			cardHeight = reader.ReadInt32();
			countDown = reader.ReadInt32();
		}
		
		/// <summary>
		/// Must stay field-for-field identical to the BinaryReader overload and to serialize.
		/// </summary>
		override public void deserialize( BinaryReader2 reader )
		{
			base.deserialize( reader );
			characterId = reader.ReadInt32();
			int CharacterDisplayIdLength = reader.ReadInt32();
			characterDisplayId = Encoding.UTF8.GetString(reader.ReadBytes(CharacterDisplayIdLength));
			int CharacterDisplayNameLength = reader.ReadInt32();
			characterDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(CharacterDisplayNameLength));
			cardGrade = reader.ReadInt32();
			cardRank = reader.ReadInt32();
			maxLevel = reader.ReadInt32();
			expToNextLv = reader.ReadInt32();
			expCurrentLv = reader.ReadInt32();
			hp = reader.ReadInt32();
			attack = reader.ReadInt32();
			health = reader.ReadInt32();
			def = reader.ReadInt32();
			elementType = reader.ReadInt32();
			jobClassType = reader.ReadInt32();
			comboNormal = reader.ReadInt32();
			specialSkill = reader.ReadInt32();
			cardCost = reader.ReadInt32();
			extraCoins = reader.ReadInt32();
			extraExp = reader.ReadInt32();
			cardSize = reader.ReadInt32();
			cardHeight = reader.ReadInt32();
			countDown = reader.ReadInt32();
		}
		
		/// <summary>
		/// Returns a blank profile with zeros and empty strings, ready to be filled by a reader or
		/// copyFrom.
		/// </summary>
		override public IContent NewInstance()
		{
			return new CharacterBaseProfile();
		}
		
		/// <summary>
		/// Concatenates all fields with no separator, so characterId 7 with display ID "A1" starts
		/// as "7A1"; it is not an override of ToString and cannot be parsed back.
		/// </summary>
		public string toString()
		{
			string ret = string.Empty;
			ret += characterId;
			ret += characterDisplayId;
			ret += characterDisplayName;
			ret += cardGrade;
			ret += cardRank;
			ret += maxLevel;
			ret += expToNextLv;
			ret += expCurrentLv;
			ret += hp;
			ret += attack;
			ret += health;
			ret += def;
			ret += elementType;
			ret += jobClassType;
			ret += comboNormal;
			ret += specialSkill;
			ret += cardCost;
			ret += extraCoins;
			ret += extraExp;
			ret += cardSize;
			ret += cardHeight;
			ret += countDown;
			return ret;
		}

		/// <summary>
		/// A non-CharacterBaseProfile or null argument is ignored. Otherwise all twenty-two fields
		/// are replaced, with the two strings shared by reference, which is harmless because they
		/// are immutable.
		/// </summary>
		override public void copyFrom(IContent copyTarget)
		{
			if (copyTarget is CharacterBaseProfile)
			{
				CharacterBaseProfile value = (CharacterBaseProfile)copyTarget;
				characterId = value.getCharacterId();
				characterDisplayId = value.getCharacterDisplayId();
				characterDisplayName = value.getCharacterDisplayName();
				cardGrade = value.getCardGrade();
				cardRank = value.getCardRank();
				maxLevel = value.getMaxLevel();
				expToNextLv = value.getExpToNextLv();
				expCurrentLv = value.getExpCurrentLv();
				hp = value.getHp();
				attack = value.getAttack();
				health = value.getHealth();
				def = value.getDef();
				elementType = value.getElementType();
				jobClassType = value.getJobClassType();
				comboNormal = value.getComboNormal();
				specialSkill = value.getSpecialSkill();
				cardCost = value.getCardCost();
				extraCoins = value.getExtraCoins();
				extraExp = value.getExtraExp();
				cardSize = value.getCardSize();
				cardHeight = value.getCardHeight();
				countDown = value.getCountDown();
			}
		}
	}
}
