/*
 * Holds one hero's identity, level, stats, level-up costs and its skill and weapon maps as a
 * binary record. serialize writes the base header and then every field in a fixed order, and
 * deserialize reads them back in that same order, so any field added, removed or retyped must
 * change in both methods together. Obscured values are cast to plain double or int on the way out
 * and assigned from plain reads on the way in. copyFrom and the getters give other code access to
 * the same data without going through a stream.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/// <summary>
	/// A hero: the main hero and the helper heroes of GameProfile. Level, stats and costs are held as
	/// ObscuredDouble (plain doubles on the wire); the skill and weapon maps follow the fields, each
	/// as a count and then a key and the entry's own record per entry.
	/// </summary>
	[Serializable]
	public class GameCharacter : AbstractContent
	{
		private int CharacterId;
		private String CharacterDisplayName = String.Empty;
		private int ElementType;
		private int JobClassType;
		/// <summary>
		/// Level is kept as a double, so it is written and read as 8 bytes like the stats below.
		/// </summary>
		private ObscuredDouble Level = 0;
		/// <summary>
		/// For a shop item built as a GameCharacter, Hp is the amount of diamonds, Attack the bonus
		/// percent and BaseCost the price.
		/// </summary>
		private ObscuredDouble Hp = 0;
		private ObscuredDouble Attack = 0;
		private ObscuredDouble BaseCost = 0;
		private ObscuredDouble FinalAttackValue = 0;
		private ObscuredDouble NextLevelAddValue = 0;
		private ObscuredDouble CostOfNextLevel = 0;
		private ObscuredDouble CostOfNext10Level = 0;
		private ObscuredDouble CostOfNext100Level = 0;
		/// <summary>
		/// Unlike the other numbers in ObscuredDouble, OverLimit is an ObscuredInt and goes on the
		/// wire as a 4-byte Int32.
		/// </summary>
		private ObscuredInt OverLimit = 0;
		private int ExtraSlot1;
		private Dictionary<int, GameCombo> skillMap = new Dictionary<int, GameCombo>();
		private Dictionary<int, GameWeapon> weaponMap = new Dictionary<int, GameWeapon>();
		
		//constructor
		public GameCharacter ()
		{
		
		}
		//getter
		public int getCharacterId()
		{
			return this.CharacterId;
		}
		public String getCharacterDisplayName()
		{
			return this.CharacterDisplayName;
		}
		public int getElementType()
		{
			return this.ElementType;
		}
		public int getJobClassType()
		{
			return this.JobClassType;
		}
		public ObscuredDouble getLevel()
		{
			return this.Level;
		}
		public ObscuredDouble getHp()
		{
			return this.Hp;
		}
		public ObscuredDouble getAttack()
		{
			return this.Attack;
		}
		public ObscuredDouble getBaseCost()
		{
			return this.BaseCost;
		}
		public ObscuredDouble getFinalAttackValue()
		{
			return this.FinalAttackValue;
		}
		public ObscuredDouble getNextLevelAddValue()
		{
			return this.NextLevelAddValue;
		}
		public ObscuredDouble getCostOfNextLevel()
		{
			return this.CostOfNextLevel;
		}
		public ObscuredDouble getCostOfNext10Level()
		{
			return this.CostOfNext10Level;
		}
		public ObscuredDouble getCostOfNext100Level()
		{
			return this.CostOfNext100Level;
		}
		public ObscuredInt getOverLimit()
		{
			return this.OverLimit;
		}
		public int getExtraSlot1()
		{
			return this.ExtraSlot1;
		}
		/// <summary>
		/// Returns the live dictionary rather than a copy, so whatever a caller adds or removes
		/// changes this hero and goes into its next serialize.
		/// </summary>
		public Dictionary<int, GameCombo> getSkillMap()
		{
			return this.skillMap;
		}
		public Dictionary<int, GameWeapon> getWeaponMap()
		{
			return this.weaponMap;
		}
		
		//setter
		public void setCharacterId(int value)
		{
			this.CharacterId = value;
		}
		public void setCharacterDisplayName(String value)
		{
			this.CharacterDisplayName = value;
		}
		public void setElementType(int value)
		{
			this.ElementType = value;
		}
		public void setJobClassType(int value)
		{
			this.JobClassType = value;
		}
		public void setLevel(ObscuredDouble value)
		{
			this.Level = value;
		}
		public void setHp(ObscuredDouble value)
		{
			this.Hp = value;
		}
		public void setAttack(ObscuredDouble value)
		{
			this.Attack = value;
		}
		public void setBaseCost(ObscuredDouble value)
		{
			this.BaseCost = value;
		}
		public void setFinalAttackValue(ObscuredDouble value)
		{
			this.FinalAttackValue = value;
		}
		public void setNextLevelAddValue(ObscuredDouble value)
		{
			this.NextLevelAddValue = value;
		}
		public void setCostOfNextLevel(ObscuredDouble value)
		{
			this.CostOfNextLevel = value;
		}
		public void setCostOfNext10Level(ObscuredDouble value)
		{
			this.CostOfNext10Level = value;
		}
		public void setCostOfNext100Level(ObscuredDouble value)
		{
			this.CostOfNext100Level = value;
		}
		public void setOverLimit(ObscuredInt value)
		{
			this.OverLimit = value;
		}
		public void setExtraSlot1(int value)
		{
			this.ExtraSlot1 = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			// The base header comes first in both directions; deserialize calls base.deserialize
			// before reading CharacterId, and swapping either order would shift every field after
			// it.
			base.serialize(writer);
			writer.Write(CharacterId);
			// deserialize expects an Int32 byte count here followed by that many UTF-8 bytes, so
			// putString must keep writing exactly that shape.
			this.putString(CharacterDisplayName, writer);
			writer.Write(ElementType);
			writer.Write(JobClassType);
			// The cast picks BinaryWriter's double overload, so each of these nine values takes 8
			// bytes and lines up with a ReadDouble on the other side.
			writer.Write((double)Level);
			writer.Write((double)Hp);
			writer.Write((double)Attack);
			writer.Write((double)BaseCost);
			writer.Write((double)FinalAttackValue);
			writer.Write((double)NextLevelAddValue);
			writer.Write((double)CostOfNextLevel);
			writer.Write((double)CostOfNext10Level);
			writer.Write((double)CostOfNext100Level);
			writer.Write((int)OverLimit);
			writer.Write(ExtraSlot1);
			
			// The count is written before the entries because the reader has no other way to know
			// where the skill map ends and the weapon map begins.
			writer.Write(skillMap.Count);
			foreach (KeyValuePair<int, GameCombo> keyValue in skillMap)
			{
				writer.Write(keyValue.Key);
				// How many bytes each entry takes is decided by GameCombo itself, so the reader
				// must parse it with GameCombo's own deserialize.
				keyValue.Value.serialize(writer);
			}
			
			writer.Write(weaponMap.Count);
			foreach (KeyValuePair<int, GameWeapon> keyValue in weaponMap)
			{
				writer.Write(keyValue.Key);
				keyValue.Value.serialize(writer);
			}
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			CharacterId = reader.ReadInt32();
			int CharacterDisplayNameLength = reader.ReadInt32();
			// A negative length read from a corrupt stream makes ReadBytes throw, and a stream
			// that ends early gives back fewer bytes than asked for, which ends up as a shorter
			// name.
			CharacterDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(CharacterDisplayNameLength));
			ElementType = reader.ReadInt32();
			JobClassType = reader.ReadInt32();
			// Each plain double read here is turned back into an ObscuredDouble on assignment.
			Level = reader.ReadDouble();
			Hp = reader.ReadDouble();
			Attack = reader.ReadDouble();
			BaseCost = reader.ReadDouble();
			FinalAttackValue = reader.ReadDouble();
			NextLevelAddValue = reader.ReadDouble();
			CostOfNextLevel = reader.ReadDouble();
			CostOfNext10Level = reader.ReadDouble();
			CostOfNext100Level = reader.ReadDouble();
			OverLimit = reader.ReadInt32();
			ExtraSlot1 = reader.ReadInt32();
			
			// The map is cleared first, so it holds only the entries of this stream.
			int skillMapCount = reader.ReadInt32();
			skillMap.Clear();
			for (int i = 0; i < skillMapCount; i++)
			{
				int key = reader.ReadInt32();
				GameCombo value = new GameCombo();
				value.deserialize(reader);
				// Dictionary.Add throws when the same key appears twice in one stream, which stops
				// the read partway through.
				skillMap.Add(key, value);
			}
			
			// The map is cleared first, so it holds only the entries of this stream.
			int weaponMapCount = reader.ReadInt32();
			weaponMap.Clear();
			for (int i = 0; i < weaponMapCount; i++)
			{
				int key = reader.ReadInt32();
				GameWeapon value = new GameWeapon();
				value.deserialize(reader);
				weaponMap.Add(key, value);
			}
		}
		
		/// <summary>
		/// Gives generic readers an empty record of the right type to fill with deserialize.
		/// </summary>
		public override IContent NewInstance()
		{
			return new GameCharacter();
		}
		
		/// <summary>
		/// Values are concatenated without separators, so the result is only useful for logging.
		/// </summary>
		public String toString()
		{
			String ret = String.Empty;
			// With id 12 and name "Knight", the output begins "12Knight", followed directly by the
			// element and job numbers.
			ret += CharacterId;
			ret += CharacterDisplayName;
			ret += ElementType;
			ret += JobClassType;
			ret += Level;
			ret += Hp;
			ret += Attack;
			ret += BaseCost;
			ret += FinalAttackValue;
			ret += NextLevelAddValue;
			ret += CostOfNextLevel;
			ret += CostOfNext10Level;
			ret += CostOfNext100Level;
			ret += OverLimit;
			ret += ExtraSlot1;
			return ret;
		}
		
		/// <summary>
		/// Copies field by field; the maps are rebuilt from copies of the source's entries, so the two
		/// share no element objects. A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is GameCharacter) {
				GameCharacter dataPackage = (GameCharacter)copyTarget;
				this.CharacterId = dataPackage.getCharacterId();
				this.CharacterDisplayName = dataPackage.getCharacterDisplayName();
				this.ElementType = dataPackage.getElementType();
				this.JobClassType = dataPackage.getJobClassType();
				this.Level = dataPackage.getLevel();
				this.Hp = dataPackage.getHp();
				this.Attack = dataPackage.getAttack();
				this.BaseCost = dataPackage.getBaseCost();
				this.FinalAttackValue = dataPackage.getFinalAttackValue();
				this.NextLevelAddValue = dataPackage.getNextLevelAddValue();
				this.CostOfNextLevel = dataPackage.getCostOfNextLevel();
				this.CostOfNext10Level = dataPackage.getCostOfNext10Level();
				this.CostOfNext100Level = dataPackage.getCostOfNext100Level();
				this.OverLimit = dataPackage.getOverLimit();
				this.ExtraSlot1 = dataPackage.getExtraSlot1();
				
				// Clearing first drops any skill the source does not have; because the source is
				// itself a dictionary, Add never meets a duplicate key here.
				this.skillMap.Clear();
				foreach (KeyValuePair<int, GameCombo> pair in dataPackage.getSkillMap())
				{
					GameCombo copyPair = new GameCombo();
					copyPair.copyFrom(pair.Value);
					this.skillMap.Add(pair.Key, copyPair);
				}
				
				this.weaponMap.Clear();
				foreach (KeyValuePair<int, GameWeapon> pair in dataPackage.getWeaponMap())
				{
					GameWeapon copyPair = new GameWeapon();
					copyPair.copyFrom(pair.Value);
					this.weaponMap.Add(pair.Key, copyPair);
				}
			}
		}
	}
}
