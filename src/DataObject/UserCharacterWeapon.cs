/*
 * Holds one weapon record belonging to a user's character as plain fields with get/set pairs, and
 * moves it to and from a binary stream. serialize lets AbstractContent write its part first. It
 * then writes three Int64 IDs, the level, the length-prefixed name and the remaining integer
 * stats, costs and pair data in one fixed order. Both deserialize overloads read back that same
 * order after the base part. copyFrom duplicates every field from another instance of this type,
 * and NewInstance supplies a blank object to fill. Any field added, removed or retyped must be
 * changed in serialize and both readers together, or every later field is read from the wrong
 * bytes.
 */
using UnityEngine;
using System.IO;
using System.Text;

namespace DataObject
{
	[System.Serializable()]
	public class UserCharacterWeapon : AbstractContent
	{
		/// <summary>
		/// Fields are declared in the same order serialize writes them. The three identifiers are
		/// Int64 and take 8 bytes each on the wire, so turning one into an int would shift every
		/// field after it for existing data.
		/// </summary>
		private long CharWeaponUniqueID;
		private long CharWeaponUniversialID;
		private long CharWeaponUsingCharacterUID;

		private int CharWeaponLevel;
		/// <summary>
		/// Starts as an empty string rather than null, so a freshly created weapon already has a
		/// name value for putString and toString.
		/// </summary>
		private string CharWeaponName = string.Empty;
		private int CharWeaponElement;

		/// <summary>
		/// Base stats and the growth values below are plain ints with no range checks in their
		/// setters. Any value, negative included, is stored and serialized exactly as given.
		/// </summary>
		private int CharWeaponHp;
		private int CharWeaponAtk;
		private int CharWeaponDef;
		private int CharWeaponHeal;
		private int CharWeaponSpeed;

		private int CharWeaponHpGrowth;
		private int CharWeaponAtkGrowth;
		private int CharWeaponDefGrowth;
		private int CharWeaponHealGrowth;
		private int CharWeaponSpeedGrowth;

		private int CharWeaponUpgradeNeedSoul;
		private int CharWeaponUpgradeNeedSmallRuneStone;
		private int CharWeaponUpgradeNeedMiddleRuneStone;
		private int CharWeaponUpgradeNeedLargeRuneStone;
		private int CharWeaponUpgradeNeedBuildingLevel;

		private int CharWeaponGrade;
		private int CharWeaponQuality;
		/// <summary>
		/// The only Int64 after the name. Both readers call ReadInt64 at this point between Int32
		/// reads, so its place in the sequence must stay the same on both sides.
		/// </summary>
		private long CharWeaponPairUniversialID;
		private int CharWeaponPairType;
		private int CharWeaponPairValue;
		private int CharWeaponRequireFragment;

		/// <summary>
		/// The accessors below are bare get/set pairs with no validation. A setter's value shows up
		/// in the next serialize, toString or copyFrom that reads this object.
		/// </summary>
		public long getCharWeaponUniqueID ()
		{
			return CharWeaponUniqueID;
		}

		public void setCharWeaponUniqueID (long value)
		{
			CharWeaponUniqueID = value;
		}

		public long getCharWeaponUniversialID ()
		{
			return CharWeaponUniversialID;
		}

		public void setCharWeaponUniversialID (long value)
		{
			CharWeaponUniversialID = value;
		}

		public long getCharWeaponUsingCharacterUID ()
		{
			return CharWeaponUsingCharacterUID;
		}

		public void setCharWeaponUsingCharacterUID (long value)
		{
			CharWeaponUsingCharacterUID = value;
		}

		public int getCharWeaponLevel ()
		{
			return CharWeaponLevel;
		}

		public void setCharWeaponLevel (int value)
		{
			CharWeaponLevel = value;
		}

		public string getCharWeaponName ()
		{
			return CharWeaponName;
		}

		public void setCharWeaponName (string value)
		{
			CharWeaponName = value;
		}

		public int getCharWeaponElement ()
		{
			return CharWeaponElement;
		}

		public void setCharWeaponElement (int value)
		{
			CharWeaponElement = value;
		}

