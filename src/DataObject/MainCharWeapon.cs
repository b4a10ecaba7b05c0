/*
 * Holds one weapon record of a name and twenty integer values, and moves it through a fixed binary
 * layout. Every field is written after the base data in declaration order: the name as an Int32
 * byte count followed by UTF-8 bytes, and the rest as 4-byte integers. Both deserialize overloads
 * read that same order back. copyFrom copies all fields from another instance, NewInstance gives a
 * blank one, and no field is derived or range-checked anywhere in the class.
 */
using System;
using System.Text;
using System.IO;

namespace DataObject
{
	/// <summary>
	/// Marks the class for .NET runtime serialization of every field, private ones included,
	/// independently of the hand-written methods below.
	/// </summary>
	[Serializable]
	public class MainCharWeapon : AbstractContent
	{
		private int mcWeaponType;

		/// <summary>
		/// Starts empty so serialize has a string to write even if the setter is never called.
		/// </summary>
		private string mcWeaponName = string.Empty;

		private int mcWeaponLevel;

		private int mcWeaponGrade;

		/// <summary>
		/// The original value and growth fields are only stored, copied and moved here. Nothing in
		/// this class combines them with level or grade.
		/// </summary>
		private int mcWeaponOriginalAtkValue;

		private int mcWeaponOriginalHpValue;

		private int mcWeaponOriginalAtkGrowth;

		private int mcWeaponOriginalHpGrowth;

		/// <summary>
		/// The unlock and upgrade requirement fields are plain ints, with no check that they are
		/// non-negative.
		/// </summary>
		private int mcWeaponRequireUnlockLevel;

		private int mcWeaponRequireUnlockCoins;

		private int mcWeaponRequireUnlockDiamond;

		private int mcWeaponRequireUpgradeLevel;

		private int mcWeaponRequireUpgradeCoins;

		private int mcWeaponRequireUpgradeDiamond;

		/// <summary>
		/// The three ability slots are separate type and level pairs rather than an array. Each
		/// pair therefore has its own position in the binary layout, and a fourth slot would need
		/// new writes and reads in serialize and both readers.
		/// </summary>
		private int mcWeaponAdditionalAbility1Type;

		private int mcWeaponAdditionalAbility1Level;

		private int mcWeaponAdditionalAbility2Type;

		private int mcWeaponAdditionalAbility2Level;

		private int mcWeaponAdditionalAbility3Type;

		private int mcWeaponAdditionalAbility3Level;

		/// <summary>
		/// Kept as an int rather than a bool, so it takes 4 bytes on the wire and any value, not
		/// only 0 or 1, survives a round trip.
		/// </summary>
		private int mcWeaponIsUnlock;

		public MainCharWeapon ()
		{
		}

		public int getMcWeaponType ()
		{
			return this.mcWeaponType;
		}

		/// <summary>
		/// Like every setter in this class, it stores the value without any range check.
		/// </summary>
		public void setMcWeaponType (int value)
		{
			this.mcWeaponType = value;
		}

		public string getMcWeaponName ()
		{
			return this.mcWeaponName;
		}

		public void setMcWeaponName (string value)
		{
			this.mcWeaponName = value;
		}

		public int getMcWeaponLevel ()
		{
			return this.mcWeaponLevel;
		}

		public void setMcWeaponLevel (int value)
		{
			this.mcWeaponLevel = value;
		}

		public int getMcWeaponGrade ()
		{
			return this.mcWeaponGrade;
		}

		public void setMcWeaponGrade (int value)
		{
			this.mcWeaponGrade = value;
		}

		public int getMcWeaponOriginalAtkValue ()
		{
			return this.mcWeaponOriginalAtkValue;
		}

		public void setMcWeaponOriginalAtkValue (int value)
		{
			this.mcWeaponOriginalAtkValue = value;
		}

		public int getMcWeaponOriginalHpValue ()
		{
			return this.mcWeaponOriginalHpValue;
		}

		public void setMcWeaponOriginalHpValue (int value)
		{
			this.mcWeaponOriginalHpValue = value;
		}

		public int getMcWeaponOriginalAtkGrowth ()
		{
			return this.mcWeaponOriginalAtkGrowth;
		}

		public void setMcWeaponOriginalAtkGrowth (int value)
		{
			this.mcWeaponOriginalAtkGrowth = value;
		}

