/*
 * Holds one ability's ID, level, required user level and upgrade cost. It writes them after the
 * base fields as fixed-size values, which both deserialize overloads read back in the same order.
 */
using System;
using System.IO;

namespace DataObject
{
	[Serializable]
	public class PowerAbility : AbstractContent
	{
		private long abilityID;
		private int level;
		private int requiredUserLv;
		private int requiredUpgradeMonery;

		public PowerAbility ()
		{}
		//Getter & Setter
		public long getAbilityID(){
			return this.abilityID;
		}
		public void setAbilityID(long value){
			this.abilityID = value;
		}

		public int getLevel(){
			return this.level;
		}
		public void setLevel(int value){
			this.level = value;
		}

		public int getRequiredUserLv(){
			return this.requiredUserLv;
		}
		public void setRequiredUserLv(int value){
			this.requiredUserLv = value;
		}

		public int getRequiredUpgradeMonery(){
			return this.requiredUpgradeMonery;
		}
		public void setRequiredUpgradeMonery(int value){
			this.requiredUpgradeMonery = value;
		}



		/// <summary>
		/// Adds exactly 20 bytes after the base fields: 8 for abilityID and 4 each for the three
		/// ints.
		/// </summary>
		public override void serialize (BinaryWriter writer)
		{
			base.serialize(writer);
			//serialize this class
			writer.Write (this.abilityID);
			writer.Write (this.level);
			writer.Write (this.requiredUserLv);
			writer.Write (this.requiredUpgradeMonery);
		}

		public override void deserialize (BinaryReader reader)
		{
			base.deserialize(reader);
			// deserialize base 
			this.abilityID = reader.ReadInt64();
			this.level = reader.ReadInt32();
			this.requiredUserLv = reader.ReadInt32();
			this.requiredUpgradeMonery = reader.ReadInt32();
		}


		public override void deserialize (BinaryReader2 reader)
		{
			base.deserialize(reader);
			// deserialize base 
			this.abilityID = reader.ReadInt64();
			this.level = reader.ReadInt32();
			this.requiredUserLv = reader.ReadInt32();
			this.requiredUpgradeMonery = reader.ReadInt32();
		}
		public override IContent NewInstance ()
		{
			return new PowerAbility();
		}

		/// <summary>
		/// Concatenates the four numbers with no separator, so abilityID 7 and level 12 begin the
		/// string as "712".
		/// </summary>
		public string toString ()
		{
			string returnStr = string.Empty;
			returnStr += this.abilityID;
			returnStr += this.level;
			returnStr += this.requiredUserLv;
			returnStr += this.requiredUpgradeMonery;
			return returnStr;
		}


		/// <summary>
		/// Copies all four fields only when the source is a PowerAbility; any other IContent leaves
		/// this instance unchanged.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if (copyTarget is PowerAbility) {
				PowerAbility newCopyTarget = (PowerAbility)copyTarget;
				this.abilityID = newCopyTarget.getAbilityID();
				this.level = newCopyTarget.getLevel();
				this.requiredUserLv = newCopyTarget.getRequiredUserLv();
				this.requiredUpgradeMonery = newCopyTarget.getRequiredUpgradeMonery();
			}
		}

	}
}
