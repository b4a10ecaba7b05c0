/*
 * Holds five integer values and moves them through a fixed binary layout. serialize writes
 * whatever the base class writes, then the five fields as 4-byte integers, and both deserialize
 * overloads read them back in that exact order. copyFrom takes the five fields from another
 * instance of this class, NewInstance gives an all-zero object, and toString joins the values as
 * text.
 */
using System;
using System.IO;

namespace DataObject
{
	/// <summary>
	/// The attribute opts the class into .NET runtime serialization of all its fields, which is
	/// separate from the hand-written serialize and deserialize pair below.
	/// </summary>
	[Serializable]
	public class LevelUpGain : AbstractContent
	{
		private int energyGain;

		private int costCap;

		private int friendCap;

		private int additionalAtk;

		private int additionalHp;

		public LevelUpGain ()
		{
		}

		public int getEnergyGain ()
		{
			return this.energyGain;
		}

		public void setEnergyGain (int value)
		{
			this.energyGain = value;
		}

		public int getCostCap ()
		{
			return this.costCap;
		}

		public void setCostCap (int value)
		{
			this.costCap = value;
		}

		public int getFriendCap ()
		{
			return this.friendCap;
		}

		public void setFriendCap (int value)
		{
			this.friendCap = value;
		}

		public int getAdditionalAtk ()
		{
			return this.additionalAtk;
		}

		public void setAdditionalAtk (int value)
		{
			this.additionalAtk = value;
		}

		public int getAdditionalHp ()
		{
			return this.additionalHp;
		}

		public void setAdditionalHp (int value)
		{
			this.additionalHp = value;
		}

		/// <summary>
		/// Adds 20 bytes after the base data. Reordering these writes without changing both readers
		/// shifts every later value.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (this.energyGain);
			writer.Write (this.costCap);
			writer.Write (this.friendCap);
			writer.Write (this.additionalAtk);
			writer.Write (this.additionalHp);
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize (reader);
			this.energyGain = reader.ReadInt32 ();
			this.costCap = reader.ReadInt32 ();
			this.friendCap = reader.ReadInt32 ();
			this.additionalAtk = reader.ReadInt32 ();
			this.additionalHp = reader.ReadInt32 ();
		}

		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize (reader);
			this.energyGain = reader.ReadInt32 ();
			this.costCap = reader.ReadInt32 ();
			this.friendCap = reader.ReadInt32 ();
			this.additionalAtk = reader.ReadInt32 ();
			this.additionalHp = reader.ReadInt32 ();
		}

		public override IContent NewInstance ()
		{
			return new LevelUpGain ();
		}

		/// <summary>
		/// No separator is placed between values, so 10, 20, 3, 0 and 5 give "1020305".
		/// </summary>
		public string toString ()
		{
			string str = string.Empty;
			str += this.energyGain;
			str += this.costCap;
			str += this.friendCap;
			str += this.additionalAtk;
			str += this.additionalHp;
			return str;
		}
		
		public override void copyFrom (IContent copyTarget)
		{
			// A source of any other type, or null, leaves this object unchanged. Base-class state
			// is not copied here.
			if (copyTarget is LevelUpGain) {
				LevelUpGain copyObj = (LevelUpGain)copyTarget;
				this.energyGain = copyObj.getEnergyGain ();
				this.costCap = copyObj.getCostCap ();
				this.friendCap = copyObj.getFriendCap ();
				this.additionalAtk = copyObj.getAdditionalAtk ();
				this.additionalHp = copyObj.getAdditionalHp ();
			}
		}
	}
}