		public int getMcWeaponOriginalHpGrowth ()
		{
			return this.mcWeaponOriginalHpGrowth;
		}

		public void setMcWeaponOriginalHpGrowth (int value)
		{
			this.mcWeaponOriginalHpGrowth = value;
		}

		public int getMcWeaponRequireUnlockLevel ()
		{
			return this.mcWeaponRequireUnlockLevel;
		}

		public void setMcWeaponRequireUnlockLevel (int value)
		{
			this.mcWeaponRequireUnlockLevel = value;
		}

		public int getMcWeaponRequireUnlockCoins ()
		{
			return this.mcWeaponRequireUnlockCoins;
		}

		public void setMcWeaponRequireUnlockCoins (int value)
		{
			this.mcWeaponRequireUnlockCoins = value;
		}

		public int getMcWeaponRequireUnlockDiamond ()
		{
			return this.mcWeaponRequireUnlockDiamond;
		}

		public void setMcWeaponRequireUnlockDiamond (int value)
		{
			this.mcWeaponRequireUnlockDiamond = value;
		}

		public int getMcWeaponRequireUpgradeLevel ()
		{
			return this.mcWeaponRequireUpgradeLevel;
		}

		public void setMcWeaponRequireUpgradeLevel (int value)
		{
			this.mcWeaponRequireUpgradeLevel = value;
		}

		public int getMcWeaponRequireUpgradeCoins ()
		{
			return this.mcWeaponRequireUpgradeCoins;
		}

		public void setMcWeaponRequireUpgradeCoins (int value)
		{
			this.mcWeaponRequireUpgradeCoins = value;
		}

		public int getMcWeaponRequireUpgradeDiamond ()
		{
			return this.mcWeaponRequireUpgradeDiamond;
		}

		public void setMcWeaponRequireUpgradeDiamond (int value)
		{
			this.mcWeaponRequireUpgradeDiamond = value;
		}

		public int getMcWeaponAdditionalAbility1Type ()
		{
			return this.mcWeaponAdditionalAbility1Type;
		}

		public void setMcWeaponAdditionalAbility1Type (int value)
		{
			this.mcWeaponAdditionalAbility1Type = value;
		}

		public int getMcWeaponAdditionalAbility1Level ()
		{
			return this.mcWeaponAdditionalAbility1Level;
		}

		public void setMcWeaponAdditionalAbility1Level (int value)
		{
			this.mcWeaponAdditionalAbility1Level = value;
		}

		public int getMcWeaponAdditionalAbility2Type ()
		{
			return this.mcWeaponAdditionalAbility2Type;
		}

		public void setMcWeaponAdditionalAbility2Type (int value)
		{
			this.mcWeaponAdditionalAbility2Type = value;
		}

		public int getMcWeaponAdditionalAbility2Level ()
		{
			return this.mcWeaponAdditionalAbility2Level;
		}

		public void setMcWeaponAdditionalAbility2Level (int value)
		{
			this.mcWeaponAdditionalAbility2Level = value;
		}

		public int getMcWeaponAdditionalAbility3Type ()
		{
			return this.mcWeaponAdditionalAbility3Type;
		}

		public void setMcWeaponAdditionalAbility3Type (int value)
		{
			this.mcWeaponAdditionalAbility3Type = value;
		}

		public int getMcWeaponAdditionalAbility3Level ()
		{
			return this.mcWeaponAdditionalAbility3Level;
		}

		public void setMcWeaponAdditionalAbility3Level (int value)
		{
			this.mcWeaponAdditionalAbility3Level = value;
		}

		/// <summary>
		/// Returns the raw int with no conversion to a bool.
		/// </summary>
		public int getMcWeaponIsUnlock ()
		{
			return this.mcWeaponIsUnlock;
		}

		public void setMcWeaponIsUnlock (int value)
		{
			this.mcWeaponIsUnlock = value;
		}