		public int getCharWeaponHp ()
		{
			return CharWeaponHp;
		}

		public void setCharWeaponHp (int value)
		{
			CharWeaponHp = value;
		}

		public int getCharWeaponAtk ()
		{
			return CharWeaponAtk;
		}

		public void setCharWeaponAtk (int value)
		{
			CharWeaponAtk = value;
		}

		public int getCharWeaponDef ()
		{
			return CharWeaponDef;
		}

		public void setCharWeaponDef (int value)
		{
			CharWeaponDef = value;
		}

		public int getCharWeaponHeal ()
		{
			return CharWeaponHeal;
		}

		public void setCharWeaponHeal (int value)
		{
			CharWeaponHeal = value;
		}

		public int getCharWeaponSpeed ()
		{
			return CharWeaponSpeed;
		}

		public void setCharWeaponSpeed (int value)
		{
			CharWeaponSpeed = value;
		}

		public int getCharWeaponHpGrowth ()
		{
			return CharWeaponHpGrowth;
		}

		public void setCharWeaponHpGrowth (int value)
		{
			CharWeaponHpGrowth = value;
		}

		public int getCharWeaponAtkGrowth ()
		{
			return CharWeaponAtkGrowth;
		}

		public void setCharWeaponAtkGrowth (int value)
		{
			CharWeaponAtkGrowth = value;
		}

		public int getCharWeaponDefGrowth ()
		{
			return CharWeaponDefGrowth;
		}

		public void setCharWeaponDefGrowth (int value)
		{
			CharWeaponDefGrowth = value;
		}

		public int getCharWeaponHealGrowth ()
		{
			return CharWeaponHealGrowth;
		}

		public void setCharWeaponHealGrowth (int value)
		{
			CharWeaponHealGrowth = value;
		}

		public int getCharWeaponSpeedGrowth ()
		{
			return CharWeaponSpeedGrowth;
		}

		public void setCharWeaponSpeedGrowth (int value)
		{
			CharWeaponSpeedGrowth = value;
		}

		public int getCharWeaponUpgradeNeedSoul ()
		{
			return CharWeaponUpgradeNeedSoul;
		}

		public void setCharWeaponUpgradeNeedSoul (int value)
		{
			CharWeaponUpgradeNeedSoul = value;
		}

		public int getCharWeaponUpgradeNeedSmallRuneStone ()
		{
			return CharWeaponUpgradeNeedSmallRuneStone;
		}

		public void setCharWeaponUpgradeNeedSmallRuneStone (int value)
		{
			CharWeaponUpgradeNeedSmallRuneStone = value;
		}

		public int getCharWeaponUpgradeNeedMiddleRuneStone ()
		{
			return CharWeaponUpgradeNeedMiddleRuneStone;
		}

		public void setCharWeaponUpgradeNeedMiddleRuneStone (int value)
		{
			CharWeaponUpgradeNeedMiddleRuneStone = value;
		}

		public int getCharWeaponUpgradeNeedLargeRuneStone ()
		{
			return CharWeaponUpgradeNeedLargeRuneStone;
		}

		public void setCharWeaponUpgradeNeedLargeRuneStone (int value)
		{
			CharWeaponUpgradeNeedLargeRuneStone = value;
		}

		public int getCharWeaponUpgradeNeedBuildingLevel ()
		{
			return CharWeaponUpgradeNeedBuildingLevel;
		}

		public void setCharWeaponUpgradeNeedBuildingLevel (int value)
		{
			CharWeaponUpgradeNeedBuildingLevel = value;
		}

		public int getCharWeaponGrade ()
		{
			return CharWeaponGrade;
		}

		public void setCharWeaponGrade (int value)
		{
			CharWeaponGrade = value;
		}

		public int getCharWeaponQuality ()
		{
			return CharWeaponQuality;
		}

		public void setCharWeaponQuality (int value)
		{
			CharWeaponQuality = value;
		}

		public long getCharWeaponPairUniversialID ()
		{
			return CharWeaponPairUniversialID;
		}

		public void setCharWeaponPairUniversialID (long value)
		{
			CharWeaponPairUniversialID = value;
		}

