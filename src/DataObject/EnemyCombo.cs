/*
 * Carries one enemy combo definition as a flat record of 24 values: 21 ints, one double and two
 * strings. serialize writes the base content and then every field in declaration order, and both
 * deserialize overloads read them back in exactly that order. Adding, removing or retyping a field
 * therefore means editing serialize, both deserialize methods, toString and copyFrom together.
 * copyFrom fills this instance from another EnemyCombo, and the getters and setters only read and
 * store values with no range checks.
 */
using UnityEngine;

namespace DataObject
{
	[System.Serializable]
	public class EnemyCombo : AbstractContent
	{
		private int enemyComboID;
		private int enemyComboHit;
		/// <summary>
		/// Both string fields start as string.Empty rather than null, so a fresh instance can go
		/// straight to serialize or toString.
		/// </summary>
		private string enemyComboName = string.Empty;
		private int enemyComboState;
		private int enemyComboStatePeriod;
		/// <summary>
		/// The only floating-point field; on the wire it takes 8 bytes where every other numeric
		/// field takes 4, and the reader must use ReadDouble at the same position.
		/// </summary>
		private double enemyComboDamage;
		private int enemyComboPrecentDamage;
		private int enemyComboChance;
		private int enemyComboLowHP;
		private int enemyComboUpHP;
		private int enemyComboWaitTime;
		private int enemyComboMaxiumTime;
		private int enemyComboStyle;
		private int enemyComboPeriod;
		private string enemyComboDesc = string.Empty;
		private int enemyComboNeedCombo;
		private int enemyComboNeedCharge;
		private int enemyComboNeedFire;
		private int enemyComboNeedWater;
		private int enemyComboNeedWind;
		private int enemyComboNeedLight;
		private int enemyComboNeedDark;
		private int enemyComboNeedExploded;
		/// <summary>
		/// Last field in the wire order, so it fills the final 4 bytes of each record.
		/// </summary>
		private int enemyCombodefenceORabsorbORallow;

