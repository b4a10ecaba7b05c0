/*
 * Holds eighteen integer values: eight single values, then an Atk and Def rate pair for each of
 * five elements. serialize writes them after the base data as 4-byte integers in declaration
 * order, 72 bytes in all, and both deserialize overloads read them back in that order. copyFrom
 * takes all eighteen from another instance of this class, and toString joins them without
 * separators. No value is derived or range-checked here.
 */
using System;
using System.IO;

namespace DataObject
{
	/// <summary>
	/// Marks the class for .NET runtime serialization of all its fields, which is separate from the
	/// hand-written serialize and deserialize methods.
	/// </summary>
	[Serializable]
	public class MainCharacterAbility : AbstractContent
	{
		private int mainAtk;

		private int mainDef;

		private int mainHp;

		private int mainHeal;

		/// <summary>
		/// mainCritialRate and mainCriticalDamage are two separate ints, written in that order
		/// right after mainHeal.
		/// </summary>
		private int mainCritialRate;

		private int mainCriticalDamage;

		private int mainLuck;

		private int mainCardRate;

		/// <summary>
		/// The element fields come in Atk/Def pairs in the order Fire, Water, Wind, Light, Dark,
		/// and every method below repeats that order.
		/// </summary>
		private int mainFireAtkRate;

		private int mainFireDefRate;

		private int mainWaterAtkRate;

		private int mainWaterDefRate;

		private int mainWindAtkRate;

		private int mainWindDefRate;

		private int mainLightAtkRate;

		private int mainLightDefRate;

		private int mainDarkAtkRate;

		private int mainDarkDefRate;

		public MainCharacterAbility ()
		{
		}

		public int getMainAtk ()
		{
			return this.mainAtk;
		}

		/// <summary>
		/// No setter here clamps or validates, so negative or very large values are stored and
		/// serialized unchanged.
		/// </summary>
		public void setMainAtk (int value)
		{
			this.mainAtk = value;
		}

		public int getMainDef ()
		{
			return this.mainDef;
		}

		public void setMainDef (int value)
		{
			this.mainDef = value;
		}

		public int getMainHp ()
		{
			return this.mainHp;
		}

		public void setMainHp (int value)
		{
			this.mainHp = value;
		}

		public int getMainHeal ()
		{
			return this.mainHeal;
		}

		public void setMainHeal (int value)
		{
			this.mainHeal = value;
		}

		public int getMainCritialRate ()
		{
			return this.mainCritialRate;
		}

		public void setMainCritialRate (int value)
		{
			this.mainCritialRate = value;
		}

		public int getMainCriticalDamage ()
		{
			return this.mainCriticalDamage;
		}

		public void setMainCriticalDamage (int value)
		{
			this.mainCriticalDamage = value;
		}

		public int getMainLuck ()
		{
			return this.mainLuck;
		}

		public void setMainLuck (int value)
		{
			this.mainLuck = value;
		}

		public int getMainCardRate ()
		{
			return this.mainCardRate;
		}

		public void setMainCardRate (int value)
		{
			this.mainCardRate = value;
		}

		public int getMainFireAtkRate ()
		{
			return this.mainFireAtkRate;
		}

		public void setMainFireAtkRate (int value)
		{
			this.mainFireAtkRate = value;
		}

		public int getMainFireDefRate ()
		{
			return this.mainFireDefRate;
		}

		public void setMainFireDefRate (int value)
		{
			this.mainFireDefRate = value;
		}

		public int getMainWaterAtkRate ()
		{
			return this.mainWaterAtkRate;
		}

		public void setMainWaterAtkRate (int value)
		{
			this.mainWaterAtkRate = value;
		}

		public int getMainWaterDefRate ()
		{
			return this.mainWaterDefRate;
		}

		public void setMainWaterDefRate (int value)
		{
			this.mainWaterDefRate = value;
		}

		public int getMainWindAtkRate ()
		{
			return this.mainWindAtkRate;
		}

		public void setMainWindAtkRate (int value)
		{
			this.mainWindAtkRate = value;
		}

		public int getMainWindDefRate ()
		{
			return this.mainWindDefRate;
		}

		public void setMainWindDefRate (int value)
		{
			this.mainWindDefRate = value;
		}

		public int getMainLightAtkRate ()
		{
			return this.mainLightAtkRate;
		}

		public void setMainLightAtkRate (int value)
		{
			this.mainLightAtkRate = value;
		}

		public int getMainLightDefRate ()
		{
			return this.mainLightDefRate;
		}

		public void setMainLightDefRate (int value)
		{
			this.mainLightDefRate = value;
		}

		public int getMainDarkAtkRate ()
		{
			return this.mainDarkAtkRate;
		}

		public void setMainDarkAtkRate (int value)
		{
			this.mainDarkAtkRate = value;
		}

		public int getMainDarkDefRate ()
		{
			return this.mainDarkDefRate;
		}

		public void setMainDarkDefRate (int value)
		{
			this.mainDarkDefRate = value;
		}

		/// <summary>
		/// Writes 18 × 4 = 72 bytes after the base data. mainAtk sits at offset 0 of that block and
		/// mainDarkDefRate at offset 68.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.mainAtk);
			writer.Write (this.mainDef);
			writer.Write (this.mainHp);
			writer.Write (this.mainHeal);
			writer.Write (this.mainCritialRate);
			writer.Write (this.mainCriticalDamage);
			writer.Write (this.mainLuck);
			writer.Write (this.mainCardRate);
			writer.Write (this.mainFireAtkRate);
			writer.Write (this.mainFireDefRate);
			writer.Write (this.mainWaterAtkRate);
			writer.Write (this.mainWaterDefRate);
			writer.Write (this.mainWindAtkRate);
			writer.Write (this.mainWindDefRate);
			writer.Write (this.mainLightAtkRate);
			writer.Write (this.mainLightDefRate);
			writer.Write (this.mainDarkAtkRate);
			writer.Write (this.mainDarkDefRate);
		}