		public int getCharWeaponPairType ()
		{
			return CharWeaponPairType;
		}

		public void setCharWeaponPairType (int value)
		{
			CharWeaponPairType = value;
		}

		public int getCharWeaponPairValue ()
		{
			return CharWeaponPairValue;
		}

		public void setCharWeaponPairValue (int value)
		{
			CharWeaponPairValue = value;
		}

		public int getCharWeaponRequireFragment ()
		{
			return CharWeaponRequireFragment;
		}

		public void setCharWeaponRequireFragment (int value)
		{
			CharWeaponRequireFragment = value;
		}

		/// <summary>
		/// After the base part, the fixed fields take 120 bytes: three Int64 IDs (24), the level
		/// (4), eighteen Int32 values from element to quality (72), the Int64 pair ID (8) and three
		/// Int32 values (12). If putString writes the layout the readers expect, the name adds a
		/// 4-byte length plus its UTF-8 bytes, so "Axe" adds 4 + 3 = 7 bytes.
		/// </summary>
		public override void serialize (System.IO.BinaryWriter writer)
		{
			// The base content goes first because both deserialize overloads call base.deserialize
			// before reading any weapon field.
			base.serialize (writer);
			writer.Write(CharWeaponUniqueID);
			writer.Write(CharWeaponUniversialID);
			writer.Write(CharWeaponUsingCharacterUID);
			writer.Write(CharWeaponLevel);

			// The name is the only variable-length field. deserialize reads it as an Int32 byte
			// count followed by that many UTF-8 bytes, so putString's output must match that
			// layout or every later field is misread.
			putString(CharWeaponName, writer);

			writer.Write(CharWeaponElement);
			writer.Write(CharWeaponHp);
			writer.Write(CharWeaponAtk);
			writer.Write(CharWeaponDef);
			writer.Write(CharWeaponHeal);
			writer.Write(CharWeaponSpeed);
			writer.Write(CharWeaponHpGrowth);
			writer.Write(CharWeaponAtkGrowth);
			writer.Write(CharWeaponDefGrowth);
			writer.Write(CharWeaponHealGrowth);
			writer.Write(CharWeaponSpeedGrowth);
			writer.Write(CharWeaponUpgradeNeedSoul);
			writer.Write(CharWeaponUpgradeNeedSmallRuneStone);
			writer.Write(CharWeaponUpgradeNeedMiddleRuneStone);
			writer.Write(CharWeaponUpgradeNeedLargeRuneStone);
			writer.Write(CharWeaponUpgradeNeedBuildingLevel);
			writer.Write(CharWeaponGrade);
			writer.Write(CharWeaponQuality);
			// Uses the long overload of Write (8 bytes), matching ReadInt64 on the reading side.
			writer.Write(CharWeaponPairUniversialID);
			writer.Write(CharWeaponPairType);
			writer.Write(CharWeaponPairValue);
			writer.Write(CharWeaponRequireFragment);
		}

