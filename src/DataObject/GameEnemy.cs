/*
 * Holds one enemy kind of the enemy database as a serializable record: its id, display name,
 * element, job class, hit points, base hit points, base time, attack and rare-drop chances, first
 * mission, boss-only flag, armour, colour count and size. serialize writes the base header and
 * then these fields in a fixed order, and deserialize reads them back in exactly that order. The
 * display name is the only field of variable length. It is read as an Int32 byte count followed by
 * that many UTF-8 bytes. NewInstance and copyFrom let a reader make and fill records.
 * BossInfoController.MakeBoss reads getIsBossOnly to pick a region's super boss.
 */
using System;
using System.IO;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;

namespace DataObject{
	/// <summary>
	/// An enemy kind of the enemy database: its look (size, armour, colours), hp and time, and the
	/// chances held as ObscuredDouble.
	/// </summary>
	[Serializable]
	public class GameEnemy : AbstractContent
	{
		private int CharacterId;
		/// <summary>
		/// Starts as an empty string rather than null, so a fresh instance has a name to write and
		/// print.
		/// </summary>
		private String CharacterDisplayName = String.Empty;
		private int ElementType;
		/// <summary>
		/// The job class is an ObscuredInt. It goes onto the stream as a plain Int32 and is
		/// converted back on read.
		/// </summary>
		private ObscuredInt JobClassType = 0;
		private int Hp;
		private int BaseHp;
		private double BaseTime;
		private ObscuredDouble AttackChance = 0;
		private ObscuredDouble DropRareChance = 0;
		private ObscuredDouble AppearAfterMission = 0;
		/// <summary>
		/// MakeBoss keeps only the enemies of a region with this flag. If none of them has it, any
		/// enemy of the region can become the boss.
		/// </summary>
		private bool IsBossOnly;
		private int MaxArmour;
		private int MaxColor;
		private int Size;
		