		public EnemyCombo ()
		{
		}
		public int getEnemyComboID ()
		{
			return enemyComboID;
		}
		public void setEnemyComboID (int value)
		{
			enemyComboID = value;
		}
		public int getEnemyComboHit ()
		{
			return enemyComboHit;
		}
		public void setEnemyComboHit (int value)
		{
			enemyComboHit = value;
		}
		public string getEnemyComboName ()
		{
			return enemyComboName;
		}
		/// <summary>
		/// Stores whatever is passed, null included; toString would then show nothing for it, since
		/// string concatenation treats null as empty.
		/// </summary>
		public void setEnemyComboName (string value)
		{
			enemyComboName = value;
		}
		public int getEnemyComboState ()
		{
			return enemyComboState;
		}
		public void setEnemyComboState (int value)
		{
			enemyComboState = value;
		}
		public int getEnemyComboStatePeriod ()
		{
			return enemyComboStatePeriod;
		}
		public void setEnemyComboStatePeriod (int value)
		{
			enemyComboStatePeriod = value;
		}
		public double getEnemyComboDamage ()
		{
			return enemyComboDamage;
		}
		public void setEnemyComboDamage (double value)
		{
			enemyComboDamage = value;
		}
		public int getEnemyComboPrecentDamage ()
		{
			return enemyComboPrecentDamage;
		}
		public void setEnemyComboPrecentDamage (int value)
		{
			enemyComboPrecentDamage = value;
		}
		public int getEnemyComboChance ()
		{
			return enemyComboChance;
		}
		public void setEnemyComboChance (int value)
		{
			enemyComboChance = value;
		}
		public int getEnemyComboLowHP ()
		{
			return enemyComboLowHP;
		}
		public void setEnemyComboLowHP (int value)
		{
			enemyComboLowHP = value;
		}
		public int getEnemyComboUpHP ()
		{
			return enemyComboUpHP;
		}
		public void setEnemyComboUpHP (int value)
		{
			enemyComboUpHP = value;
		}
		public int getEnemyComboWaitTime ()
		{
			return enemyComboWaitTime;
		}
		public void setEnemyComboWaitTime (int value)
		{
			enemyComboWaitTime = value;
		}
		public int getEnemyComboMaxiumTime ()
		{
			return enemyComboMaxiumTime;
		}
		public void setEnemyComboMaxiumTime (int value)
		{
			enemyComboMaxiumTime = value;
		}
		public int getEnemyComboStyle ()
		{
			return enemyComboStyle;
		}
		public void setEnemyComboStyle (int value)
		{
			enemyComboStyle = value;
		}
		public int getEnemyComboPeriod ()
		{
			return enemyComboPeriod;
		}
		public void setEnemyComboPeriod (int value)
		{
			enemyComboPeriod = value;
		}
		public string getEnemyComboDesc ()
		{
			return enemyComboDesc;
		}
		public void setEnemyComboDesc (string value)
		{
			enemyComboDesc = value;
		}
		public int getEnemyComboNeedCombo ()
		{
			return enemyComboNeedCombo;
		}
		public void setEnemyComboNeedCombo (int value)
		{
			enemyComboNeedCombo = value;
		}
		public int getEnemyComboNeedCharge ()
		{
			return enemyComboNeedCharge;
		}
		public void setEnemyComboNeedCharge (int value)
		{
			enemyComboNeedCharge = value;
		}
		public int getEnemyComboNeedFire ()
		{
			return enemyComboNeedFire;
		}
		public void setEnemyComboNeedFire (int value)
		{
			enemyComboNeedFire = value;
		}
		public int getEnemyComboNeedWater ()
		{
			return enemyComboNeedWater;
		}
		public void setEnemyComboNeedWater (int value)
		{
			enemyComboNeedWater = value;
		}
		public int getEnemyComboNeedWind ()
		{
			return enemyComboNeedWind;
		}
		public void setEnemyComboNeedWind (int value)
		{
			enemyComboNeedWind = value;
		}
		public int getEnemyComboNeedLight ()
		{
			return enemyComboNeedLight;
		}
		public void setEnemyComboNeedLight (int value)
		{
			enemyComboNeedLight = value;
		}
		public int getEnemyComboNeedDark ()
		{
			return enemyComboNeedDark;
		}
		public void setEnemyComboNeedDark (int value)
		{
			enemyComboNeedDark = value;
		}
		public int getEnemyComboNeedExploded ()
		{
			return enemyComboNeedExploded;
		}
		public void setEnemyComboNeedExploded (int value)
		{
			enemyComboNeedExploded = value;
		}
		public int getEnemyCombodefenceORabsorbORallow ()
		{
			return enemyCombodefenceORabsorbORallow;
		}
		public void setEnemyCombodefenceORabsorbORallow (int value)
		{
			enemyCombodefenceORabsorbORallow = value;
		}
		/// <summary>
		/// Layout after the base content: two ints, the name, two ints, the 8-byte damage, eight
		/// ints, the description, then nine ints. With an empty name and description, and the
		/// reader's 4-byte length per string, that is 2*4 + 4 + 2*4 + 8 + 8*4 + 4 + 9*4 = 100
		/// bytes.
		/// </summary>
		public override void serialize (System.IO.BinaryWriter writer)
		{
			base.serialize (writer);
			writer.Write (enemyComboID);
			writer.Write (enemyComboHit);
			// The reader expects a 4-byte byte count followed by that many UTF-8 bytes here, so
			// putString has to produce that layout.
			putString (enemyComboName, writer);
			writer.Write (enemyComboState);
			writer.Write (enemyComboStatePeriod);
			// BinaryWriter.Write(double) emits 8 bytes, matching the ReadDouble call at the same
			// point in deserialize.
			writer.Write (enemyComboDamage);
			writer.Write (enemyComboPrecentDamage);
			writer.Write (enemyComboChance);
			writer.Write (enemyComboLowHP);
			writer.Write (enemyComboUpHP);
			writer.Write (enemyComboWaitTime);
			writer.Write (enemyComboMaxiumTime);
			writer.Write (enemyComboStyle);
			writer.Write (enemyComboPeriod);
			putString (enemyComboDesc, writer);
			writer.Write (enemyComboNeedCombo);
			writer.Write (enemyComboNeedCharge);
			writer.Write (enemyComboNeedFire);
			writer.Write (enemyComboNeedWater);
			writer.Write (enemyComboNeedWind);
			writer.Write (enemyComboNeedLight);
			writer.Write (enemyComboNeedDark);
			writer.Write (enemyComboNeedExploded);
			writer.Write (enemyCombodefenceORabsorbORallow);
		}
		/// <summary>
		/// Fields are assigned as they are read, so a stream that ends partway leaves earlier
		/// fields updated and later ones at their old values when the exception propagates.
		/// </summary>
		public override void deserialize (System.IO.BinaryReader reader)
		{
			base.deserialize (reader);
			enemyComboID = reader.ReadInt32 ();
			enemyComboHit = reader.ReadInt32 ();
			// A negative length makes BinaryReader.ReadBytes throw; a length past the end of the
			// stream yields fewer bytes, and the next ReadInt32 then fails.
			var len_enemyComboName = reader.ReadInt32 ();
			enemyComboName = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (len_enemyComboName));
			enemyComboState = reader.ReadInt32 ();
			enemyComboStatePeriod = reader.ReadInt32 ();
			enemyComboDamage = reader.ReadDouble ();
			enemyComboPrecentDamage = reader.ReadInt32 ();
			enemyComboChance = reader.ReadInt32 ();
			enemyComboLowHP = reader.ReadInt32 ();
			enemyComboUpHP = reader.ReadInt32 ();
			enemyComboWaitTime = reader.ReadInt32 ();
			enemyComboMaxiumTime = reader.ReadInt32 ();
			enemyComboStyle = reader.ReadInt32 ();
			enemyComboPeriod = reader.ReadInt32 ();
			var len_enemyComboDesc = reader.ReadInt32 ();
			enemyComboDesc = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (len_enemyComboDesc));
			enemyComboNeedCombo = reader.ReadInt32 ();
			enemyComboNeedCharge = reader.ReadInt32 ();
			enemyComboNeedFire = reader.ReadInt32 ();
			enemyComboNeedWater = reader.ReadInt32 ();
			enemyComboNeedWind = reader.ReadInt32 ();
			enemyComboNeedLight = reader.ReadInt32 ();
			enemyComboNeedDark = reader.ReadInt32 ();
			enemyComboNeedExploded = reader.ReadInt32 ();
			enemyCombodefenceORabsorbORallow = reader.ReadInt32 ();
		}

        /// <summary>
        /// Mirrors the BinaryReader overload field for field; the two must keep identical order and
        /// types, or one of them will misread data written by serialize.
        /// </summary>
        public override void deserialize(BinaryReader2 reader)
        {
			base.deserialize (reader);
			enemyComboID = reader.ReadInt32 ();
			enemyComboHit = reader.ReadInt32 ();
            var len_enemyComboName = reader.ReadInt32 ();
            enemyComboName = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (len_enemyComboName));
			enemyComboState = reader.ReadInt32 ();
			enemyComboStatePeriod = reader.ReadInt32 ();
			// Must stay a ReadDouble: reading 4 bytes here would shift every later field by 4
			// bytes.
			enemyComboDamage = reader.ReadDouble ();
			enemyComboPrecentDamage = reader.ReadInt32 ();
			enemyComboChance = reader.ReadInt32 ();
			enemyComboLowHP = reader.ReadInt32 ();
			enemyComboUpHP = reader.ReadInt32 ();
			enemyComboWaitTime = reader.ReadInt32 ();
			enemyComboMaxiumTime = reader.ReadInt32 ();
			enemyComboStyle = reader.ReadInt32 ();
			enemyComboPeriod = reader.ReadInt32 ();
            var len_enemyComboDesc = reader.ReadInt32 ();
            enemyComboDesc = System.Text.Encoding.UTF8.GetString (reader.ReadBytes (len_enemyComboDesc));
			enemyComboNeedCombo = reader.ReadInt32 ();
			enemyComboNeedCharge = reader.ReadInt32 ();
			enemyComboNeedFire = reader.ReadInt32 ();
			enemyComboNeedWater = reader.ReadInt32 ();
			enemyComboNeedWind = reader.ReadInt32 ();
			enemyComboNeedLight = reader.ReadInt32 ();
			enemyComboNeedDark = reader.ReadInt32 ();
			enemyComboNeedExploded = reader.ReadInt32 ();
			// Final read; nothing here checks that the stream is exhausted, so any trailing bytes
			// are left for the caller.
			enemyCombodefenceORabsorbORallow = reader.ReadInt32 ();
        }

		/// <summary>
		/// Returns a blank instance with default values, not a copy of this one; copyFrom is what
		/// fills it.
		/// </summary>
		public override IContent NewInstance ()
		{
			return new  EnemyCombo();
		}
		/// <summary>
		/// Concatenates all 24 values with no separator, so the result cannot be split back:
		/// enemyComboID 1 with enemyComboHit 23 reads "123…", the same as 12 with 3. The double is
		/// formatted with the current culture, so 1.5 may appear as "1,5". Being lower-case, it
		/// does not override object.ToString.
		/// </summary>
		public  string  toString(){
			string output = string.Empty;
			output += enemyComboID;
			output += enemyComboHit;
			output += enemyComboName;
			output += enemyComboState;
			output += enemyComboStatePeriod;
			output += enemyComboDamage;
			output += enemyComboPrecentDamage;
			output += enemyComboChance;
			output += enemyComboLowHP;
			output += enemyComboUpHP;
			output += enemyComboWaitTime;
			output += enemyComboMaxiumTime;
			output += enemyComboStyle;
			output += enemyComboPeriod;
			output += enemyComboDesc;
			output += enemyComboNeedCombo;
			output += enemyComboNeedCharge;
			output += enemyComboNeedFire;
			output += enemyComboNeedWater;
			output += enemyComboNeedWind;
			output += enemyComboNeedLight;
			output += enemyComboNeedDark;
			output += enemyComboNeedExploded;
			output += enemyCombodefenceORabsorbORallow;
			return output;
		}
		
		
		/// <summary>
		/// Only acts when copyTarget is an EnemyCombo; any other IContent, including null, leaves
		/// this instance unchanged. Base-class content is not copied here. Every copied field is a
		/// value type or an immutable string, so afterwards the two objects share no mutable state.
		/// </summary>
		public override void copyFrom (IContent copyTarget)
		{
			if(copyTarget  is  EnemyCombo){
				EnemyCombo copyObject =  (EnemyCombo)copyTarget;
				enemyComboID  =  copyObject.getEnemyComboID ();
				enemyComboHit  =  copyObject.getEnemyComboHit ();
				enemyComboName  =  copyObject.getEnemyComboName ();
				enemyComboState  =  copyObject.getEnemyComboState ();
				enemyComboStatePeriod  =  copyObject.getEnemyComboStatePeriod ();
				enemyComboDamage  =  copyObject.getEnemyComboDamage ();
				enemyComboPrecentDamage  =  copyObject.getEnemyComboPrecentDamage ();
				enemyComboChance  =  copyObject.getEnemyComboChance ();
				enemyComboLowHP  =  copyObject.getEnemyComboLowHP ();
				enemyComboUpHP  =  copyObject.getEnemyComboUpHP ();
				enemyComboWaitTime  =  copyObject.getEnemyComboWaitTime ();
				enemyComboMaxiumTime  =  copyObject.getEnemyComboMaxiumTime ();
				enemyComboStyle  =  copyObject.getEnemyComboStyle ();
				enemyComboPeriod  =  copyObject.getEnemyComboPeriod ();
				enemyComboDesc  =  copyObject.getEnemyComboDesc ();
				enemyComboNeedCombo  =  copyObject.getEnemyComboNeedCombo ();
				enemyComboNeedCharge  =  copyObject.getEnemyComboNeedCharge ();
				enemyComboNeedFire  =  copyObject.getEnemyComboNeedFire ();
				enemyComboNeedWater  =  copyObject.getEnemyComboNeedWater ();
				enemyComboNeedWind  =  copyObject.getEnemyComboNeedWind ();
				enemyComboNeedLight  =  copyObject.getEnemyComboNeedLight ();
				enemyComboNeedDark  =  copyObject.getEnemyComboNeedDark ();
				enemyComboNeedExploded  =  copyObject.getEnemyComboNeedExploded ();
				// Last field copied; the assignments follow the same declaration order as
				// serialize, so a missing field shows up when the two are compared side by side.
				enemyCombodefenceORabsorbORallow  =  copyObject.getEnemyCombodefenceORabsorbORallow ();
			}
		}
	}
}