		/// <summary>
		/// Reads the fields in exactly the order serialize wrote them. There are no field tags, so
		/// a value's position is its only identity.
		/// </summary>
		public override void deserialize (System.IO.BinaryReader reader)
		{
			base.deserialize (reader);
			CharWeaponUniqueID = reader.ReadInt64();
			CharWeaponUniversialID = reader.ReadInt64();
			CharWeaponUsingCharacterUID = reader.ReadInt64();
			CharWeaponLevel = reader.ReadInt32();

			// A count of zero gives an empty name, and a negative count makes ReadBytes throw. A
			// count larger than the remaining stream yields fewer bytes, and the following
			// ReadInt32 calls then hit the end of the stream.
			int CharWeaponNameBytis = reader.ReadInt32();
			CharWeaponName = Encoding.UTF8.GetString(reader.ReadBytes(CharWeaponNameBytis));

			CharWeaponElement = reader.ReadInt32();
			CharWeaponHp = reader.ReadInt32();
			CharWeaponAtk = reader.ReadInt32();
			CharWeaponDef = reader.ReadInt32();
			CharWeaponHeal = reader.ReadInt32();
			CharWeaponSpeed = reader.ReadInt32();
			CharWeaponHpGrowth = reader.ReadInt32();
			CharWeaponAtkGrowth = reader.ReadInt32();
			CharWeaponDefGrowth = reader.ReadInt32();
			CharWeaponHealGrowth = reader.ReadInt32();
			CharWeaponSpeedGrowth = reader.ReadInt32();
			CharWeaponUpgradeNeedSoul = reader.ReadInt32();
			CharWeaponUpgradeNeedSmallRuneStone = reader.ReadInt32();
			CharWeaponUpgradeNeedMiddleRuneStone = reader.ReadInt32();
			CharWeaponUpgradeNeedLargeRuneStone = reader.ReadInt32();
			CharWeaponUpgradeNeedBuildingLevel = reader.ReadInt32();
			CharWeaponGrade = reader.ReadInt32();
			CharWeaponQuality = reader.ReadInt32();
			
			// Read as Int64. Reading it as Int32 would misalign the last three fields by 4 bytes.
			CharWeaponPairUniversialID = reader.ReadInt64();
			CharWeaponPairType = reader.ReadInt32();
			CharWeaponPairValue = reader.ReadInt32();
			CharWeaponRequireFragment = reader.ReadInt32();
		}

		/// <summary>
		/// Same layout as the BinaryReader overload, read through BinaryReader2. A change to either
		/// reader must be mirrored in the other.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			CharWeaponUniqueID = reader.ReadInt64();
			CharWeaponUniversialID = reader.ReadInt64();
			CharWeaponUsingCharacterUID = reader.ReadInt64();
			CharWeaponLevel = reader.ReadInt32();

			int CharWeaponNameBytis = reader.ReadInt32();
			CharWeaponName = Encoding.UTF8.GetString(reader.ReadBytes(CharWeaponNameBytis));

			CharWeaponElement = reader.ReadInt32();
			CharWeaponHp = reader.ReadInt32();
			CharWeaponAtk = reader.ReadInt32();
			CharWeaponDef = reader.ReadInt32();
			CharWeaponHeal = reader.ReadInt32();
			CharWeaponSpeed = reader.ReadInt32();
			CharWeaponHpGrowth = reader.ReadInt32();
			CharWeaponAtkGrowth = reader.ReadInt32();
			CharWeaponDefGrowth = reader.ReadInt32();
			CharWeaponHealGrowth = reader.ReadInt32();
			CharWeaponSpeedGrowth = reader.ReadInt32();
			CharWeaponUpgradeNeedSoul = reader.ReadInt32();
			CharWeaponUpgradeNeedSmallRuneStone = reader.ReadInt32();
			CharWeaponUpgradeNeedMiddleRuneStone = reader.ReadInt32();
			CharWeaponUpgradeNeedLargeRuneStone = reader.ReadInt32();
			CharWeaponUpgradeNeedBuildingLevel = reader.ReadInt32();
			CharWeaponGrade = reader.ReadInt32();
			CharWeaponQuality = reader.ReadInt32();
			
			CharWeaponPairUniversialID = reader.ReadInt64();
			CharWeaponPairType = reader.ReadInt32();
			CharWeaponPairValue = reader.ReadInt32();
			CharWeaponRequireFragment = reader.ReadInt32();
		}