		/// <summary>
		/// After the base data this produces 80 bytes of integers plus the name's prefix and bytes.
		/// With the name "Axe" and the Int32 prefix the readers expect, that is 4 + 4 + 3 + 76 = 87
		/// bytes.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.mcWeaponType);
			// The name is the only variable-length field, so every value after it sits at an
			// offset that depends on the name's byte count.
			this.putString (this.mcWeaponName, writer);
			writer.Write (this.mcWeaponLevel);
			writer.Write (this.mcWeaponGrade);
			writer.Write (this.mcWeaponOriginalAtkValue);
			writer.Write (this.mcWeaponOriginalHpValue);
			writer.Write (this.mcWeaponOriginalAtkGrowth);
			writer.Write (this.mcWeaponOriginalHpGrowth);
			writer.Write (this.mcWeaponRequireUnlockLevel);
			writer.Write (this.mcWeaponRequireUnlockCoins);
			writer.Write (this.mcWeaponRequireUnlockDiamond);
			writer.Write (this.mcWeaponRequireUpgradeLevel);
			writer.Write (this.mcWeaponRequireUpgradeCoins);
			writer.Write (this.mcWeaponRequireUpgradeDiamond);
			writer.Write (this.mcWeaponAdditionalAbility1Type);
			writer.Write (this.mcWeaponAdditionalAbility1Level);
			writer.Write (this.mcWeaponAdditionalAbility2Type);
			writer.Write (this.mcWeaponAdditionalAbility2Level);
			writer.Write (this.mcWeaponAdditionalAbility3Type);
			writer.Write (this.mcWeaponAdditionalAbility3Level);
			// Written last, so it forms the final 4 bytes of this object's data, and both readers
			// take it last.
			writer.Write (this.mcWeaponIsUnlock);
		}