		/// <summary>
		/// Reads the same 72 bytes in the same order. If the stream holds fewer,
		/// BinaryReader.ReadInt32 throws EndOfStreamException, and fields read before that point
		/// keep their new values.
		/// </summary>
		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			this.mainAtk = reader.ReadInt32 ();
			this.mainDef = reader.ReadInt32 ();
			this.mainHp = reader.ReadInt32 ();
			this.mainHeal = reader.ReadInt32 ();
			this.mainCritialRate = reader.ReadInt32 ();
			this.mainCriticalDamage = reader.ReadInt32 ();
			this.mainLuck = reader.ReadInt32 ();
			this.mainCardRate = reader.ReadInt32 ();
			this.mainFireAtkRate = reader.ReadInt32 ();
			this.mainFireDefRate = reader.ReadInt32 ();
			this.mainWaterAtkRate = reader.ReadInt32 ();
			this.mainWaterDefRate = reader.ReadInt32 ();
			this.mainWindAtkRate = reader.ReadInt32 ();
			this.mainWindDefRate = reader.ReadInt32 ();
			this.mainLightAtkRate = reader.ReadInt32 ();
			this.mainLightDefRate = reader.ReadInt32 ();
			this.mainDarkAtkRate = reader.ReadInt32 ();
			this.mainDarkDefRate = reader.ReadInt32 ();
		}

		/// <summary>
		/// Must match the BinaryReader overload and serialize field for field, or every later value
		/// is read from the wrong offset.
		/// </summary>
		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			this.mainAtk = reader.ReadInt32 ();
			this.mainDef = reader.ReadInt32 ();
			this.mainHp = reader.ReadInt32 ();
			this.mainHeal = reader.ReadInt32 ();
			this.mainCritialRate = reader.ReadInt32 ();
			this.mainCriticalDamage = reader.ReadInt32 ();
			this.mainLuck = reader.ReadInt32 ();
			this.mainCardRate = reader.ReadInt32 ();
			this.mainFireAtkRate = reader.ReadInt32 ();
			this.mainFireDefRate = reader.ReadInt32 ();
			this.mainWaterAtkRate = reader.ReadInt32 ();
			this.mainWaterDefRate = reader.ReadInt32 ();
			this.mainWindAtkRate = reader.ReadInt32 ();
			this.mainWindDefRate = reader.ReadInt32 ();
			this.mainLightAtkRate = reader.ReadInt32 ();
			this.mainLightDefRate = reader.ReadInt32 ();
			this.mainDarkAtkRate = reader.ReadInt32 ();
			this.mainDarkDefRate = reader.ReadInt32 ();
		}

		/// <summary>
		/// Returns an instance with all eighteen values at zero.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new MainCharacterAbility ();
		}

		/// <summary>
		/// With no separator, mainAtk 12 and mainDef 3 read the same as mainAtk 1 and mainDef 23:
		/// both start "123".
		/// </summary>
		public string toString ()
		{
			string str = string.Empty;
			str += this.mainAtk;
			str += this.mainDef;
			str += this.mainHp;
			str += this.mainHeal;
			str += this.mainCritialRate;
			str += this.mainCriticalDamage;
			str += this.mainLuck;
			str += this.mainCardRate;
			str += this.mainFireAtkRate;
			str += this.mainFireDefRate;
			str += this.mainWaterAtkRate;
			str += this.mainWaterDefRate;
			str += this.mainWindAtkRate;
			str += this.mainWindDefRate;
			str += this.mainLightAtkRate;
			str += this.mainLightDefRate;
			str += this.mainDarkAtkRate;
			str += this.mainDarkDefRate;
			return str;
		}
		
		/// <summary>
		/// Copies all eighteen values. A source of another type, or null, changes nothing, and
		/// base-class state is not copied here.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is MainCharacterAbility) {
				MainCharacterAbility copyObj = (MainCharacterAbility)copyTarget;
				this.mainAtk = copyObj.getMainAtk ();
				this.mainDef = copyObj.getMainDef ();
				this.mainHp = copyObj.getMainHp ();
				this.mainHeal = copyObj.getMainHeal ();
				this.mainCritialRate = copyObj.getMainCritialRate ();
				this.mainCriticalDamage = copyObj.getMainCriticalDamage ();
				this.mainLuck = copyObj.getMainLuck ();
				this.mainCardRate = copyObj.getMainCardRate ();
				this.mainFireAtkRate = copyObj.getMainFireAtkRate ();
				this.mainFireDefRate = copyObj.getMainFireDefRate ();
				this.mainWaterAtkRate = copyObj.getMainWaterAtkRate ();
				this.mainWaterDefRate = copyObj.getMainWaterDefRate ();
				this.mainWindAtkRate = copyObj.getMainWindAtkRate ();
				this.mainWindDefRate = copyObj.getMainWindDefRate ();
				this.mainLightAtkRate = copyObj.getMainLightAtkRate ();
				this.mainLightDefRate = copyObj.getMainLightDefRate ();
				this.mainDarkAtkRate = copyObj.getMainDarkAtkRate ();
				this.mainDarkDefRate = copyObj.getMainDarkDefRate ();
			}
		}
	}

}