		//constructor
		public GameEnemy ()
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
		public ObscuredInt getJobClassType()
		{
			return this.JobClassType;
		}
		public int getHp()
		{
			return this.Hp;
		}
		public int getBaseHp()
		{
			return this.BaseHp;
		}
		public double getBaseTime()
		{
			return this.BaseTime;
		}
		public ObscuredDouble getAttackChance()
		{
			return this.AttackChance;
		}
		public ObscuredDouble getDropRareChance()
		{
			return this.DropRareChance;
		}
		public ObscuredDouble getAppearAfterMission()
		{
			return this.AppearAfterMission;
		}
		public bool getIsBossOnly()
		{
			return this.IsBossOnly;
		}
		public int getMaxArmour()
		{
			return this.MaxArmour;
		}
		public int getMaxColor()
		{
			return this.MaxColor;
		}
		public int getSize()
		{
			return this.Size;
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
		public void setJobClassType(ObscuredInt value)
		{
			this.JobClassType = value;
		}
		public void setHp(int value)
		{
			this.Hp = value;
		}
		public void setBaseHp(int value)
		{
			this.BaseHp = value;
		}
		public void setBaseTime(double value)
		{
			this.BaseTime = value;
		}
		public void setAttackChance(ObscuredDouble value)
		{
			this.AttackChance = value;
		}
		public void setDropRareChance(ObscuredDouble value)
		{
			this.DropRareChance = value;
		}
		public void setAppearAfterMission(ObscuredDouble value)
		{
			this.AppearAfterMission = value;
		}
		public void setIsBossOnly(bool value)
		{
			this.IsBossOnly = value;
		}
		public void setMaxArmour(int value)
		{
			this.MaxArmour = value;
		}
		public void setMaxColor(int value)
		{
			this.MaxColor = value;
		}
		public void setSize(int value)
		{
			this.Size = value;
		}
		
		//transfer package to one stream
		public override void serialize(BinaryWriter writer)
		{
			base.serialize(writer);
			writer.Write(CharacterId);
			// putString is the base class's writer. deserialize expects it to produce an Int32
			// byte length followed by the UTF-8 bytes.
			this.putString(CharacterDisplayName, writer);
			writer.Write(ElementType);
			writer.Write((int)JobClassType);
			writer.Write(Hp);
			writer.Write(BaseHp);
			// BaseTime is a plain double, eight bytes, unlike the obscured chances that follow it.
			writer.Write(BaseTime);
			writer.Write((double)AttackChance);
			writer.Write((double)DropRareChance);
			writer.Write((double)AppearAfterMission);
			// A bool takes one byte; ReadBoolean reads it back in the same position.
			writer.Write(IsBossOnly);
			writer.Write(MaxArmour);
			writer.Write(MaxColor);
			writer.Write(Size);
		}
		
		//transfer one stream to one package
		public override void deserialize(BinaryReader reader)
		{
			base.deserialize(reader);
			CharacterId = reader.ReadInt32();
			// The length counts bytes, not characters: a name "é" is two UTF-8 bytes, so the
			// stored length is 2.
			int CharacterDisplayNameLength = reader.ReadInt32();
			// If the stream ends early, ReadBytes returns fewer bytes than asked for, and the
			// reads that follow fail at the end of the stream.
			CharacterDisplayName = Encoding.UTF8.GetString(reader.ReadBytes(CharacterDisplayNameLength));
			ElementType = reader.ReadInt32();
			// The Int32 converts implicitly into the ObscuredInt field.
			JobClassType = reader.ReadInt32();
			Hp = reader.ReadInt32();
			BaseHp = reader.ReadInt32();
			BaseTime = reader.ReadDouble();
			AttackChance = reader.ReadDouble();
			DropRareChance = reader.ReadDouble();
			AppearAfterMission = reader.ReadDouble();
			IsBossOnly = reader.ReadBoolean();
			MaxArmour = reader.ReadInt32();
			MaxColor = reader.ReadInt32();
			Size = reader.ReadInt32();
		}
		
		public override IContent NewInstance()
		{
			// Returns an empty enemy for deserialize or copyFrom to fill; nothing is copied from
			// this instance.
			return new GameEnemy();
		}
		
		public String toString()
		{
			// Joins the values with no separator, so the text cannot be split back into fields.
			// The method is not an override of ToString.
			String ret = String.Empty;
			ret += CharacterId;
			ret += CharacterDisplayName;
			ret += ElementType;
			ret += JobClassType;
			ret += Hp;
			ret += BaseHp;
			ret += BaseTime;
			ret += AttackChance;
			ret += DropRareChance;
			ret += AppearAfterMission;
			ret += IsBossOnly;
			ret += MaxArmour;
			ret += MaxColor;
			ret += Size;
			return ret;
		}
		
		/// <summary>
		/// Copies field by field; the obscured values are struct copies. A source of any other type is ignored.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			// A subclass of GameEnemy also passes this test; a source of any other type leaves the
			// record unchanged.
			if (copyTarget is GameEnemy) {
				GameEnemy dataPackage = (GameEnemy)copyTarget;
				this.CharacterId = dataPackage.getCharacterId();
				// Both records now share one string instance. Strings cannot be changed in place,
				// so a later rename of either record goes through setCharacterDisplayName and
				// leaves the other record as it was.
				this.CharacterDisplayName = dataPackage.getCharacterDisplayName();
				this.ElementType = dataPackage.getElementType();
				this.JobClassType = dataPackage.getJobClassType();
				this.Hp = dataPackage.getHp();
				this.BaseHp = dataPackage.getBaseHp();
				this.BaseTime = dataPackage.getBaseTime();
				this.AttackChance = dataPackage.getAttackChance();
				this.DropRareChance = dataPackage.getDropRareChance();
				this.AppearAfterMission = dataPackage.getAppearAfterMission();
				this.IsBossOnly = dataPackage.getIsBossOnly();
				this.MaxArmour = dataPackage.getMaxArmour();
				this.MaxColor = dataPackage.getMaxColor();
				this.Size = dataPackage.getSize();
			}
		}
	}
}