		/// <summary>
		/// Reads in the exact order serialize writes. A missing or extra read shifts every
		/// following value by at least 4 bytes.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			this.mcWeaponType = reader.ReadInt32 ();
			// The prefix counts UTF-8 bytes, so a name with non-ASCII characters uses more bytes
			// than characters. A prefix of 0 gives an empty name.
			int mcWeaponNameLength = reader.ReadInt32 ();
			this.mcWeaponName = Encoding.UTF8.GetString (reader.ReadBytes (mcWeaponNameLength));
			this.mcWeaponLevel = reader.ReadInt32 ();
			this.mcWeaponGrade = reader.ReadInt32 ();
			this.mcWeaponOriginalAtkValue = reader.ReadInt32 ();
			this.mcWeaponOriginalHpValue = reader.ReadInt32 ();
			this.mcWeaponOriginalAtkGrowth = reader.ReadInt32 ();
			this.mcWeaponOriginalHpGrowth = reader.ReadInt32 ();
			this.mcWeaponRequireUnlockLevel = reader.ReadInt32 ();
			this.mcWeaponRequireUnlockCoins = reader.ReadInt32 ();
			this.mcWeaponRequireUnlockDiamond = reader.ReadInt32 ();
			this.mcWeaponRequireUpgradeLevel = reader.ReadInt32 ();
			this.mcWeaponRequireUpgradeCoins = reader.ReadInt32 ();
			this.mcWeaponRequireUpgradeDiamond = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility1Type = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility1Level = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility2Type = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility2Level = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility3Type = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility3Level = reader.ReadInt32 ();
			this.mcWeaponIsUnlock = reader.ReadInt32 ();
		}

		/// <summary>
		/// Mirrors the BinaryReader overload line for line, and both must change together with
		/// serialize.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			this.mcWeaponType = reader.ReadInt32 ();
			int mcWeaponNameLength = reader.ReadInt32 ();
			this.mcWeaponName = Encoding.UTF8.GetString (reader.ReadBytes (mcWeaponNameLength));
			this.mcWeaponLevel = reader.ReadInt32 ();
			this.mcWeaponGrade = reader.ReadInt32 ();
			this.mcWeaponOriginalAtkValue = reader.ReadInt32 ();
			this.mcWeaponOriginalHpValue = reader.ReadInt32 ();
			this.mcWeaponOriginalAtkGrowth = reader.ReadInt32 ();
			this.mcWeaponOriginalHpGrowth = reader.ReadInt32 ();
			this.mcWeaponRequireUnlockLevel = reader.ReadInt32 ();
			this.mcWeaponRequireUnlockCoins = reader.ReadInt32 ();
			this.mcWeaponRequireUnlockDiamond = reader.ReadInt32 ();
			this.mcWeaponRequireUpgradeLevel = reader.ReadInt32 ();
			this.mcWeaponRequireUpgradeCoins = reader.ReadInt32 ();
			this.mcWeaponRequireUpgradeDiamond = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility1Type = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility1Level = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility2Type = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility2Level = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility3Type = reader.ReadInt32 ();
			this.mcWeaponAdditionalAbility3Level = reader.ReadInt32 ();
			this.mcWeaponIsUnlock = reader.ReadInt32 ();
		}

		/// <summary>
		/// Returns an instance whose name is empty and whose integers are all zero, ready for a
		/// deserialize call to fill.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new MainCharWeapon ();
		}

		/// <summary>
		/// Concatenates all twenty-one values with no separator, so type 1, name "Axe" and level 5
		/// start the text as "1Axe5".
		/// </summary>
		public string toString ()
		{
			string str = string.Empty;
			str += this.mcWeaponType;
			str += this.mcWeaponName;
			str += this.mcWeaponLevel;
			str += this.mcWeaponGrade;
			str += this.mcWeaponOriginalAtkValue;
			str += this.mcWeaponOriginalHpValue;
			str += this.mcWeaponOriginalAtkGrowth;
			str += this.mcWeaponOriginalHpGrowth;
			str += this.mcWeaponRequireUnlockLevel;
			str += this.mcWeaponRequireUnlockCoins;
			str += this.mcWeaponRequireUnlockDiamond;
			str += this.mcWeaponRequireUpgradeLevel;
			str += this.mcWeaponRequireUpgradeCoins;
			str += this.mcWeaponRequireUpgradeDiamond;
			str += this.mcWeaponAdditionalAbility1Type;
			str += this.mcWeaponAdditionalAbility1Level;
			str += this.mcWeaponAdditionalAbility2Type;
			str += this.mcWeaponAdditionalAbility2Level;
			str += this.mcWeaponAdditionalAbility3Type;
			str += this.mcWeaponAdditionalAbility3Level;
			str += this.mcWeaponIsUnlock;
			return str;
		}
		
		/// <summary>
		/// Copies every field, including the name reference. A source that is not a MainCharWeapon,
		/// or null, leaves this object unchanged, and no base-class state is copied here.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is MainCharWeapon) {
				MainCharWeapon copyObj = (MainCharWeapon)copyTarget;
				this.mcWeaponType = copyObj.getMcWeaponType ();
				this.mcWeaponName = copyObj.getMcWeaponName ();
				this.mcWeaponLevel = copyObj.getMcWeaponLevel ();
				this.mcWeaponGrade = copyObj.getMcWeaponGrade ();
				this.mcWeaponOriginalAtkValue = copyObj.getMcWeaponOriginalAtkValue ();
				this.mcWeaponOriginalHpValue = copyObj.getMcWeaponOriginalHpValue ();
				this.mcWeaponOriginalAtkGrowth = copyObj.getMcWeaponOriginalAtkGrowth ();
				this.mcWeaponOriginalHpGrowth = copyObj.getMcWeaponOriginalHpGrowth ();
				this.mcWeaponRequireUnlockLevel = copyObj.getMcWeaponRequireUnlockLevel ();
				this.mcWeaponRequireUnlockCoins = copyObj.getMcWeaponRequireUnlockCoins ();
				this.mcWeaponRequireUnlockDiamond = copyObj.getMcWeaponRequireUnlockDiamond ();
				this.mcWeaponRequireUpgradeLevel = copyObj.getMcWeaponRequireUpgradeLevel ();
				this.mcWeaponRequireUpgradeCoins = copyObj.getMcWeaponRequireUpgradeCoins ();
				this.mcWeaponRequireUpgradeDiamond = copyObj.getMcWeaponRequireUpgradeDiamond ();
				this.mcWeaponAdditionalAbility1Type = copyObj.getMcWeaponAdditionalAbility1Type ();
				this.mcWeaponAdditionalAbility1Level = copyObj.getMcWeaponAdditionalAbility1Level ();
				this.mcWeaponAdditionalAbility2Type = copyObj.getMcWeaponAdditionalAbility2Type ();
				this.mcWeaponAdditionalAbility2Level = copyObj.getMcWeaponAdditionalAbility2Level ();
				this.mcWeaponAdditionalAbility3Type = copyObj.getMcWeaponAdditionalAbility3Type ();
				this.mcWeaponAdditionalAbility3Level = copyObj.getMcWeaponAdditionalAbility3Level ();
				this.mcWeaponIsUnlock = copyObj.getMcWeaponIsUnlock ();
			}
		}
	}

}