		/// <summary>
		/// Returns a blank weapon of this concrete type with default field values and an empty
		/// name, which deserialize or copyFrom can then fill.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new UserCharacterWeapon();
		}

		/// <summary>
		/// Spelled toString in lower case, so it is a separate method and does not override
		/// Object.ToString. Formatting the object itself still goes through Object.ToString.
		/// </summary>
		public string toString ()
		{
			// The values run together with no separators. Unique ID 7, universial ID 12 and
			// using-character UID 0 give a string starting "7120", which cannot be split back into
			// fields.
			string result = string.Empty;
			result += CharWeaponUniqueID.ToString();
			result += CharWeaponUniversialID.ToString();
			result += CharWeaponUsingCharacterUID.ToString();
			result += CharWeaponLevel.ToString();
			result += CharWeaponName;
			result += CharWeaponElement.ToString();
			result += CharWeaponHp.ToString();
			result += CharWeaponAtk.ToString();
			result += CharWeaponDef.ToString();
			result += CharWeaponHeal.ToString();
			result += CharWeaponSpeed.ToString();
			result += CharWeaponHpGrowth.ToString();
			result += CharWeaponAtkGrowth.ToString();
			result += CharWeaponDefGrowth.ToString();
			result += CharWeaponHealGrowth.ToString();
			result += CharWeaponSpeedGrowth.ToString();
			result += CharWeaponUpgradeNeedSoul.ToString();
			result += CharWeaponUpgradeNeedSmallRuneStone.ToString();
			result += CharWeaponUpgradeNeedMiddleRuneStone.ToString();
			result += CharWeaponUpgradeNeedLargeRuneStone.ToString();
			result += CharWeaponUpgradeNeedBuildingLevel.ToString();
			result += CharWeaponGrade.ToString();
			result += CharWeaponQuality.ToString();
			result += CharWeaponPairUniversialID.ToString();
			result += CharWeaponPairType.ToString();
			result += CharWeaponPairValue.ToString();
			result += CharWeaponRequireFragment.ToString();
			return result;
		}

		/// <summary>
		/// Copies all 27 weapon fields from another UserCharacterWeapon through its getters,
		/// overwriting this object's values.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			// Any other type, or null, fails this test, and the call returns with every field
			// unchanged and no error.
			if(copyTarget is UserCharacterWeapon)
			{
				UserCharacterWeapon tmp = (UserCharacterWeapon)copyTarget;
				CharWeaponUniqueID = tmp.getCharWeaponUniqueID();
				CharWeaponUniversialID = tmp.getCharWeaponUniversialID();
				CharWeaponUsingCharacterUID = tmp.getCharWeaponUsingCharacterUID();
				CharWeaponLevel = tmp.getCharWeaponLevel();
				// Copies the string reference. C# strings are immutable, so a later
				// setCharWeaponName on either object does not affect the other.
				CharWeaponName = tmp.getCharWeaponName();
				CharWeaponElement = tmp.getCharWeaponElement();
				CharWeaponHp = tmp.getCharWeaponHp();
				CharWeaponAtk = tmp.getCharWeaponAtk();
				CharWeaponDef = tmp.getCharWeaponDef();
				CharWeaponHeal = tmp.getCharWeaponHeal();
				CharWeaponSpeed = tmp.getCharWeaponSpeed();
				CharWeaponHpGrowth = tmp.getCharWeaponHpGrowth();
				CharWeaponAtkGrowth = tmp.getCharWeaponAtkGrowth();
				CharWeaponDefGrowth = tmp.getCharWeaponDefGrowth();
				CharWeaponHealGrowth = tmp.getCharWeaponHealGrowth();
				CharWeaponSpeedGrowth = tmp.getCharWeaponSpeedGrowth();
				CharWeaponUpgradeNeedSoul = tmp.getCharWeaponUpgradeNeedSoul();
				CharWeaponUpgradeNeedSmallRuneStone = tmp.getCharWeaponUpgradeNeedSmallRuneStone();
				CharWeaponUpgradeNeedMiddleRuneStone = tmp.getCharWeaponUpgradeNeedMiddleRuneStone();
				CharWeaponUpgradeNeedLargeRuneStone = tmp.getCharWeaponUpgradeNeedLargeRuneStone();
				CharWeaponUpgradeNeedBuildingLevel = tmp.getCharWeaponUpgradeNeedBuildingLevel();
				CharWeaponGrade = tmp.getCharWeaponGrade();
				CharWeaponQuality = tmp.getCharWeaponQuality();
				CharWeaponPairUniversialID = tmp.getCharWeaponPairUniversialID();
				CharWeaponPairType = tmp.getCharWeaponPairType();
				CharWeaponPairValue = tmp.getCharWeaponPairValue();
				CharWeaponRequireFragment = tmp.getCharWeaponRequireFragment();
			}
		}
	}
}
